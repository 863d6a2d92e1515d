/*
 * Runs the second tutorial as phases 0 to 9, ticked every half second by SlowUpdate and advanced
 * by NextPhase when a dialog closes. Phases teach camera turning, tilting, zooming in and out,
 * then movement and rune collection. Phase goals compare live camera values against values
 * captured at earlier phases: rotY at Start, cameraPhi when the turn is detected, zoom0 in
 * NextPhase. Each phase's markers are hidden as it ends. The tutorial finishes by scheduling a
 * faded load of the map screen, with goingToMap guarding the NextPhase paths from scheduling it
 * twice.
 */
using UnityEngine;


[System.Serializable]
public class Tutorial2 : MonoBehaviour {
    public Billboard[] markers;
    public Billboard[] markers2;
    public InputHandler inputHandler;

    public GolemController golemController;

    public Dialog[] tutorialDialogs;

    public LevelStateMachine levelState;

    public OrbitCamera orbitCam;

    public Transform cam;

    public WhiteFade whiteFade;

    public int tutorialPhase;

    private float startTime;

    /// <summary>
    /// Camera yaw at Start, the baseline for the turn check in phase 1.
    /// </summary>
    private float rotY;
    /// <summary>
    /// Camera phi captured when the turn is done; phase 2 waits for it to change.
    /// </summary>
    private float cameraPhi;
    /// <summary>
    /// Camera distance baseline for the zoom checks.
    /// </summary>
    private float zoom0;

    private bool sentSignal;
    private bool goingToMap;

    // Use this for initialization
    public void Start()
    {
        InvokeRepeating("SlowUpdate", 0.5f, 0.5f);

        startTime = Time.time;

        // Taken once at Start, so a turn made during phase 0 already counts in phase 1.
        rotY = orbitCam.transform.rotation.eulerAngles.y;

        MiniBar miniBar = (MiniBar)FindObjectOfType(typeof(MiniBar));
        if (miniBar) Destroy (miniBar.gameObject);

        inputHandler.pauseButton.enabled = false;
    }

    public void SlowUpdate()
    {
        // The 0.5 s offset matches the delay before the first timer tick; startTime restarts in
        // NextPhase.
        float timeSince = Time.time-startTime-0.5f;

        if (tutorialPhase == 0)
        {
            if (timeSince > 1f && timeSince < 6f)
            {
                tutorialDialogs[0].gameObject.SetActiveRecursively(true);
            }
            else if (timeSince > 6f)
            {
                tutorialDialogs[0].gameObject.SetActiveRecursively(false);
                tutorialDialogs[0].Hide();
            }
        }
        else if (tutorialPhase == 1)
        {
            if (timeSince > 0.5f)
            {
                tutorialDialogs[1].gameObject.SetActiveRecursively(true);

                // A yaw change above 5 degrees moves on to phase 2 directly, without NextPhase, so
                // the clock is not restarted and no markers are hidden here.
                if (Mathf.Abs(rotY - orbitCam.transform.rotation.eulerAngles.y) > 5){
                    cameraPhi = orbitCam.phi;
                    tutorialPhase ++;	
                }

                // Set on every tick of the phase.
                orbitCam.rotationScale = 1f;

                if (timeSince > 1) markers[0].gameObject.SetActiveRecursively(true);
            }
        }
        else if (tutorialPhase == 2)
        {
            if (timeSince > 0.5f)
            {
                // A phi change above 5 degrees from the value captured in phase 1 ends the tilt
                // lesson.
                if (Mathf.Abs(cameraPhi - orbitCam.phi) > 5)
                {
                    tutorialDialogs[1].gameObject.SetActiveRecursively(false);
                    tutorialDialogs[1].Hide();
                }

                orbitCam.rotationScale = 1f;

                if(timeSince > 1)
                {
                    markers[0].gameObject.SetActiveRecursively(false);
                    markers[1].gameObject.SetActiveRecursively(true);
                }
            }
        }
        else if (tutorialPhase == 3)
        {
            if (timeSince > 0.5f && timeSince < 2f)
            {
                tutorialDialogs[2].gameObject.SetActiveRecursively(true);
            }
            else if (timeSince > 2f)
            {
                tutorialDialogs[2].gameObject.SetActiveRecursively(false);
                tutorialDialogs[2].Hide();
            }
        }
        else if (tutorialPhase == 4)
        {
            if (timeSince > 0.5f && timeSince < 1)
            {
                tutorialDialogs[3].gameObject.SetActiveRecursively(true);
            }
            else if (timeSince > 1)
            {
                markers[2].gameObject.SetActiveRecursively(true);

                orbitCam.zoomScale = 1f;

                // Zooming in counts once the camera is closer than 90% of zoom0. Example: zoom0 10
                // needs a distance under 9. The new distance becomes the baseline.
                if (cam.localPosition.magnitude < zoom0 * 0.9f)
                {
                    zoom0 = cam.localPosition.magnitude;
                    tutorialDialogs[3].gameObject.SetActiveRecursively(false);
                    tutorialDialogs[3].Hide();
                }
            }
        }
        else if (tutorialPhase == 5)
        {
            if (timeSince > 0.5f && timeSince < 1)
            {
                tutorialDialogs[4].gameObject.SetActiveRecursively(true);
            }
            else if (timeSince > 1)
            {
                markers[3].gameObject.SetActiveRecursively(true);

                // Zooming out counts past 110% of the baseline set when phase 4 ended. Example: a
                // baseline of 8.8 needs more than 9.68.
                if (cam.localPosition.magnitude > zoom0 * 1.1f)
                {
                    tutorialDialogs[4].gameObject.SetActiveRecursively(false);
                    tutorialDialogs[4].Hide();
                }
            }
        }
        else if (tutorialPhase == 6)
        {
            if (timeSince > 0.5f)
            {
                // sentSignal makes the golem get its start signal only once.
                if(!sentSignal)
                {
                    golemController.transform.SendMessage("OnSwitch", new Vector3(1, 0, 0));
                    sentSignal = true;
                }

                // Player controls are enabled from here; the dialog stays up until the level
                // reports no runes left.
                inputHandler.controlsActive = true;
                this.tutorialDialogs[5].gameObject.SetActiveRecursively(true);

                if (levelState.nRunes == 0)
                {
                    tutorialDialogs[5].gameObject.SetActiveRecursively(false);
                    tutorialDialogs[5].Hide();
                }

                // Markers 4 to 6 appear in 0.75-second steps and are hidden later in overlapping
                // windows.
                if(timeSince > 1 && timeSince < 1.75f) markers[4].gameObject.SetActiveRecursively(true);
                if(timeSince > 1.75 && timeSince < 2.5) markers[5].gameObject.SetActiveRecursively(true);
                if(timeSince > 2.5 && timeSince < 3.25) markers[6].gameObject.SetActiveRecursively(true);

                if(timeSince > 4.25f && timeSince < 5) markers[4].Hide();
                if(timeSince > 5 && timeSince < 6) markers[5].Hide();
                if(timeSince > 5.5f && timeSince < 7.25) markers[6].Hide();
            }
        }
        else if (tutorialPhase == 7)
        {
            if (timeSince > 0.5f && timeSince < 2f)
            {
                Debug.Log("Show case 7");
                tutorialDialogs[6].gameObject.SetActiveRecursively(true);
            }
            else if (timeSince > 6f)
            {
                Debug.Log("Hide case 7");
                tutorialDialogs[6].gameObject.SetActiveRecursively(false);
                tutorialDialogs[6].Hide();
            }
        }
        else if (tutorialPhase == 8)
        {
            if (timeSince > 0.5f && timeSince < 2f)
            {
                tutorialDialogs[7].gameObject.SetActiveRecursively(true);
            }
            else if (timeSince > 6f)
            {
                tutorialDialogs[7].gameObject.SetActiveRecursively(false);
                tutorialDialogs[7].Hide();
            }
        }
        else if (tutorialPhase == 9)
        {
            if (timeSince > 0.5f && timeSince < 2f)
            {
                tutorialDialogs[8].gameObject.SetActiveRecursively(true);
            }
            else if (timeSince > 6f)
            {
                tutorialDialogs[8].gameObject.SetActiveRecursively(false);
                tutorialDialogs[8].Hide();
                // Marks the map load as scheduled so NextPhase does not schedule it again.
                goingToMap = true;
                Invoke("GoToMap", 3.0f);
            }
        }
    }

    public void GoToMap()
    {
        this.whiteFade.LoadLevel("NewMapScreen");
    }

    public void NextPhase()
    {
        if (tutorialPhase == 0)
        {
            MessageSystem msgSys = (MessageSystem)FindObjectOfType(typeof(MessageSystem));
            if (msgSys) msgSys.ShowMessages(false);
        }
        else if (tutorialPhase == 2)
        {
            markers[0].Hide();
            markers[1].Hide();
        }
        else if (tutorialPhase == 3)
        {
            // Captures the camera distance before the zoom-in phase starts.
            this.zoom0 = cam.localPosition.magnitude;
        }
        else if (tutorialPhase == 4)
        {
            markers[2].Hide();
            // Resets the baseline to the zoomed-in distance, so phase 5 measures zooming out from
            // there.
            this.zoom0 = cam.localPosition.magnitude;
        }
        else if (tutorialPhase == 5)
        {
            markers[3].Hide();
        }
        else if (tutorialPhase == 6)
        {
            markers[4].Hide();
            markers[5].Hide();
            markers[6].Hide();
        }

        this.startTime = Time.time;
        this.tutorialPhase++;

        // The last dialog closed by a tap leads to the map too, as when it closes on its time.
        if (tutorialPhase == 10 && !goingToMap)
        {
            goingToMap = true;
            Invoke("GoToMap", 3.0f);
        }

        // On entry to phase 7, a player who has not yet had the second bonus gets an ExtraTime
        // item once, saved. Otherwise, if no runes remain, the remaining dialogs are skipped and
        // the map is loaded.
        if(tutorialPhase == 7)
        {
            PlayerData player = ProfileManager.GetActivePlayerData();

            MessageSystem msgSys = (MessageSystem)FindObjectOfType(typeof(MessageSystem));
            MainStateMachine main = MainStateMachine.GetMainStateMachine();
            if (msgSys && main && player != null && !player.PlayerGetTutorialExtraItem2())
            {
                player.PlayerSetTutorialExtraItem2(true);
                msgSys.ClearPendingMessages();
                msgSys.ShowMessages(true);
                msgSys.AddItem(ShopItem.ExtraTime);
                main.itemExtraTime++;
                main.Save();
            }
            else if(this.levelState.nRunes < 1 && !this.goingToMap)
            {
                this.tutorialPhase = 10;
                this.goingToMap = true;
                Invoke("GoToMap", 3.0f);
            }
        }
    }

    public void DialogCloseCallback()
    {
        NextPhase();
    }
}
