/*
 * Draws and drives the main menu with immediate-mode GUI. Each OnGUI pass draws the title and the
 * play, options, shop and help buttons, then the options or help column chosen by
 * currentMenuState, and finally clears every press flag on mouse release. Every icon uses the same
 * two-step press: a mouse-down inside its circle sets a mouseDownOn flag that enlarges and shifts
 * the icon, and a mouse-up still inside it, more than half a second after the shared lastClick,
 * performs the action. Actions toggle the panel flags, change quality, sound or language on the
 * MainStateMachine found in Start, or load another scene. Most of those actions read main without
 * a check, so they rely on Start having found one.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
[ExecuteInEditMode]
public partial class MainMenu_iOS : MonoBehaviour
{
    /// <summary>
    /// Filled from Screen.height once in Start.
    /// </summary>
    [NonSerialized]
    private static float deviceHeight = 0.0f;
    /// <summary>
    /// Filled from Screen.width once in Start.
    /// </summary>
    [NonSerialized]
    private static float deviceWidth = 0.0f;
    /// <summary>
    /// Scale for a held button in CalculateFinalSize: a 256-pixel icon grows to 281.6 pixels while
    /// pressed.
    /// </summary>
    [NonSerialized]
    private const float SIZE_SELECTION_FACTOR = 1.1f;

    /// <summary>
    /// Starts with no panel open and with five star press slots, enough for the five stars drawn
    /// when main.isPC. A newQualitySettings of -1 means no star has been considered yet.
    /// </summary>
    public MainMenu_iOS()
    {
        currentMenuState = MainMenuState.Idle;
        y = 0.55f;
        mouseDownOnQualityLevel = new bool[5];
        newQualitySettings = -1;
    }

    public virtual void Awake()
    {
        // Caps the application frame rate at 30; the setting is global and stays in force after
        // this component is gone.
        Application.targetFrameRate = 30;
    }

    public virtual void Start()
    {
        // Among all MainStateMachine objects, the last one flagged valid wins; if none is valid,
        // main keeps whatever the inspector assigned, possibly nothing.
        var array = (MainStateMachine[])UnityEngine.Object.FindObjectsOfType(typeof(MainStateMachine));

        for (int i = 0, len = array.Length; i < len; i++)
        {
            if (array[i].valid) main = array[i];
        }

        // The double negation uses Unity's object truth test, so a destroyed or missing
        // MainStateMachine counts as absent. Velsatro is then skipped, but Tapjoy is still requested
        // below.
        if (!!main && main.showVelsatro)
        {
            // The plugin is initialized with the device and premium flags before any other call to
            // it.
            VelsatroPlugin.initialize(main.isTablet, main.isPremium);

            // On the first run, only a non-premium player gets the portal opened, but the
            // first-run flag is cleared for everyone so it happens once.
            if (main.GetFirstRun())
            {
                if (!main.isPremium)
                    VelsatroPlugin.launchVelsatroPortal();

                main.SetFirstRun(false);
            }

            VelsatroPlugin.showTumbrInPosition();
        }

        // These ad requests run whether or not main was found; OnDestroy releases the ad.
        TapjoyPlugin.requestFeaturedApp();
        TapjoyPlugin.requestAd(false, true);

        // Screen size is recorded once here and not refreshed on later resolution changes.
        deviceWidth = Screen.width;
        deviceHeight = Screen.height;
    }

    public virtual void Update()
    {
        // The back or menu key sends menuMode 1 or 2 back to 0 and any other value to 2; the else
        // binds to the inner if.
        if (Input.GetKeyDown(KeyCode.Menu) || Input.GetKeyDown(KeyCode.Escape))
            if (menuMode == 1 || menuMode == 2) menuMode = 0;
            else menuMode = 2;
    }

    public virtual void OnDestroy()
    {
        TapjoyPlugin.destroyAd();
        VelsatroPlugin.hideVelsatroButton();
    }

    public virtual void OnGUI()
    {
        // The label is built from main's flags; for a premium tablet that is not a test build it
        // becomes "Premium HD  " followed by buildVersion.
        string str = string.Empty;
        if (!!main)
        {
            str = !main.isPremium ? "Fremium " : "Premium ";
            str = RuntimeServices.op_Addition(str, !main.isTablet ? " " : "HD ");
            str = RuntimeServices.op_Addition(str, !main.isTest ? " " : "TEST ");
            str = RuntimeServices.op_Addition(str, main.buildVersion);
        }

        // Mouse edges are sampled once and passed down, so every button in this pass sees the same
        // press and release.
        bool click = Input.GetMouseButtonDown(0);
        bool mouseUp = Input.GetMouseButtonUp(0);
        float t = Time.time;
        GUISkin skin = GUI.skin;
        // The caller's skin and matrix are saved here and restored at the end, so currentSkin does
        // not leak into other GUI code.
        Matrix4x4 matrix = GUI.matrix;
        GUI.skin = currentSkin;
        float x = Screen.width;
        float y = Screen.height;
        float x0 = x * 0.65f;
        x0 = x * 0.5f;
        // The title is a square half the screen width, centered at the top: on a 2048-wide screen
        // it is 1024 by 1024 starting at x 512.
        GUI.DrawTexture(new Rect(x / 2 - x0 / 2, 0f, x0, x0), titleImage);
        // Main buttons draw first, so an open panel is drawn over them.
        RenderMainButtons(click, mouseUp, t);

        switch (currentMenuState)
        {
            case MainMenuState.Idle:
                break;
            case MainMenuState.OptionsOpened:
                RenderOptionsButtons(click, mouseUp, t);
                break;
            case MainMenuState.InformationOpened:
                RenderHelpButtons(click, mouseUp, t);
                break;
        }

        // Runs after every panel has handled input, so a release is seen by each button before its
        // hold flag is cleared.
        ResetMouseUp(mouseUp);
        GUI.enabled = true;
        GUI.matrix = matrix;
        GUI.skin = skin;
    }

    private void RenderMainButtons(bool click, bool mouseUp, float t)
    {
        RenderPlayButton(click, mouseUp, t);

        // A 16-pixel margin scaled from the 1536-pixel reference height: a 768-pixel-high screen
        // gives 8.
        float bottomOffset = 16 * Screen.height / MainMenu_iOS.originalHeight;

        // Integer division truncates the size: 1080 gives 180, and 1000 gives 166.
        float tntSize = Screen.height / 6; //sizes are based on screen height
        float optionSize = CalculateFinalSize(mouseDownOnOptions, tntSize);
        // Options sits at the left margin; the shop sits one button plus a quarter further right.
        // At 1536 high, with margin 16 and size 256, options is at x 16 and the shop at x 336. A
        // pressed icon moves right by an eighth of its size and grows upward, since y subtracts
        // the enlarged size.
        float optionsXPos = CalculateFinalOffset(mouseDownOnOptions, optionSize, bottomOffset, true);
        Rect position1 = new Rect(optionsXPos, Screen.height - bottomOffset - optionSize, optionSize, optionSize);

        GUI.DrawTextureWithTexCoords(position1, mainMenuAtlas, MainMenu_iOS.R_OPTION_BUTTON_TCOORDS);
        CheckOptionButton(position1, click, mouseUp, t);

        float shopSize = CalculateFinalSize(mouseDownOnStore, tntSize);
        float shopXPos = CalculateFinalOffset(mouseDownOnStore, shopSize, bottomOffset + tntSize + tntSize / 4, true);
        Rect position2 = new Rect(shopXPos, Screen.height - bottomOffset - shopSize, shopSize, shopSize);

        GUI.DrawTextureWithTexCoords(position2, mainMenuAtlas, MainMenu_iOS.R_SHOP_BUTTON_TCOORDS);
        CheckShopButton(position2, click, mouseUp, t);

        float helpSize = CalculateFinalSize(mouseDownOnHelp, tntSize);
        // Help sits at the top right, with its base x taken from the unpressed size. When pressed
        // it moves left by an eighth of the enlarged size, so 281.6 shifts it by 35.2 and it grows
        // away from the right edge.
        float helpTopXPos = CalculateFinalOffset(mouseDownOnHelp, helpSize, Screen.width - bottomOffset - tntSize, false);
        Rect position3 = new Rect(helpTopXPos, bottomOffset, helpSize, helpSize);

        GUI.DrawTextureWithTexCoords(position3, mainMenuAtlas, MainMenu_iOS.R_HELP_BUTTON_TCOORDS);
        CheckHelpOptionButton(position3, click, mouseUp, t);
    }

    /// <summary>
    /// Draws the options column upward from the options button: quality on row 4, sound on row 3
    /// and language on row 2. Below the quality button it shows the quality stars, or the language
    /// list, when either is expanded. It reads main and the active profile data without checks.
    /// </summary>
    private void RenderOptionsButtons(bool click, bool mouseUp, float t)
    {
        Rect position;
        position = new Rect();

        // Rows count up from the bottom: row n has its top at height minus margin minus n button
        // sizes, so row 1 would line up with the bottom main buttons.
        int line = 4;
        float bottomOffset = 16 * Screen.height / MainMenu_iOS.originalHeight;
        float tntSize = Screen.height / 6;

        GUIStyle styleBanner = null;

        // The banner style is custom style 11 on tablets and 10 otherwise, and the label style is
        // 12, so currentSkin must define at least thirteen custom styles.
        if (main.isTablet)
            styleBanner = currentSkin.customStyles[11] as GUIStyle;
        else
            styleBanner = currentSkin.customStyles[10] as GUIStyle;

        GUIStyle styleLabel = currentSkin.customStyles[12] as GUIStyle;

        PlayerData data = ProfileManager.GetActivePlayerData();

        float buttonSize = 0;
        float buttonXPos = 0;

        buttonSize = CalculateFinalSize(mouseDownOnQuality, tntSize);
        buttonXPos = CalculateFinalOffset(mouseDownOnQuality, buttonSize, bottomOffset, true);
        position = new Rect(buttonXPos, Screen.height - bottomOffset - tntSize * line, buttonSize, buttonSize);
        GUI.DrawTextureWithTexCoords(position, mainMenuAtlas, MainMenu_iOS.R_QUALITY_BUTTON_TCOORDS);
        CheckQualityButton(position, click, mouseUp, t);

        if (isQualityExpanded)
        {
            // Quality levels are zero-based while stars count from 1, so adding one gives the
            // number of lit stars: level 2 lights stars 1 to 3.
            GRAPHICS_DETAIL detail = (GRAPHICS_DETAIL)QualitySettings.GetQualityLevel();
            detail = (GRAPHICS_DETAIL)(detail + 1);

            int numberOfSettings = 1;
            int numberOfStars = 3;

            // Three stars are shown, or five when main.isPC; the press array has five slots, which
            // covers the larger count.
            if (main.isPC) numberOfStars = 5;

            // The banner starts one button right of the margin and spans one button width per
            // star. It is 0.3 of a button high and level with the top of the quality button.
            position = new Rect(bottomOffset + tntSize, Screen.height - bottomOffset - tntSize * line, tntSize * numberOfStars, tntSize * 0.3f);
            GUI.DrawTextureWithTexCoords(position, mainMenuAtlas, MainMenu_iOS.R_QUALITY_BUTTON_BANNER_TCOORDS);
            GUI.Label(position, TextManager.GetText("m_quality"), styleBanner);

            float starSize = tntSize * 0.7f;

            for (numberOfSettings = 1; numberOfSettings <= numberOfStars; numberOfSettings++)
            {
                // Star n sits n button widths right of the margin, just under the banner. Stars
                // are 0.7 of a button wide, which leaves a 0.3-button gap between them.
                position = new Rect(bottomOffset + tntSize * numberOfSettings, Screen.height - bottomOffset - tntSize * line + tntSize * 0.3f, starSize, starSize);
                if (numberOfSettings <= (int)detail)
                    GUI.DrawTextureWithTexCoords(position, mainMenuAtlas, MainMenu_iOS.R_QUALITY_BUTTON_STAR_ON_TCOORDS);
                else
                    GUI.DrawTextureWithTexCoords(position, mainMenuAtlas, MainMenu_iOS.R_QUALITY_BUTTON_STAR_OFF_TCOORDS);
                // The star number is passed as the level to select; the handler subtracts 1 to get
                // the Unity quality index.
                CheckQualityLevelButton(position, click, mouseUp, t, numberOfSettings);
            }
        }

        // Down one row for the sound button.
        line--;

        buttonSize = CalculateFinalSize(mouseDownOnAudio, tntSize);
        buttonXPos = CalculateFinalOffset(mouseDownOnAudio, buttonSize, bottomOffset, true);
        position = new Rect(buttonXPos, Screen.height - bottomOffset - tntSize * line, buttonSize, buttonSize);

        // The icon is chosen from main.audioOn on every pass, so it follows the toggle
        // immediately.
        if (!main.audioOn)
            GUI.DrawTextureWithTexCoords(position, mainMenuAtlas, MainMenu_iOS.R_SOUND_OFF_BUTTON_TCOORDS);
        else
            GUI.DrawTextureWithTexCoords(position, mainMenuAtlas, MainMenu_iOS.R_SOUND_BUTTON_TCOORDS);

        CheckSoundButton(position, click, mouseUp, t);

        line--;

        buttonSize = CalculateFinalSize(mouseDownOnLanguage, tntSize);
        buttonXPos = CalculateFinalOffset(mouseDownOnLanguage, buttonSize, bottomOffset, true);
        position = new Rect(buttonXPos, Screen.height - bottomOffset - tntSize * line, buttonSize, buttonSize);

        GUI.DrawTextureWithTexCoords(position, mainMenuAtlas, MainMenu_iOS.R_LANGUAGE_BUTTON_TCOORDS);
        CheckLanguageButton(position, click, mouseUp, t);

        if (isLanguageExpanded)
        {
            // Languages are drawn as a column of rows, Screen.height/10 high and Screen.width/2.7
            // wide, starting one button from the left edge with entry 0 lowest. At 2048 by 1536
            // the rows are 758 by 153, and entry 0 has its top at y 1061.
            SystemLanguage[] languages = TextManager.GetAvailableLanguages(main.appVersion);
            SystemLanguage playerLanguage = data.language;

            int i = 0;
            int width = (int)((float)Screen.width / 2.7f);
            int height = Screen.height / 10;
            string suffix, key, phrase;

            for (i = 0; i < languages.Length; ++i)
            {
                position = new Rect(tntSize, Screen.height - bottomOffset - height * i - height * 3, width, height);

                suffix = TextManager.GetSuffixByLang(languages[i]);
                key = "lang_" + suffix;
                // The suffix "lat_es" is looked up under "lang_es_lat" instead of the generated
                // "lang_lat_es".
                if (suffix == "lat_es") key = "lang_es_lat";

                phrase = TextManager.GetText(key);

                // The current language is drawn as a plain inverted banner that cannot be clicked.
                // The others are GUI.Button rows, which react to Unity's own click handling rather
                // than the two-step press and lastClick debounce.
                if (playerLanguage == languages[i])
                {
                    GUI.DrawTextureWithTexCoords(position, mainMenuAtlas, MainMenu_iOS.R_QUALITY_BUTTON_BANNER_INVERT_TCOORDS);
                    GUI.Label(position, phrase, styleLabel);
                }
                else
                {
                    GUI.DrawTextureWithTexCoords(position, mainMenuAtlas, MainMenu_iOS.R_QUALITY_BUTTON_BANNER_TCOORDS);

                    if (GUI.Button(position, phrase, styleBanner))
                    {
                        Debug.Log("Setting lang " + languages[i]);
                        // The choice is written to both the profile and main, texts are reloaded,
                        // and then the profile is saved; the list stays open.
                        data.language = languages[i];
                        main.language = languages[i];

                        TextManager.LoadLanguage(languages[i]);
                        ProfileManager.SaveActiveProfile();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Draws the help column under the help button at the top right: how-to on row 1, then
    /// golempedia, achievements and credits, each one button height lower.
    /// </summary>
    private void RenderHelpButtons(bool click, bool mouseUp, float t)
    {
        Rect position;
        position = new Rect();

        int line = 1;
        float bottomOffset = 16 * Screen.height / MainMenu_iOS.originalHeight;
        float tntSize = Screen.height / 6;

        float buttonSize = CalculateFinalSize(mouseDownOnHowTo, tntSize);
        // The base x subtracts buttonSize, which already includes the press enlargement, and
        // CalculateFinalOffset then subtracts another eighth. At size 256 a pressed icon is 281.6
        // wide, and x is width minus 16, minus 281.6, minus 35.2.
        float buttonXPos = CalculateFinalOffset(mouseDownOnHowTo, buttonSize, Screen.width - bottomOffset - buttonSize, false);
        position = new Rect(buttonXPos, bottomOffset + tntSize * line, buttonSize, buttonSize);

        GUI.DrawTextureWithTexCoords(position, mainMenuAtlas, MainMenu_iOS.R_HOWTOPLAY_BUTTON_TCOORDS);
        CheckHowToButton(position, click, mouseUp, t);

        line++;

        buttonSize = CalculateFinalSize(mouseDownOnGolempedia, tntSize);
        buttonXPos = CalculateFinalOffset(mouseDownOnGolempedia, buttonSize, Screen.width - bottomOffset - buttonSize, false);
        position = new Rect(buttonXPos, bottomOffset + tntSize * line, buttonSize, buttonSize);

        GUI.DrawTextureWithTexCoords(position, mainMenuAtlas, MainMenu_iOS.R_GOLEMPEDIA_BUTTON_TCOORDS);
        CheckGolempediaButton(position, click, mouseUp, t);

        line++;

        buttonSize = CalculateFinalSize(mouseDownOnAchievements, tntSize);
        buttonXPos = CalculateFinalOffset(mouseDownOnAchievements, buttonSize, Screen.width - bottomOffset - buttonSize, false);
        position = new Rect(buttonXPos, bottomOffset + tntSize * line, buttonSize, buttonSize);

        GUI.DrawTextureWithTexCoords(position, mainMenuAtlas, MainMenu_iOS.R_ACHIEVEMENT_BUTTON_TCOORDS);
        CheckAchievementButton(position, click, mouseUp, t);

        line++;

        buttonSize = CalculateFinalSize(mouseDownOnCredits, tntSize);
        buttonXPos = CalculateFinalOffset(mouseDownOnCredits, buttonSize, Screen.width - bottomOffset - buttonSize, false);

        position = new Rect(buttonXPos, bottomOffset + tntSize * line, buttonSize, buttonSize);

        GUI.DrawTextureWithTexCoords(position, mainMenuAtlas, MainMenu_iOS.R_CREDITS_BUTTON_TCOORDS);
        CheckCreditsButton(position, click, mouseUp, t);

        line++;
    }

    /// <summary>
    /// On release, clears every hold flag and reallocates the five-slot star array, so no press
    /// carries over to the next click.
    /// </summary>
    private void ResetMouseUp(bool mouseUp)
    {
        if (mouseUp)
        {
            mouseDownOnPlay = false;
            mouseDownOnAudio = false;
            mouseDownOnHelp = false;
            mouseDownOnHowTo = false;
            mouseDownOnGolempedia = false;
            mouseDownOnSocialNetwork = false;
            mouseDownOnQuality = false;
            mouseDownOnFacebook = false;
            mouseDownOnTwitter = false;
            mouseDownOnVelsatro = false;
            mouseDownOnCredits = false;
            mouseDownOnStore = false;
            mouseDownOnOptions = false;
            mouseDownOnAchievements = false;
            mouseDownOnQuitYes = false;
            mouseDownOnQuitNo = false;
            mouseDownOnQuit = false;
            mouseDownOnBack = false;
            mouseDownOnLanguage = false;
            mouseDownOnQualityLevel = new bool[5];
        }
    }

    private void RenderPlayButton(bool click, bool mouseUp, float t)
    {
        float width = Screen.width;
        float height = Screen.height;

        // When idle, the button pulses by 7.5 percent around 0.18 of the screen width, at 5
        // radians per second, roughly 0.8 cycles a second. While held it is fixed at 1.5 times the
        // base size.
        float playSize = width * 0.18f * (1 + 0.075f * Mathf.Sin(t * 5f));
        if (mouseDownOnPlay) playSize = width * 0.18f * 1.5f;

        // Centered horizontally, with its center a tenth of the screen height below the middle.
        Rect position = new Rect(width / 2 - playSize / 2, height / 2 + height * 0.1f - playSize / 2, playSize, playSize);
        GUI.DrawTexture(position, playButton);
        PlayGame(position, click, mouseUp, t);
    }

    /// <summary>
    /// Pixel rectangles in the 2048 by 1536 reference space given by originalWidth and
    /// originalHeight.
    /// </summary>
    private static Rect R_OPTION_BUTTON = new Rect(40, 1346, 166, 166);
    private static Rect R_HELP_BUTTON = new Rect(1846, 33, 166, 166);
    private static Rect R_VELSATRO_BUTTON = new Rect(1846, 1347, 166, 166);
    private static Rect R_PLAY_BUTTON = new Rect(520, 490, 166, 166);
    private static Rect R_SHOP_BUTTON = new Rect(226, 1346, 166, 166);
    private static Rect R_OPTION_FRAME = new Rect(24, 651, 190, 688);
    private static Rect R_QUALITY_BUTTON = new Rect(40, 667, 166, 166);
    private static Rect R_LANGUAGE_BUTTON = new Rect(40, 830, 166, 166);
    private static Rect R_SOUND_BUTTON = new Rect(40, 997, 166, 166);
    private static Rect R_SOUND_OFF_BUTTON = new Rect(40, 997, 166, 166);
    private static Rect R_CREDITS_BUTTON = new Rect(40, 1165, 166, 166);
    private static Rect R_QUALITY_FRAME = new Rect(40, 718, 400, 400);
    private static Rect R_STAR_ICON = new Rect(40, 718, 100, 100);
    private static Rect R_HOWTOPLAY_BUTTON = new Rect(1846, 213, 166, 166);
    private static Rect R_GOLEMPEDIA_BUTTON = new Rect(1846, 383, 166, 166);
    private static Rect R_ACHIEVEMENT_BUTTON = new Rect(1846, 555, 166, 166);
    private static Rect R_SOCNET_BUTTON = new Rect(1846, 723, 166, 166);
    private static Rect R_FACEBOOK_BUTTON = new Rect(1445, 717, 166, 166);
    private static Rect R_TWITTER_BUTTON = new Rect(1643, 717, 166, 166);
    private static Rect R_HELP_FRAME = new Rect(1832, 196, 187, 697);
    private static Rect R_SOCNET_FRAME = new Rect(1421, 705, 412, 189);
    private static Rect R_TOP_BORDER_LANG = new Rect(150, 980, 400, 256);
    private static Rect R_FRAMELINE_LANG = new Rect(150, 980, 400, 256);
    private static Rect R_BOTTOM_BORDER_LANG = new Rect(150, 980, 400, 256);
    /// <summary>
    /// Normalized texture rectangles into mainMenuAtlas for GUI.DrawTextureWithTexCoords, with 0 to
    /// 1 ranges and the origin at the bottom left.
    /// </summary>
    private static Rect R_ACHIEVEMENT_BUTTON_TCOORDS = new Rect(0.31054688f, 0.82421875f, 0.17578125f, 0.17578125f);
    private static Rect R_ACHIEVEMENT_BUTTON_VER2_TCOORDS = new Rect(0.0f, 0.50439453f, 0.17578125f, 0.17578125f);
    private static Rect R_CREDITS_BUTTON_TCOORDS = new Rect(0.25146484f, 0.64697266f, 0.17578125f, 0.17578125f);
    private static Rect R_FACEBOOK_BUTTON_TCOORDS = new Rect(0.48779297f, 0.82421875f, 0.17578125f, 0.17578125f);
    private static Rect R_GOLEMPEDIA_BUTTON_TCOORDS = new Rect(0.60595703f, 0.64697266f, 0.17578125f, 0.17578125f);
    private static Rect R_HELP_BUTTON_TCOORDS = new Rect(0.66503906f, 0.82421875f, 0.17578125f, 0.17578125f);
    private static Rect R_HOWTOPLAY_BUTTON_TCOORDS = new Rect(0.42871094f, 0.64697266f, 0.17578125f, 0.17578125f);
    private static Rect R_LANGUAGE_BUTTON_TCOORDS = new Rect(0.7832031f, 0.64697266f, 0.17578125f, 0.17578125f);
    private static Rect R_OPTION_BUTTON_TCOORDS = new Rect(0.0f, 0.32714844f, 0.17578125f, 0.17578125f);
    private static Rect R_PLUS_TCOORDS = new Rect(0.0f, 0.6816406f, 0.25f, 0.25f);
    private static Rect R_QUALITY_BUTTON_TCOORDS = new Rect(0.1772461f, 0.46972656f, 0.17578125f, 0.17578125f);
    private static Rect R_QUALITY_BUTTON_BANNER_TCOORDS = new Rect(0.0f, 0.96728516f, 0.30908203f, 0.032714844f);
    private static Rect R_QUALITY_BUTTON_BANNER_INVERT_TCOORDS = new Rect(0.0f, 0.93310547f, 0.30859375f, 0.032714844f);
    private static Rect R_QUALITY_BUTTON_STAR_OFF_TCOORDS = new Rect(0.84228516f, 0.9033203f, 0.09667969f, 0.09667969f);
    private static Rect R_QUALITY_BUTTON_STAR_ON_TCOORDS = new Rect(0.0f, 0.051757812f, 0.09667969f, 0.09667969f);
    private static Rect R_SHOP_BUTTON_TCOORDS = new Rect(0.0f, 0.14990234f, 0.17578125f, 0.17578125f);
    private static Rect R_SOCNET_BUTTON_TCOORDS = new Rect(0.1772461f, 0.29248047f, 0.17578125f, 0.17578125f);
    private static Rect R_TWITTER_BUTTON_TCOORDS = new Rect(0.3544922f, 0.46972656f, 0.17578125f, 0.17578125f);
    private static Rect R_X_1ST_BIG_TCOORDS = new Rect(0.5317383f, 0.4741211f, 0.171875f, 0.17138672f);
    private static Rect R_SOUND_BUTTON_TCOORDS = new Rect(0.1772461f, 0.115234375f, 0.17578125f, 0.17578125f);
    private static Rect R_SOUND_OFF_BUTTON_TCOORDS = new Rect(0.3544922f, 0.29248047f, 0.17578125f, 0.17578125f);
    private static Rect R_LOGO = new Rect(524, 115, 1024, 347);
    private static Rect R_LOGO_TCOORDS = new Rect(0.0f, 0.6611328f, 1f, 0.3388672f);
    private static Rect R_PLAY_BUTTON_TCOORDS = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
    /// <summary>
    /// The reference height used by every render method to scale the 16-pixel margin.
    /// </summary>
    private static float originalHeight = 1536f;
    private static float originalWidth = 2048f;

    /// <summary>
    /// Options and help each toggle currentMenuState and close each other. Quality and language
    /// only choose what the options column shows below its buttons, and each closes the other.
    /// </summary>
    private bool isOptionsExpanded = false;
    private bool isLanguageExpanded = false;
    private bool isHelpExpanded = false;
    private bool isSocialNetworkExpanded = false;
    private bool isQualityExpanded = false;
    private MainMenuState currentMenuState;

    public Texture2D mainMenuAtlas;
    public GUISkin currentSkin;
    public Texture2D buttons;
    public Texture2D playButton;
    public Texture2D audioOn;
    public Texture2D audioOff;
    public Texture2D helpButton;
    public Texture2D creditsButton;
    public Texture2D storeButton;
    public Texture2D optionsButton;
    public Texture2D achievementsButton;
    public Texture2D titleImage;
    public Texture2D popupBkg;
    public Texture2D popupButton;
    public Texture2D[] flags;
    public Texture2D flagGlow;
    public Texture2D[] languageTitle;
    public Texture2D qualityTitle;
    public Texture2D qualityGlow;
    public Texture2D[] qualityLevels;
    public Texture2D backButton;
    public Texture2D quitButton;
    public GUIStyle textStyle;
    public GUIStyle textStyleBig;
    public Camera cam;
    public float y;
    public string targetScene;
    /// <summary>
    /// The shared game state found in Start; quality, sound, language and scene actions read or
    /// write it.
    /// </summary>
    public MainStateMachine main;
    public WhiteFade whiteFade;
    public LoadingScreen loadingBar;
    /// <summary>
    /// Toggled by the back or menu key in Update, and reset to 0 after a star is released.
    /// </summary>
    public int menuMode;
    public int languageIndex;

    //Multitouch handle
    private bool mouseDownOnPlay = false;
    /// <summary>
    /// Each flag is set when a press starts inside its button and cleared on any release by
    /// ResetMouseUp. It drives both the enlarged look and whether a release triggers the action.
    /// </summary>
    private bool mouseDownOnAudio = false;
    private bool mouseDownOnHelp = false;
    private bool mouseDownOnHowTo = false;
    private bool mouseDownOnGolempedia = false;
    private bool mouseDownOnSocialNetwork = false;
    private bool mouseDownOnQuality = false;
    private bool mouseDownOnFacebook = false;
    private bool mouseDownOnTwitter = false;
    private bool mouseDownOnVelsatro = false;
    private bool mouseDownOnCredits = false;
    private bool mouseDownOnStore = false;
    private bool mouseDownOnOptions = false;
    private bool mouseDownOnAchievements = false;
    private bool mouseDownOnQuitYes = false;
    private bool mouseDownOnQuitNo = false;
    private bool mouseDownOnQuit = false;
    private bool mouseDownOnBack = false;
    private bool mouseDownOnLanguage = false;
    /// <summary>
    /// Indexed by star number minus 1.
    /// </summary>
    private bool[] mouseDownOnQualityLevel;
    /// <summary>
    /// Time of the last accepted action; it is shared by all buttons, so any action blocks the
    /// others for 0.5 seconds.
    /// </summary>
    private float lastClick = 0;
    /// <summary>
    /// Set when play starts a load and never cleared here, so play can fire only once per menu
    /// instance.
    /// </summary>
    private bool isLoading = false;
    /// <summary>
    /// Written with the star number by CheckQualityLevelButton before input is tested, and set to
    /// -1 after a quality change is applied.
    /// </summary>
    private int newQualitySettings;

    /// <summary>
    /// Returns initialSize, or 1.1 times it while the button is held: 256 becomes 281.6.
    /// </summary>
    private float CalculateFinalSize(bool condition, float initialSize)
    {
        float size = initialSize;

        if (condition)
            size = initialSize * SIZE_SELECTION_FACTOR;

        return size;
    }

    /// <summary>
    /// Shifts a held button by an eighth of its size: rightward when toLeft is true (left-anchored
    /// buttons) and leftward otherwise. For example, size 281.6 shifts by 35.2.
    /// </summary>
    private float CalculateFinalOffset(bool condition, float size, float initialOffset, bool toLeft)
    {
        float offset = initialOffset;

        if (condition)
            offset = initialOffset + (!toLeft ? -(size / 8) : size / 8);

        return offset;
    }

    /// <summary>
    /// Handles the play button like the other buttons, but also uses isLoading so only one load
    /// starts. With no crystals collected it sets up the first crystal tutorial and loads the
    /// crystal loading scene. Otherwise, or without main, it loads the memory cleaning scene
    /// through the white fade when one is assigned, or directly.
    /// </summary>
    public virtual void PlayGame(Rect rt, bool click, bool mouseUp, float t)
    {
        // Press and release are tested in that order, so a pass that reports both only records the
        // press, and ResetMouseUp then clears it.
        if (click && StaticFunctions.IsMouseOverCirc(rt))
        {
            mouseDownOnPlay = true;
        }
        else
            if (mouseUp && mouseDownOnPlay && StaticFunctions.IsMouseOverCirc(rt))
            {
                // Releases within 0.5 seconds of the last accepted action on any button are
                // ignored.
                if (t > lastClick + 0.5f && !isLoading)
                {
                    lastClick = t;
                    isLoading = true;
                    bool firstCrystalTutorial = false;

                    // Unity's bool conversion treats a destroyed main as absent, so that case also
                    // goes to the memory cleaning scene.
                    if (main)
                        if (main.nCrystal == 0)
                        {
                            main.currentLevelType = GolemType.Crystal;
                            main.currentLevelIndex = 0;
                            targetScene = "Crystal01_Tutorial1";
                            firstCrystalTutorial = true;
                        }
                        else
                            targetScene = "MemoryCleaningScreen";
                    else
                        targetScene = "MemoryCleaningScreen";


                    // The tutorial branch can use main safely, because firstCrystalTutorial is
                    // only set inside the main check.
                    if(firstCrystalTutorial)
                    {
                        main.targetLevelName = targetScene;
                        Application.LoadLevel("LoadingScreenCrystal");
                    }
                    else
                        if (whiteFade)
                            whiteFade.LoadLevel(targetScene);
                        else
                            Application.LoadLevel(targetScene);
                }
            }
    }

    public virtual void CheckOptionButton(Rect rt, bool click, bool mouseUp, float t)
    {
        if (click && StaticFunctions.IsMouseOverCirc(rt))
        {
            mouseDownOnOptions = true;
        }
        else
            if (mouseUp && mouseDownOnOptions && StaticFunctions.IsMouseOverCirc(rt))
            {
                if (t > lastClick + 0.5f)
                {
                    lastClick = t;
                    // Toggling options closes help and the social panel, and currentMenuState
                    // follows the new flag.
                    isOptionsExpanded = !isOptionsExpanded;
                    currentMenuState = !isOptionsExpanded ? MainMenuState.Idle : MainMenuState.OptionsOpened;
                    isHelpExpanded = false;
                    isSocialNetworkExpanded = false;
                }
            }
    }

    public virtual void CheckLanguageButton(Rect rt, bool click, bool mouseUp, float t)
    {
        if (click && StaticFunctions.IsMouseOverCirc(rt))
        {
            mouseDownOnLanguage = true;
        }
        else
            if (mouseUp && mouseDownOnLanguage && StaticFunctions.IsMouseOverCirc(rt))
            {
                if (t > lastClick + 0.5f)
                {
                    lastClick = t;
                    isLanguageExpanded = !isLanguageExpanded;
                    isQualityExpanded = false;
                }
            }
    }

    public virtual void CheckSocialNetworkButton(Rect rt, bool click, bool mouseUp, float t)
    {
        if (click && StaticFunctions.IsMouseOverCirc(rt))
        {
            mouseDownOnSocialNetwork = true;
        }
        else
            if (mouseUp && mouseDownOnSocialNetwork && StaticFunctions.IsMouseOverCirc(rt))
            {
                if (t > lastClick + 0.5f)
                {
                    lastClick = t;
                    isSocialNetworkExpanded = !isSocialNetworkExpanded;
                }
            }
    }

    public virtual void CheckQualityButton(Rect rt, bool click, bool mouseUp, float t)
    {
        if (click && StaticFunctions.IsMouseOverCirc(rt))
        {
            mouseDownOnQuality = true;
        }
        else
            if (mouseUp && mouseDownOnQuality && StaticFunctions.IsMouseOverCirc(rt))
            {
                if (t > lastClick + 0.5f)
                {
                    lastClick = t;
                    isQualityExpanded = !isQualityExpanded;
                    isLanguageExpanded = false;
                }
            }
    }

    public virtual void CheckQualityLevelButton(Rect rt, bool click, bool mouseUp, float t, int ql)
    {
        // Stored before input is tested, so a release on star n is handled during star n's own
        // call, while the value still equals n.
        newQualitySettings = ql;

        if (click && StaticFunctions.IsMouseOverCirc(rt))
        {
            // The array index is ql - 1, so ql must be between 1 and 5.
            mouseDownOnQualityLevel[ql - 1] = true;
        }
        else
            if (mouseUp && mouseDownOnQualityLevel[ql - 1] && StaticFunctions.IsMouseOverCirc(rt))
            {
                if (t > lastClick + 0.5f)
                {
                    int currQualityLevel = QualitySettings.GetQualityLevel();
                    Debug.Log("CheckQualityLevelButton r " + rt + " q " + currQualityLevel + " newQ " + newQualitySettings);

                    lastClick = t;

                    // Applies only when the chosen index differs from the current one. For
                    // example, star 3 on level 1 sets level 2, stores it in main.defaultQuality
                    // and saves.
                    if (currQualityLevel != newQualitySettings - 1 && newQualitySettings >= 0)
                    {
                        QualitySettings.SetQualityLevel(newQualitySettings - 1);
                        main.defaultQuality = newQualitySettings - 1;
                        main.Save();
                        newQualitySettings = -1;
                    }

                    // menuMode goes back to 0 even when the level did not change.
                    menuMode = 0;
                }
            }
    }

    public virtual void CheckHelpOptionButton(Rect rt, bool click, bool mouseUp, float t)
    {
        if (click && StaticFunctions.IsMouseOverCirc(rt))
        {
            mouseDownOnHelp = true;
        }
        else
            if (mouseUp && mouseDownOnHelp && StaticFunctions.IsMouseOverCirc(rt))
            {
                if (t > lastClick + 0.5f)
                {
                    lastClick = t;
                    isHelpExpanded = !isHelpExpanded;
                    // Opening help also collapses options and both of its sub-panels, so options
                    // reopens collapsed.
                    currentMenuState = !isHelpExpanded ? MainMenuState.Idle : MainMenuState.InformationOpened;
                    isOptionsExpanded = false;
                    isQualityExpanded = false;
                    isLanguageExpanded = false;
                }
            }
    }

    public virtual void CheckSoundButton(Rect rt, bool click, bool mouseUp, float t)
    {
        if (click && StaticFunctions.IsMouseOverCirc(rt))
        {
            mouseDownOnAudio = true;
        }
        else
            if (mouseUp && mouseDownOnAudio && StaticFunctions.IsMouseOverCirc(rt))
            {
                if (t > lastClick + 0.5f)
                {
                    lastClick = t;
                    Debug.Log("Change audio");
                    // Flips the shared flag, then UpdateAudio applies it to the listener volume
                    // right away.
                    main.audioOn = !main.audioOn;
                    UpdateAudio();
                }
            }
    }

    /// <summary>
    /// Applies the sound flag to the listener volume, as AudioListenerController does when a scene
    /// starts.
    /// </summary>
    public virtual void UpdateAudio()
    {
        if (main.audioOn)
            AudioListener.volume = 1;
        else
            AudioListener.volume = 0;
    }

    public virtual void CheckCreditsButton(Rect rt, bool click, bool mouseUp, float t)
    {
        if (click && StaticFunctions.IsMouseOverCirc(rt))
        {
            mouseDownOnCredits = true;
        }
        else
            if (mouseUp && mouseDownOnCredits && StaticFunctions.IsMouseOverCirc(rt))
            {
                if (t > lastClick + 0.5f)
                {
                    lastClick = t;
                    // Scene buttons set main.targetLevelName and then load the interlude scene
                    // through whiteFade, so both main and whiteFade must be assigned; shop, how-to
                    // and golempedia also clear previousLevelName first.
                    main.targetLevelName = "CreditsScreen";
                    whiteFade.LoadLevel("InterludeAndMemoryScreen");
                }
            }
    }

    public virtual void CheckShopButton(Rect rt, bool click, bool mouseUp, float t)
    {
        if (click && StaticFunctions.IsMouseOverCirc(rt))
        {
            mouseDownOnStore = true;
        }
        else
            if (mouseUp && mouseDownOnStore && StaticFunctions.IsMouseOverCirc(rt))
            {
                if (t > lastClick + 0.5f)
                {
                    lastClick = t;
                    main.previousLevelName = string.Empty;
                    main.targetLevelName = "Shop";
                    whiteFade.LoadLevel("InterludeAndMemoryScreen");
                }
            }
    }

    public virtual void CheckHowToButton(Rect rt, bool click, bool mouseUp, float t)
    {
        if (click && StaticFunctions.IsMouseOverCirc(rt))
        {
            mouseDownOnHowTo = true;
        }
        else
            if (mouseUp && mouseDownOnHowTo && StaticFunctions.IsMouseOverCirc(rt))
            {
                if (t > lastClick + 0.5f)
                {
                    lastClick = t;
                    main.previousLevelName = string.Empty;
                    main.targetLevelName = "HelpScreen";
                    whiteFade.LoadLevel("InterludeAndMemoryScreen");
                }
            }
    }

    public virtual void CheckGolempediaButton(Rect rt, bool click, bool mouseUp, float t)
    {
        if (click && StaticFunctions.IsMouseOverCirc(rt))
        {
            mouseDownOnGolempedia = true;
        }
        else
            if (mouseUp && mouseDownOnGolempedia && StaticFunctions.IsMouseOverCirc(rt))
            {
                if (t > lastClick + 0.5f)
                {
                    lastClick = t;
                    main.previousLevelName = string.Empty;
                    main.targetLevelName = "Golempedia";
                    whiteFade.LoadLevel("InterludeAndMemoryScreen");
                }
            }
    }

    public virtual void CheckAchievementButton(Rect rt, bool click, bool mouseUp, float t)
    {
        if (click && StaticFunctions.IsMouseOverCirc(rt))
        {
            mouseDownOnAchievements = true;
        }
        else
            if (mouseUp && mouseDownOnAchievements && StaticFunctions.IsMouseOverCirc(rt))
            {
                if (t > lastClick + 0.5f)
                {
                    lastClick = t;
                    main.targetLevelName = "Achievements";
                    whiteFade.LoadLevel("InterludeAndMemoryScreen");
                }
            }
    }

    public virtual void CheckFacebookButton(Rect rt, bool click, bool mouseUp, float t)
    {
        if (click && StaticFunctions.IsMouseOverCirc(rt))
        {
            mouseDownOnFacebook = true;
        }
        else
            if (mouseUp && mouseDownOnFacebook && StaticFunctions.IsMouseOverCirc(rt))
            {
                if (t > lastClick + 0.5f)
                {
                    lastClick = t;
                    // Opens the social page with the system's URL handling; the log line only
                    // records the click.
                    Application.OpenURL("https://www.facebook.com/velsatro");
                    Debug.Log("DO SOMETHING IN FACEBOOK");
                }
            }
    }

    public virtual void CheckTwitterButton(Rect rt, bool click, bool mouseUp, float t)
    {
        if (click && StaticFunctions.IsMouseOverCirc(rt))
        {
            mouseDownOnTwitter = true;
        }
        else
            if (mouseUp && mouseDownOnTwitter && StaticFunctions.IsMouseOverCirc(rt))
            {
                if (t > lastClick + 0.5f)
                {
                    lastClick = t;
                    Application.OpenURL("https://www.twitter.com/velsatro");
                    Debug.Log("DO SOMETHING IN TWITTER");
                }
            }
    }

    public virtual void CheckVelsatroButton(Rect rt, bool click, bool mouseUp, float t)
    {
        if (click && StaticFunctions.IsMouseOverCirc(rt))
        {
            mouseDownOnVelsatro = true;
        }
        else
            if (mouseUp && mouseDownOnVelsatro && StaticFunctions.IsMouseOverCirc(rt))
            {
                if (t > lastClick + 0.5f)
                {
                    lastClick = t;
                    Debug.Log("DO SOMETHING IN VELSATRO");
                }
            }
    }

    /// <summary>
    /// Quits the running player; Application.Quit has no effect inside the editor.
    /// </summary>
    public virtual void CloseApp()
    {
        Application.Quit();
    }
}
