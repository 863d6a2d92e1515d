/*
 * Shows the end-of-level score screen: a background, a medal for the trophy won, a coin pile
 * chosen by score, a score that counts up, and the time left. OnEnable reads the score and the
 * time left from levelState and sets startTime. OnGUI then moves through a small state machine
 * that fades the panel in, holds it while the score counts up, and fades it out only when the
 * message system has summary messages waiting. Start replaces the layout fields, deactivates the
 * object and localizes its textures and styles.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ScoreMenu : MonoBehaviour
{
    public float score;
    public Texture2D bkg;
    public Texture2D medalBronze;
    public Texture2D medalSilver;
    public Texture2D medalGold;
    public Texture2D coins1;
    public Texture2D coins2;
    public Texture2D coins3;
    public GUIStyle buttonRetry;
    public GUIStyle buttonNext;
    public GUIStyle buttonMap;
    public GUIStyle textStyle;
    public GUIStyle textStyleSmall;
    /// <summary>
    /// Source of the score, time left, trophy and previous score shown on this screen; read in
    /// OnEnable and in every OnGUI call.
    /// </summary>
    public LevelStateMachine levelState;
    public WhiteFade whiteFade;
    private readonly float fadeInTime;
    private readonly float fadeOutTime;
    private readonly float scoringTime;
    private float score2;
    private float playerScore;
    private float startTime;
    private float timeRemaining;
    private bool showButtons;
    private readonly float initialTime;
    private GolemType type;
    /// <summary>
    /// 0 is fading in, 1 is the score count, 2 is fading out, and any other value is the final
    /// state; OnGUI only moves it forward.
    /// </summary>
    private int state;
    public Texture2D[] levelButtons;
    /// <summary>
    /// Vertical shift of every element, as a fraction of screen height: -0.1 moves each item up by
    /// a tenth of the screen.
    /// </summary>
    private float offsetY;
    private MessageSystem messageSystem;
    public float wBack;
    public float hBack;
    public float resizeBack1;
    public float resizeBack2;
    public float wMedal;
    public float hMedal;
    public float rMedal;
    public float wCoins;
    public float hCoins;
    public float rCoins;
    public float wScore;
    public float hScore;
    public float wRetry;
    public float hRetry;
    public float rRetry;
    public float wNext;
    public float hNext;
    public float rNext;
    public float wMap;
    public float hMap;
    public float rMap;
    public float hTime;
    public float wTime;
    private bool mouseDownOnReset;
    private bool mouseDownOnMap;
    private bool mouseDownOnSkip;
    private bool mouseDownOnCart;
    private float lastClick;
    private bool isLoading;
    public bool test11;
    public float hXX;
    public float wXX;

    public ScoreMenu()
    {
        this.fadeInTime = 0.5f;
        this.fadeOutTime = 1f;
        this.scoringTime = 5f;
        this.offsetY = -0.1f;
        this.wBack = -29.31f;
        this.hBack = 25.01f;
        this.resizeBack1 = 1.12f;
        this.resizeBack2 = 1.12f;
        this.wMedal = 0.5f;
        this.hMedal = 66.07f;
        this.rMedal = 1;
        this.wCoins = 17.8f;
        this.hCoins = 84.36f;
        this.rCoins = 0.75f;
        this.wScore = 3.9f;
        this.hScore = 50.89f;
        this.wRetry = 41.8f;
        this.hRetry = 27.63f;
        this.rRetry = 1;
        this.wNext = 11.08f;
        this.hNext = 27.57f;
        this.rNext = 1;
        this.wMap = -13.53f;
        this.hMap = 27.54f;
        this.rMap = 1;
        this.hTime = 63.31f;
        this.wTime = 63.31f;
        this.hXX = 1;
        this.wXX = 1;
        // Works because fadeInTime is set above; this gives 1.5 s, the delay before the score
        // starts counting.
        this.initialTime = 1f + fadeInTime;
        this.state = 0;
    }

    public void Start()
    {
        // These assignments run after Unity has applied inspector values, so these layout numbers
        // win over both the constructor's and any serialized ones.
        wBack = 0.2f;
        hBack = 0.1f;
        resizeBack1 = 1.12f;
        resizeBack2 = 1.12f;
        wMedal = 1f;
        hMedal = -0.14f;
        rMedal = 1f;
        wCoins = 0.75f;
        hCoins = -0.4f;
        rCoins = 0.75f;
        wScore = 0.83f;
        hScore = 1.03f;
        wRetry = 0f;
        hRetry = 0.38f;
        rRetry = 1f;
        wNext = 0.67f;
        hNext = 0.37f;
        rNext = 1f;
        wMap = 1f;
        hMap = 0.4f;
        rMap = 1f;
        hTime = 0.66f;
        wTime = 1.07f;
        // The object starts inactive; OnEnable and OnGUI only run once something else activates
        // it, and OnEnable sets startTime then.
        this.gameObject.SetActive(false);
        MainStateMachine mainStateMachine = MainStateMachine.GetMainStateMachine();
        // The level type is read once here, so it does not follow later changes to
        // currentLevelType.
        this.type = mainStateMachine.currentLevelType;
        this.Localize();
        this.Localize();
    }

    public void Awake()
    {
        // The (bool) test below is Unity's existence check, so a scene without a MessageSystem
        // skips all message calls here and in OnGUI.
        this.messageSystem = ((MessageSystem)UnityEngine.Object.FindObjectOfType(typeof(MessageSystem)));
        if ((bool)this.messageSystem)
        {
            this.messageSystem.ClearPendingMessages();
            this.messageSystem.ClearSummary();
            this.messageSystem.ShowMessages(true);
            this.messageSystem.ShowSummary(false, false);
        }
    }

    public void OnEnable()
    {
        TapjoyPlugin.requestAd(true, true);
        // The score and the time left are taken each time the screen is shown, from the level just ended.
        this.score = StaticFunctions.CalculateScore(this.levelState);
        this.startTime = Time.time;
        this.timeRemaining = this.levelState.timeRemaining;
        // Invoked by name 7 s after enabling, half a second after the full 0.5 + 5 + 1 s fade
        // sequence ends.
        this.Invoke("EnableNavButtons", 7f);
    }

    public void OnGUI()
    {
        float now = Time.time;
        int screenWidth = Screen.width;
        int screenHeight = Screen.height;
        int num4 = this.bkg.width;
        int num5 = this.bkg.height;
        bool mouseButtonDown = Input.GetMouseButtonDown(0);
        bool mouseButtonUp = Input.GetMouseButtonUp(0);
        // Unity draws GUI from scripts with a lower depth on top, so this high value puts the
        // panel behind most other GUI.
        GUI.depth = 200;
        PYXGUI.DrawFade();
        float alpha = 1f;
        if (this.state == 0)
        {
            if ((bool)this.messageSystem)
            {
                this.messageSystem.ShowMessages(false);
            }
            if (now - this.startTime < this.fadeInTime)
            {
                // Linear fade-in: 0.25 s after enabling, alpha is 0.25 / 0.5 = 0.5.
                alpha = (now - this.startTime) / this.fadeInTime;
            }
            else
            {
                this.state = 1;
            }
        }
        else if (this.state == 1)
        {
            // Stays fully opaque until 5.5 s (fade-in plus scoring time) after startTime.
            if (now - this.startTime >= this.fadeInTime + this.scoringTime)
            {
                this.state = 2;
            }
        }
        else if (this.state == 2)
        {
            if (now - this.startTime < this.fadeInTime + this.fadeOutTime + this.scoringTime)
            {
                if ((bool)this.messageSystem && this.messageSystem.GetSummaryMessages() > 0)
                {
                    // Alpha falls from 1 to 0 over fadeOutTime, e.g. 6.0 s after start gives 1 -
                    // (6.0 - 5.5) / 1 = 0.5; with no summary messages the panel stays opaque.
                    alpha = 1f - (now - (this.startTime + this.fadeInTime + this.scoringTime)) / this.fadeOutTime;
                }
            }
            else
            {
                this.state = 3;
                if ((bool)this.messageSystem)
                {
                    // Reached 6.5 s after start; the summary is shown once, as the state then
                    // leaves 2.
                    this.messageSystem.ShowSummary(true, false);
                }
            }
        }
        else if ((bool)this.messageSystem && this.messageSystem.GetSummaryMessages() > 0)
        {
            alpha = 0f;
        }
        Color color = GUI.color;
        // Sets the alpha used by every draw call below in this pass.
        GUI.color = new Color(color.r, color.g, color.b, alpha);
        num5 = (int)((float)screenHeight * 1f);
        num4 = (int)((float)screenHeight * 1f);
        // A square 1.1 screen heights wide, centred horizontally; with offsetY -0.1 its top sits
        // at 0.04 - 0.1 = -0.06 of the screen height.
        GUI.DrawTexture(new Rect((float)(screenWidth / 2) - (float)screenHeight * 1.1f / 2f, (float)screenHeight * 0.04f + this.offsetY * (float)screenHeight, (float)screenHeight * 1.1f, (float)screenHeight * 1.1f), this.bkg);
        num4 = (int)((float)screenHeight * 0.25f);
        num5 = (int)((float)screenHeight * 0.25f);
        TrophyType trophiesWonSoFar = this.levelState.trophiesWonSoFar;
        if (trophiesWonSoFar == TrophyType.Bronze)
        {
            // num5 / 2 is integer division before the float multiply; wMedal, hMedal and rMedal
            // shift and scale the medal from a quarter-height square.
            GUI.DrawTexture(new Rect((float)(screenWidth / 2) - (float)(num5 / 2) * this.wMedal, (float)screenHeight * 0.31f - (float)(num4 / 2) * this.hMedal + this.offsetY * (float)screenHeight, (float)num5 * this.rMedal, (float)num4 * this.rMedal), this.medalBronze);
        }
        else if (trophiesWonSoFar == TrophyType.Silver)
        {
            GUI.DrawTexture(new Rect((float)(screenWidth / 2) - (float)(num5 / 2) * this.wMedal, (float)screenHeight * 0.31f - (float)(num4 / 2) * this.hMedal + this.offsetY * (float)screenHeight, (float)num5 * this.rMedal, (float)num4 * this.rMedal), this.medalSilver);
        }
        else if (trophiesWonSoFar == TrophyType.Gold)
        {
            GUI.DrawTexture(new Rect((float)(screenWidth / 2) - (float)(num5 / 2) * this.wMedal, (float)screenHeight * 0.31f - (float)(num4 / 2) * this.hMedal + this.offsetY * (float)screenHeight, (float)num5 * this.rMedal, (float)num4 * this.rMedal), this.medalGold);
        }
        num5 = (int)((float)screenHeight * 0.25f);
        // Coin pile by score: above 15 the largest, above 10 the middle, 0 to 10 the smallest; a
        // negative score draws no coins.
        if (score > 15)
        {
            GUI.DrawTexture(new Rect((float)(screenWidth / 2) - (float)(num5 / 2) * this.wCoins, (float)(screenHeight / 2) - (float)screenHeight * 0.05f - (float)(num5 / 2) * this.hCoins + this.offsetY * (float)screenHeight, (float)num5 * this.rCoins, (float)num5 * this.rCoins), this.coins3);
        }
        else if (score > 10)
        {
            GUI.DrawTexture(new Rect((float)(screenWidth / 2) - (float)(num5 / 2) * this.wCoins, (float)(screenHeight / 2) - (float)screenHeight * 0.05f - (float)(num5 / 2) * this.hCoins + this.offsetY * (float)screenHeight, (float)num5 * this.rCoins, (float)num5 * this.rCoins), this.coins2);
        }
        else if (score >= 0)
        {
            GUI.DrawTexture(new Rect((float)(screenWidth / 2) - (float)(num5 / 2) * this.wCoins, (float)(screenHeight / 2) - (float)screenHeight * 0.05f - (float)(num5 / 2) * this.hCoins + this.offsetY * (float)screenHeight, (float)num5 * this.rCoins, (float)num5 * this.rCoins), this.coins1);
        }
        num5 = (int)((float)screenHeight * 0.3f);
        if (now - this.startTime > this.initialTime)
        {
            // Counts up 20 points per second once initialTime has passed, starting at lastScore:
            // 2.0 s after start gives lastScore + round(20 × 0.5) = lastScore + 10.
            this.score2 = Mathf.Round(20f * (Time.time - this.startTime - this.initialTime)) + this.levelState.lastScore;
            // Capped at lastScore + score, so the count stops at the final total; before 1.5 s the
            // label keeps score2's earlier value.
            if (this.score2 > this.score + this.levelState.lastScore)
            {
                this.score2 = this.score + this.levelState.lastScore;
            }
        }
        // Screens narrower than 600 px use the smaller text style for the same label rectangle.
        if (screenWidth >= 600)
        {
            GUI.Label(new Rect((float)(screenWidth / 3), (float)(screenHeight / 2 + screenHeight / 13) + this.offsetY * (float)screenHeight, (float)(screenWidth / 3), (float)screenHeight * 0.2f), Localization.LocalizeFloat(this.score2), this.textStyle);
        }
        else
        {
            GUI.Label(new Rect((float)(screenWidth / 3), (float)(screenHeight / 2 + screenHeight / 13) + this.offsetY * (float)screenHeight, (float)(screenWidth / 3), (float)screenHeight * 0.2f), Localization.LocalizeFloat(this.score2), this.textStyleSmall);
        }
        num4 = (int)((float)screenHeight * 0.19f);
        num5 = (int)((float)screenHeight * 0.19f);
        // Seconds rounded before the minutes are taken, so 59.6 s reads "1:00".
        float roundedTime = Mathf.Round(this.timeRemaining);
        // For 125.4 s: rounded 125, minutes "2", seconds 125 - 120 = 5.
        string minutesText = RuntimeServices.op_Addition(string.Empty, Mathf.Floor(roundedTime / 60f));
        string secondsText = RuntimeServices.op_Addition(string.Empty, roundedTime - Mathf.Floor(roundedTime / 60f) * 60f);
        if (secondsText.Length < 2)
        {
            // Pads single-digit seconds, so 5 becomes "05" and the label reads "2:05".
            secondsText = RuntimeServices.op_Addition("0", secondsText);
        }
        if (screenWidth >= 600)
        {
            GUI.Label(new Rect((float)(screenWidth / 3), (float)screenHeight * this.hTime + this.offsetY * (float)screenHeight, (float)(screenWidth / 3), (float)screenHeight * 0.2f), RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, minutesText), ":"), secondsText), this.textStyle);
        }
        else
        {
            GUI.Label(new Rect((float)(screenWidth / 3), (float)screenHeight * this.hTime + this.offsetY * (float)screenHeight, (float)(screenWidth / 3), (float)screenHeight * 0.2f), RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, minutesText), ":"), secondsText), this.textStyleSmall);
        }
    }

    public void EnableNavButtons()
    {
        this.showButtons = true;
    }

    private void Localize()
    {
        this.LocalizeTextures();
        this.LocalizeGUIStyles();
    }

    private void LocalizeTextures()
    {
        this.bkg = Localization.LocalizeImage(this.bkg);
        this.medalBronze = Localization.LocalizeImage(this.medalBronze);
        this.medalSilver = Localization.LocalizeImage(this.medalSilver);
        this.medalGold = Localization.LocalizeImage(this.medalGold);
        this.coins1 = Localization.LocalizeImage(this.coins1);
        this.coins2 = Localization.LocalizeImage(this.coins2);
        this.coins3 = Localization.LocalizeImage(this.coins3);
    }

    private void LocalizeGUIStyles()
    {
        // textStyleSmall is the only style passed false; the other four pass true.
        Localization.LocalizeGUIStyle(this.buttonRetry, true);
        Localization.LocalizeGUIStyle(this.buttonNext, true);
        Localization.LocalizeGUIStyle(this.buttonMap, true);
        Localization.LocalizeGUIStyle(this.textStyle, true);
        Localization.LocalizeGUIStyle(this.textStyleSmall, false);
    }

    public void OnDestroy()
    {
        TapjoyPlugin.destroyAd();
    }
}
