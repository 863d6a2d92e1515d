/*
 * Runs the first tutorial as numbered phases. Every half second, SlowUpdate shows phase dialogs
 * and markers inside time windows measured from the phase start. It also hides a dialog once its
 * goal or timeout is met. A closing dialog calls DialogCloseCallback, which goes to NextPhase;
 * that hides the phase's markers, restarts the clock and increments tutorialPhase. Entering phase
 * 3 either loads the second tutorial scene straight away, or grants a one-time SkipLevel item and
 * runs phases 4 to 6 before loading it.
 */
using UnityEngine;

[System.Serializable]
public class Tutorial1 : MonoBehaviour {
    public string startingEventName;

    public Billboard[] markers;
    public Billboard[] markers2;
    public InputHandler inputHandler;
    public OrbitCamera cam;

    public GolemController golemController;

    public Dialog[] tutorialDialogs;

    public LevelStateMachine levelState;
    public WhiteFade whiteFade;

    /// <summary>
    /// Index into the SlowUpdate branches and the dialog arrays; phases 0 to 6 are handled.
    /// </summary>
    public int tutorialPhase;
    private float startTime;

    private bool sentSignal;

    // Use this for initialization
    public void Start()
    {
        // SlowUpdate runs on a half-second timer rather than every frame, so time windows are only
        // sampled twice a second.
        InvokeRepeating("SlowUpdate", 0.5f, 0.5f);

        startTime = Time.time;
        MiniBar miniBar = (MiniBar)FindObjectOfType(typeof(MiniBar));
        if (miniBar) Destroy(miniBar.gameObject);

        // The tutorial hides the mini bar, disables pausing and locks the orbit camera until phase
        // 2 completes.
        inputHandler.pauseButton.enabled = false;

        cam = (OrbitCamera)FindObjectOfType(typeof(OrbitCamera));
        if (cam) cam.cameraLock = true;
    }
	
	public void SlowUpdate () {
        // Subtracting 0.5 offsets the half-second before the first timer tick; startTime is reset
        // by NextPhase, so every phase is timed from its own start.
        float timeSince = Time.time - startTime - 0.5f;

        if (tutorialPhase == 0)
        {
            // Windows have strict bounds and are sampled every half second, so each show call
            // lands on only a tick or two.
            if (timeSince > 1f && timeSince < 3f)
            {
                tutorialDialogs[0].gameObject.SetActiveRecursively(true);
            }
            else if (timeSince > 3f && timeSince < 4f)
            {
                markers[0].gameObject.SetActiveRecursively(true);
            }
            else if (timeSince > 4f && timeSince < 5f)
            {
                markers[1].gameObject.SetActiveRecursively(true);
            }
            else if (timeSince > 5f && timeSince < 6f)
            {
                markers[2].gameObject.SetActiveRecursively(true);
            }
            else if (timeSince > 12f)
            {
                Debug.Log("Pasando página: 0->1");
                tutorialDialogs[0].gameObject.SetActiveRecursively(false);
                tutorialDialogs[0].Hide();
            }
        }
        else if (tutorialPhase == 1)
        {
            if (timeSince > 1.5f && timeSince < 3f)
            {
                tutorialDialogs[1].gameObject.SetActiveRecursively(true);
            }
            else if (timeSince > 3f && timeSince < 4f)
            {
                markers2[0].gameObject.SetActiveRecursively(true);
            }
            else if (timeSince > 4f && timeSince < 5f)
            {
                markers2[1].gameObject.SetActiveRecursively(true);
            }
            else if (timeSince > 5f)
            {
                // sentSignal keeps the golem from receiving the start signal on every tick.
                if (!sentSignal)
                {
                    golemController.transform.SendMessage("OnSwitch", new Vector3(1, 0, 0));
                    sentSignal = true;
                }

                // The phase goal is met when the golem's yaw sits within 1 degree of 90 or 270.
                if (Mathf.Abs(golemController.transform.eulerAngles.y - 90) < 1 || Mathf.Abs(golemController.transform.eulerAngles.y - 270) < 1)
                {
                    tutorialDialogs[1].gameObject.SetActiveRecursively(false);
                    tutorialDialogs[1].Hide();
                }
            }
        }
        else if (tutorialPhase == 2)
        {
            if (timeSince > 1.5f)
            {
                this.tutorialDialogs[2].gameObject.SetActiveRecursively(true);

                // Once the level reports no runes left, the dialog closes and the camera is
                // unlocked.
                if (levelState.nRunes == 0)
                {
                    tutorialDialogs[2].gameObject.SetActiveRecursively(false);
                    tutorialDialogs[2].Hide();

                    if (this.cam)
                        this.cam.cameraLock = false;
                }
            }
        }
        else if (tutorialPhase == 3)
        {
            if (timeSince > 1f && timeSince < 6f)
            {
                tutorialDialogs[3].gameObject.SetActiveRecursively(true);
            }
            else if (timeSince > 6f)
            {
                this.tutorialDialogs[3].gameObject.SetActiveRecursively(false);
                this.tutorialDialogs[3].Hide();
                // Phases 3 and 6 both end the scene after their dialog has shown for 6 seconds.
                whiteFade.LoadLevel("Crystal02_Tutorial2");
            }
        }
        else if (tutorialPhase == 4)
        {
            if (timeSince > 0.5f && timeSince < 2f)
            {
                tutorialDialogs[4].gameObject.SetActiveRecursively(true);
            }
            else if (timeSince > 6f)
            {
                this.tutorialDialogs[4].gameObject.SetActiveRecursively(false);
                this.tutorialDialogs[4].Hide();
            }
        }
        else if (tutorialPhase == 5)
        {
            if (timeSince > 0f && timeSince < 2f)
            {
                tutorialDialogs[5].gameObject.SetActiveRecursively(true);
            }
            else if (timeSince > 6f)
            {
                this.tutorialDialogs[5].gameObject.SetActiveRecursively(false);
                this.tutorialDialogs[5].Hide();
            }
        }
        else if (tutorialPhase == 6)
        {
            if (timeSince > 0f && timeSince < 2f)
            {
                tutorialDialogs[6].gameObject.SetActiveRecursively(true);
            }
            else if (timeSince > 6f)
            {
                this.tutorialDialogs[6].gameObject.SetActiveRecursively(false);
                this.tutorialDialogs[6].Hide();
                whiteFade.LoadLevel("Crystal02_Tutorial2");
            }
        }
    }

    public void NextPhase()
    {
        if (tutorialPhase == 0)
        {
            // Invoke with rising delays hides the three markers one after another, 0.1 s apart.
            markers[0].Invoke("Hide", 0);
            markers[1].Invoke("Hide", 0.1f);
            markers[2].Invoke("Hide", 0.2f);

            MessageSystem msgSys = (MessageSystem)FindObjectOfType(typeof(MessageSystem));
            if (msgSys) msgSys.ShowMessages(false);
        }
        else if (tutorialPhase == 1)
        {
            markers2[0].Invoke("Hide", 0.25f);
            markers2[1].Invoke("Hide", 0.25f);
        }

        this.startTime = Time.time;
        this.tutorialPhase++;

        // On first entry to phase 3, the player who has not yet had the bonus is moved to phase 4.
        // That player gets a SkipLevel item, the flag is set so it is only granted once, and the
        // count is saved. Without a message system, main state machine or active player, phase 3
        // runs and loads the next scene.
        if (tutorialPhase == 3)
        {
            PlayerData player = ProfileManager.GetActivePlayerData();

            MessageSystem msgSys = (MessageSystem)FindObjectOfType(typeof(MessageSystem));
            MainStateMachine main = MainStateMachine.GetMainStateMachine();

            if (msgSys && main && (player != null) && (!player.PlayerGetTutorialExtraItem()))
            {
                tutorialPhase = 4;
                player.PlayerSetTutorialExtraItem(true);
                msgSys.ClearPendingMessages();
                msgSys.ShowMessages(true);
                msgSys.AddItem(ShopItem.SkipLevel);
                main.itemSkipLevel++;
                main.Save();
            }
        }
    }

    public void DialogCloseCallback()
    {
        NextPhase();
    }
}
