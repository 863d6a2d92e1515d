/*
 * Follows the same loading flow as LoadingScreen but without a caption. OnEnable picks the valid
 * MainStateMachine and starts the async load of main.targetLevelName after a quarter second, so
 * each enable schedules another load. OnGUI draws a background, the bar frame and a bar that stays
 * at progress 0 until the load starts.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class LoadingScreenMain : UnityEngine.MonoBehaviour
{

    public UnityEngine.Texture2D backgroundTexture;
    public UnityEngine.Texture2D loadingBar;
    public UnityEngine.Texture2D loadingBarFrame;
    public UnityEngine.AsyncOperation loadOp;
    public MainStateMachine main;

    public virtual void Start()
    {
    }

    public virtual void OnEnable()
    {
        int i = 0;
        MainStateMachine[] mains = (MainStateMachine[])UnityEngine.Object.FindObjectsOfType(typeof(MainStateMachine));
        int mainCount = mains.Length;
        while (i < mainCount)
        {
            if (mains[i].valid)
            {
                main = mains[i];
            }
            i++;
        }
        Invoke("LoadTargetScene", 0.25f);
    }

    public virtual void OnGUI()
    {
        float p = 0f;
        if (loadOp != null)
            p = loadOp.progress;

        int widthToUse = UnityEngine.Screen.width;
        int heightToUse = UnityEngine.Screen.height;
        if (backgroundTexture)
        {
            // The background side is the larger of 5/3 of the height and the width, enlarged 5%,
            // drawn at the top and centered horizontally. At 800×600 the side becomes 1050 at x =
            // -125; at 1136×640 the width wins and the side is 1192.8.
            float backgroundSize = (float)(5 * (heightToUse) / 3);

            if (!(backgroundSize >= widthToUse))
                backgroundSize = (float)widthToUse;

            backgroundSize = backgroundSize * 1.05f;
            float backgroundX = ((float)widthToUse - backgroundSize) / 2.0f;
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(backgroundX, 0f, backgroundSize, backgroundSize), backgroundTexture);
        }

        // Uses the same frame geometry as LoadingScreen, but centered at 94.5% of the height.
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((float)(widthToUse / 4), (float)heightToUse * 0.945f - (float)(widthToUse / 4), (float)(widthToUse / 2), (float)(widthToUse / 2)), loadingBarFrame);
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((float)(widthToUse / 4) + (float)widthToUse * 0.022f, (float)heightToUse * 0.945f - (float)(widthToUse / 20) * 0.45f, (float)(widthToUse / 2) * p * 0.9f, (float)(widthToUse / 10) * 0.45f), loadingBar);
    }

    public virtual void loadScene(string strScene)
    {
    }

    public virtual void LoadTargetScene()
    {
        if (main && main.targetLevelName != string.Empty)
            loadOp = WELRETECApplication.LoadLevelAsync(main.targetLevelName);
    }

    public virtual void Main()
    {
    }

}
