/*
 * Runs a scripted on-screen tutorial for tutorialIndex 1 or 2, drawn with immediate-mode GUI from
 * OnGUI whenever the HUD menu and countdown are off. Awake loads localized tutorial panels and
 * device help icons from the inspector name lists. Start finds the level state, HUD, golem and a
 * tagged helper object, and pre-marks the opening steps of the chosen tutorial. On each GUI call
 * the current tutorialPhase draws its blinking panel and any helper icon. When that phase's
 * condition is met (close button, elapsed time, or a public flag such as dragIntoGolem or
 * zoomInCamera), it marks itself done in completedParts and asks SetTutorialPhase for the next
 * step, which restarts tutorialTimer.
 */
using UnityEngine;


using System;
using System.Collections;
[System.Serializable]
public class TutorialHandler : MonoBehaviour
{
    public Camera cam;
    /// <summary>
    /// Selects the script: 0 turns the tutorial off, 1 and 2 run HandleTutorialPart1 and
    /// HandleTutorialPart2, and any other value draws nothing.
    /// </summary>
    public int tutorialIndex;
    public GUIStyle tutorialClose;
    /// <summary>
    /// Size multiplier for panels and the close button; GetRectangleForBlink always applies it to
    /// the width, but to the height only after the blink ends.
    /// </summary>
    public float scale = 0.5f;
    /// <summary>
    /// Side length in pixels of the square helper icons drawn over the scene.
    /// </summary>
    public int sizeOfTheHelpers = 80;
    public string[] tutorialImagesNames;
    public string[] deviceHelpNames;
    /// <summary>
    /// Time.time at Start; the blink sine in GetRectangleForBlink is timed from here, not from
    /// tutorialTimer.
    /// </summary>
    private float levelStart;
    private LevelStateMachine levelState;
    private InGameHUD inGameHUD;
    private Texture2D[] tutorialImage;
    private Texture2D[] deviceHelp;
    private Texture2D deviceHelpAtlas;
    private TutorialSteps tutorialPhase;
    /// <summary>
    /// Time.time when the current phase was entered or its close button pressed; drives the
    /// 2-second blink and the 3- and 5-second timed steps.
    /// </summary>
    private float tutorialTimer;
    /// <summary>
    /// Camera yaw captured when part 2's intro is closed; LearnHowToMoveTheCamera compares the live
    /// yaw of tutorialTmpTransform against it.
    /// </summary>
    private float tutorialTmpFloat;
    private Transform tutorialTmpTransform;
    private Golem golem;
    private Vector3 golemScreenPos;
    private Transform indicatorHelper;
    /// <summary>
    /// Keys are TutorialSteps values and only their presence is checked; the stored true is not
    /// read by this class.
    /// </summary>
    private Hashtable completedParts = new Hashtable();
    /// <summary>
    /// Flags polled by the phases; this class never sets them, it only clears the two zoom flags
    /// when part 2 changes phase.
    /// </summary>
    public bool zoomInCamera;
    public bool zoomOutCamera;
    public bool dragIntoGolem;
    public bool runeIsInTheAltar;
    public virtual void Awake()
    {
        this.GetTexturesPathForTutorial();
    }

    /// <summary>
    /// Loaded textures are destroyed only outside the editor, the tutorial images and then the
    /// device help textures.
    /// </summary>
    public virtual void OnDestroy()
    {
        int i = 0;
        Texture2D[] images = this.tutorialImage;
        int imageCount = images.Length;
        for (; i < imageCount; i++)
        {
            if (!UnityEngine.Application.isEditor)
            {
                UnityEngine.Object.Destroy(images[i]);
            }
        }
        int j = 0;
        Texture2D[] helpTextures = this.deviceHelp;
        int helpCount = helpTextures.Length;
        for (; j < helpCount; j++)
        {
            if (!UnityEngine.Application.isEditor)
            {
                UnityEngine.Object.Destroy(helpTextures[j]);
            }
        }
    }

    public virtual void Start()
    {
        this.levelState = ((LevelStateMachine)(UnityEngine.Object.FindObjectOfType(typeof(LevelStateMachine))));
        this.inGameHUD = ((InGameHUD)(UnityEngine.Object.FindObjectOfType(typeof(InGameHUD))));
        this.levelStart = UnityEngine.Time.time;
        // Starting the timer at level load lets the first timed step measure from here.
        if (this.tutorialIndex > 0)
        {
            this.tutorialTimer = UnityEngine.Time.time;
        }
        this.golem = ((Golem)(UnityEngine.Object.FindObjectOfType(typeof(Golem))));
        // Only the first tagged object is used: it is parented to the golem and then moved to
        // world origin, so afterwards it follows the golem's movement, and part 1 centres the move
        // icon on it.
        GameObject[] findHelper = UnityEngine.GameObject.FindGameObjectsWithTag("TutorialHelperIndicator");
        if (findHelper.Length > 0 && findHelper[0])
        {
            this.indicatorHelper = findHelper[0].transform;
            this.indicatorHelper.parent = this.golem.transform;
            this.indicatorHelper.position = new Vector3(0, 0, 0);
        }
        // Pre-marked steps satisfy the previous-step rule in SetTutorialPhase and are refused if
        // requested again; part 2 also starts directly at ApprenticeSurprised.
        if (this.tutorialIndex == 1)
        {
            this.MarkPhaseAsCompleted(TutorialSteps.Start1);
            this.MarkPhaseAsCompleted(TutorialSteps.ShowAltarAndRune);
        }
        else
        {
            if (this.tutorialIndex == 2)
            {
                this.MarkPhaseAsCompleted(TutorialSteps.Start2);
                this.MarkPhaseAsCompleted(TutorialSteps.ApprenticeSurprised);
                this.tutorialPhase = TutorialSteps.ApprenticeSurprised;
            }
        }
    }

    public virtual void OnGUI()
    {
        // Both flags come from the HUD found in Start; while either is set the tutorial is neither
        // drawn nor advanced.
        bool isGameOnPause = this.inGameHUD.menuOn;
        bool isGamePrepareCountDown = this.inGameHUD.countdown;
        if (!isGameOnPause && !isGamePrepareCountDown)
        {
            this.UpdateTutorial();
        }
    }

    public virtual void UpdateTutorial()
    {
        if (this.tutorialIndex == 0)
        {
            return;
        }
        switch (this.tutorialIndex)
        {
            case 1:
            {
                this.HandleTutorialPart1();
                break;
            }
            case 2:
            {
                this.HandleTutorialPart2();
                break;
            }
            default:
            {
                break;
            }
        }
    }

    /// <summary>
    /// Draws a 100-pixel icon centred 80 pixels right of and above the golem's screen point,
    /// flipping y because GUI coordinates start at the top. Example: screen height 600 and golem at
    /// screen (300, 200) give the rect (330, 270, 100, 100).
    /// </summary>
    public virtual void DrawControlHelp(Texture2D tex)
    {
        Golem player = ((Golem)(UnityEngine.Object.FindObjectOfType(typeof(Golem))));
        var pos = this.cam.WorldToScreenPoint(player.transform.position) + new Vector3(80, 80, 0);
        UnityEngine.GUI.DrawTexture(new Rect(pos.x - 50, UnityEngine.Screen.height - pos.y - 50, 100, 100), tex);
    }

    /// <summary>
    /// Anchors the panel at the screen's bottom-left corner; after the blink the rect is 1.5 by 1.9
    /// times the texture, times scale. Example: a 200x100 texture, scale 0.5 and a 768-pixel screen
    /// give (0, 673, 150, 95).
    /// </summary>
    public virtual Rect GetRectangleForBlink(Texture2D gui)
    {
        var width = gui.width * 1.5f;
        var height = gui.height * 1.9f;
        Rect rect = new Rect();
        var screenHeight = UnityEngine.Screen.height;
        var scale = this.scale;
        if (UnityEngine.Time.time <= this.tutorialTimer + 2)
        {
            var tutorialTime = UnityEngine.Time.time - this.levelStart;
            const float start = 0;
            const float iStart = start + 1.5f;
            const float iEnd = start + 2.0f;
            // The sine argument works out to (t − 1.5) × 8π with t measured from level start, so
            // the height cycles every 0.25 s between texture height + 10 and + 30, unscaled.
            height = gui.height + 10 * UnityEngine.Mathf.Sin((tutorialTime - iStart) / (iEnd - iStart) * UnityEngine.Mathf.PI * 4) + 20;
            rect = new Rect(0, screenHeight - gui.height, width * scale, height);
        }
        else
        {
            rect = new Rect(0, screenHeight - height * scale, width * scale, height * scale);
        }
        return rect;
    }

    /// <summary>
    /// Returns unchanged if the step is already completed or the enum value just below it is not,
    /// so phases only advance in enum order. A successful change restarts tutorialTimer, and for
    /// part 2 it also clears both zoom flags so that earlier zooms cannot finish a later step.
    /// Other tutorial indexes never change phase.
    /// </summary>
    public virtual void SetTutorialPhase(TutorialSteps step)
    {
        if (completedParts.ContainsKey(step))
        {
            return;
        }
        switch (this.tutorialIndex)
        {
            case 1:
            {
                if (completedParts.ContainsKey((TutorialSteps)((int)step - 1)))
                {
                    this.tutorialPhase = step;
                    this.tutorialTimer = UnityEngine.Time.time;
                }
                break;
            }
            case 2:
            {
                if (completedParts.ContainsKey((TutorialSteps)((int)step - 1)))
                {
                    this.tutorialPhase = step;
                    this.tutorialTimer = UnityEngine.Time.time;
                    this.zoomInCamera = false;
                    this.zoomOutCamera = false;
                }
                break;
            }
            default:
            {
                break;
            }
        }
    }

    /// <summary>
    /// Runs on every OnGUI event, so each branch both checks its exit condition and draws; after a
    /// transition, the branch still draws the old phase's image for that call.
    /// </summary>
    private void HandleTutorialPart1()
    {
        var screenHeight = UnityEngine.Screen.height;
        var startX = 0;
        var startY = 0;
        var buttonWidth = this.tutorialClose.normal.background.width;
        var buttonHeight = this.tutorialClose.normal.background.height;
        var scale = this.scale;
        Rect rect = new Rect();
        switch (this.tutorialPhase)
        {
            case TutorialSteps.Start1:
            case TutorialSteps.ShowAltarAndRune:
            {
                // Start1 also ends by itself after 3 seconds; both steps share the first panel and
                // the close button.
                if (this.tutorialPhase == TutorialSteps.Start1 && UnityEngine.Time.time > this.tutorialTimer + 3.0)
                {
                    this.MarkPhaseAsCompleted(this.tutorialPhase);
                    this.SetTutorialPhase(TutorialSteps.ShowAltarAndRune);
                }
                startX = (int)(this.tutorialImage[0].width * 1.5);
                startY = (int)(this.tutorialImage[0].height * 2.5);
                rect = this.GetRectangleForBlink(this.tutorialImage[0]);
                UnityEngine.GUI.DrawTexture(rect, this.tutorialImage[0]);
                // The button's right edge sits at (1.5 × panel width − 215) × scale and its bottom
                // 30 × scale above the screen edge. Example: a 400-pixel panel, a 64-pixel button
                // and scale 0.5 give x = 300 − 32 − 107.5 = 160.5.
                if (UnityEngine.GUI.Button(new Rect(startX * scale - buttonWidth * scale - 215 * scale, screenHeight - buttonHeight * scale - 30 * scale, buttonWidth * scale, buttonHeight * scale), string.Empty, this.tutorialClose))
                {
                    this.tutorialTimer = UnityEngine.Time.time;
                    this.MarkPhaseAsCompleted(this.tutorialPhase);
                    this.SetTutorialPhase(TutorialSteps.Interlude1);
                }
                break;
            }
            // A transient step completed within one call: it calls Pause(false) on the level
            // state, then moves on to teaching golem movement.
            case TutorialSteps.Interlude1:
            {
                this.levelState.Pause(false);
                this.MarkPhaseAsCompleted(this.tutorialPhase);
                this.SetTutorialPhase(TutorialSteps.LearnHowToMoveTheGolem);
                this.golemScreenPos = this.cam.WorldToScreenPoint(this.golem.transform.position);
                break;
            }
            case TutorialSteps.LearnHowToMoveTheGolem:
            {
                if (this.dragIntoGolem)
                {
                    this.MarkPhaseAsCompleted(this.tutorialPhase);
                    this.SetTutorialPhase(TutorialSteps.WellDone);
                }
                rect = this.GetRectangleForBlink(this.tutorialImage[1]);
                UnityEngine.GUI.DrawTexture(rect, this.tutorialImage[1]);
                // Centres the helper icon on the indicator's screen point with y flipped for GUI
                // coordinates. Example: screen height 600, point y 200 and size 80 give y = 600 −
                // 200 − 40 = 360.
                this.golemScreenPos = this.cam.WorldToScreenPoint(this.indicatorHelper.position) - new Vector3(0, 0, 0);
                var x = this.golemScreenPos.x - this.sizeOfTheHelpers / 2;
                var y = UnityEngine.Screen.height - this.golemScreenPos.y - this.sizeOfTheHelpers / 2;
                var width = this.sizeOfTheHelpers;
                var height = this.sizeOfTheHelpers;
                UnityEngine.GUI.DrawTexture(new Rect(x, y, width, height), this.deviceHelp[0]);
                break;
            }
            case TutorialSteps.WellDone:
            {
                if (this.runeIsInTheAltar)
                {
                    this.MarkPhaseAsCompleted(this.tutorialPhase);
                    this.SetTutorialPhase(TutorialSteps.RuneIsInAltar);
                }
                rect = this.GetRectangleForBlink(this.tutorialImage[2]);
                UnityEngine.GUI.DrawTexture(rect, this.tutorialImage[2]);
                break;
            }
            // Last step of part 1; nothing here advances it, so its panel stays up.
            case TutorialSteps.RuneIsInAltar:
            {
                rect = this.GetRectangleForBlink(this.tutorialImage[3]);
                UnityEngine.GUI.DrawTexture(rect, this.tutorialImage[3]);
                break;
            }
        }
    }

    /// <summary>
    /// Follows the same per-call check-then-draw pattern as part 1, covering camera rotation, zoom
    /// and rune delivery.
    /// </summary>
    private void HandleTutorialPart2()
    {
        var screenHeight = UnityEngine.Screen.height;
        var startX = 0;
        var startY = 0;
        var buttonWidth = this.tutorialClose.normal.background.width;
        var buttonHeight = this.tutorialClose.normal.background.height;
        var scale = this.scale;
        Rect rect = new Rect();
        float centerX;
        float centerY;
        float width;
        float height;
        float amplitudeX;
        float amplitudeY;
        System.Object x = null;
        System.Object y = null;
        switch (this.tutorialPhase)
        {
            case TutorialSteps.ApprenticeSurprised:
            {
                startX = (int)(this.tutorialImage[0].width * 1.5);
                startY = (int)(this.tutorialImage[0].height * 2.5);
                rect = this.GetRectangleForBlink(this.tutorialImage[0]);
                UnityEngine.GUI.DrawTexture(rect, this.tutorialImage[0]);
                if (UnityEngine.GUI.Button(new Rect(startX * scale - buttonWidth * scale - 215 * scale, screenHeight - buttonHeight * scale - 30 * scale, buttonWidth * scale, buttonHeight * scale), string.Empty, this.tutorialClose))
                {
                    this.tutorialTimer = UnityEngine.Time.time;
                    this.MarkPhaseAsCompleted(this.tutorialPhase);
                    this.SetTutorialPhase(TutorialSteps.LearnHowToMoveTheCamera);
                    // The orbit camera's transform and current yaw are captured at the press,
                    // giving the next step its baseline.
                    this.tutorialTmpTransform = ((OrbitCamera)(UnityEngine.Object.FindObjectOfType(typeof(OrbitCamera)))).transform;
                    this.tutorialTmpFloat = this.tutorialTmpTransform.eulerAngles.y;
                }
                break;
            }
            case TutorialSteps.LearnHowToMoveTheCamera:
            {
                rect = this.GetRectangleForBlink(this.tutorialImage[1]);
                UnityEngine.GUI.DrawTexture(rect, this.tutorialImage[1]);
                // Any yaw change over 5 degrees finishes the step; eulerAngles.y stays within
                // 0–360, so a small turn across 0, such as 2 to 358, counts as 356.
                if (UnityEngine.Mathf.Abs(this.tutorialTmpFloat - this.tutorialTmpTransform.eulerAngles.y) > 5.0)
                {
                    this.tutorialTimer = UnityEngine.Time.time;
                    this.zoomInCamera = false;
                    this.zoomOutCamera = false;
                    this.MarkPhaseAsCompleted(this.tutorialPhase);
                    this.SetTutorialPhase(TutorialSteps.RunesAreThere);
                }
                centerX = UnityEngine.Screen.width / 2;
                centerY = UnityEngine.Screen.height / 2;
                width = this.sizeOfTheHelpers;
                height = this.sizeOfTheHelpers;
                // The icon's top-left corner swings by width/20 horizontally and width/200
                // vertically around the screen centre, both on sin(2t), about one cycle every 3.14
                // s. Integer division applies, e.g. width 1024 gives 51 and 5.
                amplitudeX = UnityEngine.Screen.width / 20;
                amplitudeY = UnityEngine.Screen.width / 200;
                x = centerX + amplitudeX * UnityEngine.Mathf.Sin(UnityEngine.Time.time * 2);
                y = centerY + amplitudeY * UnityEngine.Mathf.Sin(UnityEngine.Time.time * 2);
                UnityEngine.GUI.DrawTexture(new Rect(Boo.Lang.Runtime.RuntimeServices.UnboxSingle(x), Boo.Lang.Runtime.RuntimeServices.UnboxSingle(y), width, height), this.deviceHelp[0]);
                break;
            }
            case TutorialSteps.RunesAreThere:
            {
                // A timed step that ends 5 seconds after SetTutorialPhase restarted tutorialTimer.
                if (UnityEngine.Time.time > this.tutorialTimer + 5)
                {
                    this.MarkPhaseAsCompleted(this.tutorialPhase);
                    this.SetTutorialPhase(TutorialSteps.LearnHowToZoomIn);
                }
                rect = this.GetRectangleForBlink(this.tutorialImage[2]);
                UnityEngine.GUI.DrawTexture(rect, this.tutorialImage[2]);
                break;
            }
            case TutorialSteps.LearnHowToZoomIn:
            {
                rect = this.GetRectangleForBlink(this.tutorialImage[3]);
                UnityEngine.GUI.DrawTexture(rect, this.tutorialImage[3]);
                if (this.zoomInCamera)
                {
                    this.MarkPhaseAsCompleted(this.tutorialPhase);
                    this.SetTutorialPhase(TutorialSteps.LearnHowToZoomOut);
                }
                break;
            }
            case TutorialSteps.LearnHowToZoomOut:
            {
                rect = this.GetRectangleForBlink(this.tutorialImage[4]);
                UnityEngine.GUI.DrawTexture(rect, this.tutorialImage[4]);
                // The altar is looked up on every call, and its texture is set to the third helper
                // image only when it differs.
                Altar obj = ((Altar)(UnityEngine.Object.FindObjectOfType(typeof(Altar))));
                if (obj.renderer.material.mainTexture != this.deviceHelp[2])
                {
                    obj.renderer.material.mainTexture = this.deviceHelp[2];
                }
                if (this.zoomOutCamera)
                {
                    this.MarkPhaseAsCompleted(this.tutorialPhase);
                    this.SetTutorialPhase(TutorialSteps.DeliverRuneToTheAltar);
                }
                break;
            }
            case TutorialSteps.DeliverRuneToTheAltar:
            {
                rect = this.GetRectangleForBlink(this.tutorialImage[5]);
                UnityEngine.GUI.DrawTexture(rect, this.tutorialImage[5]);
                // The final part 2 step; Pause(false) is called on every GUI call while it shows.
                this.levelState.Pause(false);
                break;
            }
        }
    }

    /// <summary>
    /// Adding only when the key is absent keeps Hashtable.Add from throwing on a duplicate key.
    /// </summary>
    public virtual void MarkPhaseAsCompleted(TutorialSteps phase)
    {
        if (!completedParts.ContainsKey(phase))
        {
            completedParts.Add(phase, true);
        }
    }

    /// <summary>
    /// Fills arrays parallel to the name lists: panels are resolved by language and device, helper
    /// icons by device only. The phases index these arrays directly (panels up to 5, helpers 0 and
    /// 2), so the lists must be long enough.
    /// </summary>
    private void GetTexturesPathForTutorial()
    {
        tutorialImage = new Texture2D[tutorialImagesNames.Length];
        int i = 0;
        for (; i < tutorialImagesNames.Length; i++)
        {
            tutorialImage[i] = Localization.GetTextureByLanguageAndDevice(tutorialImagesNames[i]);
        }
        deviceHelp = new Texture2D[deviceHelpNames.Length];
        i = 0;
        for (; i < deviceHelpNames.Length; i++)
        {
            deviceHelp[i] = Localization.GetTextureByDevice(deviceHelpNames[i]);
        }
    }
}
