/*
 * Shows a loading screen while the scene named by main.targetLevelName loads asynchronously. Start
 * picks the valid MainStateMachine, localizes the caption and styles, and starts the load a
 * quarter second later. OnGUI then draws the background, a caption with a blue shadow, the bar
 * frame and a bar that grows with loadOp.progress.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class LoadingScreen : UnityEngine.MonoBehaviour
{
    public UnityEngine.Texture2D backgroundTexture;
    public UnityEngine.Texture2D loadingBar;
    public UnityEngine.Texture2D loadingBarFrame;
    public UnityEngine.AsyncOperation loadOp;
    public MainStateMachine main;
    public string textKey;
    public UnityEngine.GUIStyle textStyle;
    public UnityEngine.GUIStyle textStyleBig;
    private string text = string.Empty;

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
        // The last valid MainStateMachine found is kept.
        int i = 0;
        MainStateMachine[] machines = (MainStateMachine[])UnityEngine.Object.FindObjectsOfType(typeof(MainStateMachine));
        int machineCount = machines.Length;
        while (i < machineCount)
        {
            if (machines[i].valid)
            {
                main = machines[i];
            }
            i++;
        }
        Localize();
        textStyle.alignment = UnityEngine.TextAnchor.UpperCenter;
        textStyleBig.alignment = UnityEngine.TextAnchor.UpperCenter;
        Invoke("LoadTargetScene", 0.25f);
    }

    public virtual void OnGUI()
    {
        int widthToUse = UnityEngine.Screen.width;
        int heightToUse = UnityEngine.Screen.height;

        if (backgroundTexture)
        {
            // A square 1.1 screen widths on a side, centered horizontally: at 800×600 it is drawn
            // at (-40, -80) with size 880.
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((float)(widthToUse / 2) - (float)(widthToUse / 2) * 1.1f, (float)(heightToUse / 2) - (float)(widthToUse / 2) * 0.95f, (float)widthToUse * 1.1f, (float)widthToUse * 1.1f), backgroundTexture);
        }
        UnityEngine.Color oldColor = UnityEngine.GUI.color;
        // Screens under 600 px wide use textStyle, and wider ones use textStyleBig. Each label is
        // drawn first 2 px right and down in BLUE_COLOR as a shadow, then in the previous GUI
        // color.
        if (widthToUse < 600)
        {
            UnityEngine.GUI.color = PYXGUI.BLUE_COLOR;
            UnityEngine.GUI.Label(new UnityEngine.Rect(32f, (float)(heightToUse / 2) + (float)widthToUse * 0.13f + 2f, (float)widthToUse - 60f, (float)widthToUse * 0.1f), text, textStyle);
            UnityEngine.GUI.color = oldColor;
            UnityEngine.GUI.Label(new UnityEngine.Rect(30f, (float)(heightToUse / 2) + (float)widthToUse * 0.13f, (float)widthToUse - 60f, (float)widthToUse * 0.1f), text, textStyle);
        }
        else
        {
            UnityEngine.GUI.color = PYXGUI.BLUE_COLOR;
            UnityEngine.GUI.Label(new UnityEngine.Rect(32f, (float)(heightToUse / 2) + (float)widthToUse * 0.13f + 2f, (float)widthToUse - 60f, (float)widthToUse * 0.1f), text, textStyleBig);
            UnityEngine.GUI.color = oldColor;
            UnityEngine.GUI.Label(new UnityEngine.Rect(30f, (float)(heightToUse / 2) + (float)widthToUse * 0.13f, (float)widthToUse - 60f, (float)widthToUse * 0.1f), text, textStyleBig);
        }
        // A square half the width on a side, centered horizontally with its middle at 87.5% of the
        // height: at 800×600 it spans x 200 to 600 and y 325 to 725.
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((float)(widthToUse / 4), (float)heightToUse * 0.875f - (float)(widthToUse / 4), (float)(widthToUse / 2), (float)(widthToUse / 2)), loadingBarFrame);
        if ((object)(loadOp) != null)
        {
            // The bar starts 2.2% of the width inside the frame and reaches 90% of the frame width
            // at progress 1, which is 360 px at width 800.
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((float)(widthToUse / 4) + (float)widthToUse * 0.022f, (float)heightToUse * 0.875f - (float)(widthToUse / 20) * 0.45f, (float)(widthToUse / 2) * loadOp.progress * 0.9f, (float)(widthToUse / 10) * 0.45f), loadingBar);
        }
    }

    public virtual void loadScene(string strScene)
    {
    }

    public virtual void LoadTargetScene()
    {
        // Without main or a target name no load starts and loadOp stays null, so OnGUI draws only
        // the frame.
        if ((bool)main && main.targetLevelName != string.Empty)
            loadOp = WELRETECApplication.LoadLevelAsync(main.targetLevelName);
    }

    private void Localize()
    {
        // The caption needs main and a non-empty key; the styles are localized either way.
        if (main && textKey.Length > 0)
        {
            text = TextManager.GetText(textKey);
        }
        LocalizeGUIStyles();
    }

    private void LocalizeGUIStyles()
    {
        Localization.LocalizeGUIStyle(textStyle, false);
        Localization.LocalizeGUIStyle(textStyleBig, true);
    }

    public virtual void Main()
    {
    }

}
