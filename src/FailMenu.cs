/*
 * Fail screen that starts hidden. Each later activation reports a failed level, picks a fail image
 * from the level's first basic golem type, and restarts the timer behind the state machine in
 * OnGUI. The state moves 0→1→2→3: fade the image in over fadeInTime, hold it for scoringTime, fade
 * it out over fadeOutTime when the MessageSystem has summary messages, then show the summary. It
 * also draws one cubo image per failure this level.
 */
using System;
using UnityEngine;

[Serializable]
public class FailMenu : MonoBehaviour
{
    public Texture2D bkg;
    public Texture2D failImage;
    public GUIStyle buttonRetry;
    public GUIStyle buttonMap;
    public WhiteFade whiteFade;
    private MainStateMachine main;
    public LevelStateMachine levelStateMachine;
    private string failTextureSufixString = "_fail";
    private readonly float fadeInTime = 0.5f;
    private readonly float fadeOutTime = 1;
    private readonly float scoringTime = 5f;
    /// <summary>
    /// Set to 1.5 (fadeInTime + 1) in the constructor.
    /// </summary>
    private readonly float initialTime;
    private int state = 0;
    private float startTime;
    private MessageSystem messageSystem;
    private bool started;

    public FailMenu()
    {
        initialTime = fadeInTime + 1;
    }

    public virtual void Start()
    {
        started = true;
        // Hidden right after load; showing the menu again reruns OnEnable with started set.
        gameObject.active = false;
    }

    public virtual void Awake()
    {
        // At load, pending messages and the summary are cleared, messages shown and the summary
        // hidden.
        messageSystem = (MessageSystem) FindObjectOfType(typeof(MessageSystem));
        if ((bool) messageSystem)
        {
            messageSystem.ClearPendingMessages();
            messageSystem.ClearSummary();

            messageSystem.ShowMessages(true);
            messageSystem.ShowSummary(false, true);
        }
    }

    public virtual void OnEnable()
    {
        // The enable at scene load, before Start hides the menu, is no fail.
        if (started)
            FlurryPlugin.playerFailsLevel();
        main = (MainStateMachine) FindObjectOfType(typeof(MainStateMachine));
        levelStateMachine = (LevelStateMachine) FindObjectOfType(typeof(LevelStateMachine));

        string golemTypeString = null;
        if (main)
        {
            GolemType[] basicTypes = StaticFunctions.GetBasicGolemTypes(main.currentLevelType);

            // The lowercased type names the image set, with Planet using "racuna". Without main
            // the prefix is null, which string concatenation treats as empty, so the name is just
            // "_fail".
            golemTypeString = basicTypes[0].ToString().ToLower();
            if (basicTypes[0] == GolemType.Planet)
                golemTypeString = "racuna";
        }

        startTime = Time.time;

        failImage = Localization.GetTextureByLanguageAndDevice(golemTypeString + failTextureSufixString, true);
		
		Localize();
    }

    public virtual void OnGUI()
    {
        float time = Time.time;
        // Depth 200 puts this behind GUI drawn with lower depth values.
        GUI.depth = 200;

        // draw white or black fade
        PYXGUI.DrawFade();


        // calculate fade out
        float fadeOutProgress = 1f;
        // Alpha rises from 0 to 1 over fadeInTime; at 0.25 s it is 0.5.
        if (state == 0)
        {
            if ((bool) messageSystem)
                messageSystem.ShowMessages(false);

            if (time - startTime < fadeInTime)
            {
                fadeOutProgress = (time - startTime) / fadeInTime;
            }
            else
            {
                state = 1;
            }
        }
        else if (state == 1)
        {
            if (time - startTime >= fadeInTime + scoringTime)
            {
                state = 2;
            }
        }
        else if (state == 2)
        {
            // From 5.5 s to 6.5 s, alpha falls from 1 to 0 if summary messages exist, reaching 0.5
            // at 6.0 s; otherwise the image stays opaque.
            if (time - startTime < fadeInTime + fadeOutTime + scoringTime)
            {
                if ((bool) messageSystem && messageSystem.GetSummaryMessages() > 0)
                    fadeOutProgress = (1.0f - (time - (startTime + fadeInTime + scoringTime))) / fadeOutTime;
            }
            else
            {
                // Entered once, so the summary is shown a single time.
                state = 3;
                if ((bool) messageSystem)
                    messageSystem.ShowSummary(true, true);
            }
        }
        else
        {
            if ((bool) messageSystem && messageSystem.GetSummaryMessages() > 0)
                fadeOutProgress = 0f;
        }

        // draw background
        Color oldColor = GUI.color;
        GUI.color = new Color (oldColor.r, oldColor.g, oldColor.b, fadeOutProgress);
        int screenWidth = Screen.width;
        int screenHeight = Screen.height;
        int width = bkg.width;
        int height = bkg.height;

		// A centered square 60% of the screen height: on 1024×768 it is 460 px at (282, 154).
		height = (int) ((float)screenHeight*0.6f);
        width  = (int) ((float)screenHeight*0.6f);
		
        GUI.DrawTexture(new Rect(screenWidth / 2 - width / 2, screenHeight*0.5f - height / 2, (float)width, (float)height), failImage);

        // As in OnEnable, with no main no golem type prefixes the images.
        GolemType[] basicTypes = main ? StaticFunctions.GetBasicGolemTypes(main.currentLevelType) : null;

        // Unlike OnEnable, Planet is not mapped to "racuna" here.
        string golemTypeString = main ? basicTypes[0].ToString().ToLower() : null;

        // draw cubo images
        for(int i = 0; i < CuboManager.timesPlayerHasFailedThisLevel; ++i) {
            Texture2D cubo;

            if(i == 4) {
                cubo = Localization.GetTextureByLanguageAndDevice(golemTypeString + "enemycubo_5");
            } else {
                cubo = Localization.GetTextureByLanguageAndDevice(golemTypeString + "enemycubo_" + (i+1));
            }

            // Failure i (zero-based) uses image i+1, each drawn at the top-left corner at native
            // size, so later images cover earlier ones.
            GUI.DrawTexture(new Rect(0,0, cubo.width,cubo.height), cubo);
        }
    }
	
	private void Localize() {
		LocalizeTextures();
		LocalizeGUIStyles();
	}
	
	private void LocalizeTextures() {
		bkg = Localization.LocalizeImage(bkg);
		failImage = Localization.LocalizeImage(failImage);
	}
	
	private void LocalizeGUIStyles() {
		Localization.LocalizeGUIStyle(buttonRetry, false);
		Localization.LocalizeGUIStyle(buttonMap,   false);
	}
}
