/*
 * Draws one page of achievement icons with OnGUI: background layers and title first, then each
 * icon in a two-row grid, and finally the name and description of the icon last tapped. icons,
 * index and pos are parallel arrays, so icon i shows achievement index[i] at pos[i].x, measured in
 * 800-wide units. Each icon is drawn unlocked or locked according to main.achievements. Awake
 * builds one locked texture per icon, and Start later localizes both sets, so disabledIcons must
 * exist before Localize runs. A press that misses every icon clears the selection.
 */
using UnityEngine;
using System;

[Serializable]
[ExecuteInEditMode]
public class AchievementPage : MonoBehaviour {
    public Texture2D bkg;
    public Texture2D textBkg;
    public Texture2D tittleTexture;
    public Texture2D glowTexture;
    public Texture2D textFrameTexture;
    private Texture2D[] disabledIcons;
    public Texture2D[] icons;
    public GUIStyle textStyle;
    public GUIStyle textStyleBig;
    public float achievementIconsSizeX = 0.085f;

    /// <summary>
    /// name and desc hold the selected achievement's text. They are filled on a press and redrawn
    /// every frame until another press.
    /// </summary>
    private string desc = "";
    private string name = "";

    public int[] index;
    public Vector2[] pos;
    public MainStateMachine main;
    /// <summary>
    /// A value of -1 means no icon is selected.
    /// </summary>
    private int selectedIndex = -1;
    public float a = 1.01f;


    public virtual void Start()
    {   
        main = MainStateMachine.GetMainStateMachine();
        Localize();
    }



    public virtual void Awake()
    {
        disabledIcons = new Texture2D[icons.Length];
        for (int i = 0; i < disabledIcons.Length; ++i)
        {
            // Each locked texture is looked up by "locked_" plus the unlocked icon's asset name,
            // so every entry in icons must be assigned before Awake.
            disabledIcons[i] = Localization.GetTextureByLanguageAndDevice("locked_" + icons[i].name, true);
        }

    }

    public virtual void OnGUI()
    {
        float secondRowY = 228.6f;
        float screenWidth = Screen.width;
        float screenHeight = Screen.height;
        float aspect = screenWidth * 1.0f / 800.0f;
        float xPos = 0;
        float yPos = 0;
        float size = 0;
        bool mouseDown = Input.GetMouseButtonDown(0);
        Vector3 position = Input.mousePosition;

        bool pressedAchv = false;


        float iconsPosX = 0.44f * screenWidth;
        float iconsPosY = 0.49f * screenHeight;
        float tittlePosX = 0.5f * screenWidth;
        float tittlePosY = 0.23f * screenHeight;
        float tittleSizeX = 0.35f * screenWidth;
        float textBkgSizeX = screenWidth;
        float textBkgSizeY = 1.5f * screenHeight;
        float textFramePosY = 0.67f * screenHeight;
        float textPosY = 0.76f * screenHeight;
        float textSizeX = 0.88f * screenWidth;
        float achvNamePosX = 0.85f * screenWidth;
        float textIconSize = 0.22f * screenWidth;
        float bkgSize = screenWidth;
        float bkgSizeY = screenWidth;

        // Background Image
        GUI.DrawTexture(new Rect(0, (Screen.height / 2) - (bkgSizeY / 2), bkgSize, bkgSizeY), bkg);
        GUI.DrawTexture(new Rect(iconsPosX - textBkgSizeX / 2, iconsPosY - textBkgSizeY / 2, textBkgSizeX, textBkgSizeY), textBkg);

        // tittle
        if (tittleTexture)
            GUI.DrawTexture(new Rect(tittlePosX - tittleSizeX / 2, tittlePosY - tittleSizeX / 2, tittleSizeX, tittleSizeX), tittleTexture);
        GUI.DrawTexture(new Rect(0, (Screen.height / 2) - 0.365f * screenWidth, screenWidth, 0.8f * screenWidth), textFrameTexture);

        // achievements
        for (int i = 0; i < icons.Length; i++)
        {
            // pos and index must each have at least icons.Length entries.
            xPos = pos[i].x * aspect;

            // Icons 0 to 8 sit on the design row y 158, and icon 9 onward on row 228. On an
            // 800x480 screen the first row lands at -82 + 0.5959*480*0.97 ≈ 195 pixels from the
            // top.
            int row = 158;
            if (i > 8) row = (int)secondRowY;
            yPos = (row - 240) * aspect + 0.5959f * screenHeight * 0.97f;

            size = achievementIconsSizeX * screenWidth;

            // The selected icon is drawn 1.3 times larger, and gets a glow behind it only if its
            // achievement is unlocked.
            if (i == selectedIndex)
            {
                size *= 1.3f;

                if (main.achievements[index[i]])
                    GUI.DrawTexture(new Rect(xPos - textIconSize / 2, yPos - textIconSize / 2, textIconSize, textIconSize),
                         glowTexture);
            }

            // The locked texture is also used when an unlocked achievement has no icon assigned.
            if (main.achievements[index[i]] && icons[i])
                GUI.DrawTexture(new Rect(xPos - size / 2, yPos - size / 2, size, size), icons[i]);
            else
                GUI.DrawTexture(new Rect(xPos - size / 2, yPos - size / 2, size, size), disabledIcons[i]);

            if (mouseDown)
            {
                // The rect's top and bottom are flipped with screenHeight - y because mouse y
                // counts from the bottom. If icons overlap, the one with the highest index wins
                // the press.
                if (position.x > xPos - size / 2 && position.x < xPos + size / 2 &&
                    position.y < screenHeight - (yPos - size / 2) && position.y > screenHeight - (yPos + size / 2))
                {
                    selectedIndex = i;
                    Achievement ach = (Achievement)index[i];
                    name = StaticFunctions.GetAchievementName(ach) + ":";
                    desc = StaticFunctions.GetAchievementDesc(ach);
                    pressedAchv = true;
                }
            }
        }
        // Tapping empty space deselects the current icon.
        if (mouseDown && pressedAchv == false)
        {
            selectedIndex = -1;
        }

        if (selectedIndex >= 0)
        {
            Color myGUIColor = PYXGUI.BLUE_COLOR;
            // On screens narrower than 600 pixels the name is uppercased and drawn with the
            // smaller style. In both branches the name is drawn twice, first in blue offset by 2
            // pixels and then in white on top, to give a shadow.
            if (screenWidth < 600)
            {
                GUI.color = myGUIColor;
                GUI.Label(new Rect(iconsPosX - textSizeX / 2 + 2, textFramePosY + 2, textSizeX, screenWidth * 0.075f), name.ToUpper(), textStyle);
                GUI.color = new Color(1, 1, 1, 1);
                GUI.Label(new Rect(iconsPosX - textSizeX / 2, textFramePosY, textSizeX, screenWidth * 0.075f), name.ToUpper(), textStyle);
                GUI.color = myGUIColor;
                GUI.Label(new Rect(iconsPosX - textSizeX / 2, textPosY, textSizeX, screenWidth * 0.15f), desc, textStyle);
            }
            else
            {
                GUI.color = myGUIColor;
                GUI.Label(new Rect(iconsPosX - textSizeX / 2 + 2, textFramePosY + 2, screenWidth, screenWidth * 0.075f), name, textStyleBig);
                GUI.color = new Color(1, 1, 1, 1);
                GUI.Label(new Rect(iconsPosX - textSizeX / 2, textFramePosY, screenWidth, screenWidth * 0.075f), name, textStyleBig);
                GUI.color = myGUIColor;
                GUI.Label(new Rect(iconsPosX - textSizeX / 2, textPosY, textSizeX, screenWidth * 0.15f), desc, textStyleBig);
            }
        }



    }

    private void Localize()
    {
        LocalizeTextures();
        LocalizeGUIStyles();
    }

    private void LocalizeTextures()
    {
        for (int i = 0; i < icons.Length; ++i)
        {
            icons[i] = Localization.LocalizeImage(icons[i]);
        }
        for (int i = 0; i < disabledIcons.Length; ++i)
        {
            disabledIcons[i] = Localization.LocalizeImage(disabledIcons[i]);
        }
        tittleTexture = Localization.LocalizeImage(tittleTexture);
    }

    private void LocalizeGUIStyles()
    {
        Localization.LocalizeGUIStyle(textStyle, false);
        Localization.LocalizeGUIStyle(textStyleBig, true);
    }
}
