/*
 * Runs one level: it counts down the time limit, counts delivered runes, grades a gold, silver or
 * bronze trophy and plays the win or fail ending. Start links to the valid MainStateMachine and
 * the scene's UI, then starts SlowUpdate once a second. Unless a DialogCloseButton exists, it also
 * schedules StartLevel four seconds later, which enables input and unpauses the golems. SlowUpdate
 * runs the hourglass countdown, and RuneDelivered and an expired timer both call
 * CheckVictoryConditions, which ends the level once runes or time run out and reports to main
 * through LevelEnd. All RegisterRune calls must come before deliveries so that maxRunes holds the
 * rune total.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Enumerable = System.Linq.Enumerable;

[System.Serializable]
public class LevelStateMachine : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Seconds for the level; Start copies it into timeRemaining and into the hourglass maximum.
    /// </summary>
    public float timeLimit = 120f;
    /// <summary>
    /// Gold needs at least this many seconds left with at most goldTrophyRunes runes undelivered;
    /// goldTrophyRunes starts at 0, which means every registered rune is delivered.
    /// </summary>
    public float goldTrophyTime = 60f;
    public int goldTrophyRunes;
    /// <summary>
    /// Silver and bronze thresholds work the same way; with these values silver allows one
    /// undelivered rune with 30 s left, and bronze allows two runes with any time not below zero.
    /// </summary>
    public float silverTrophyTime = 30f;
    public int silverTrophyRunes = 1;
    public float bronzeTrophyTime = 0.0f;
    public int bronzeTrophyRunes = 2;
    /// <summary>
    /// Drops by one per SlowUpdate tick while the level runs, and is clamped to 0 once it goes
    /// below zero.
    /// </summary>
    public float timeRemaining;
    /// <summary>
    /// Starts true so the countdown does not run before StartLevel calls Pause(false).
    /// </summary>
    public bool paused = true;
    /// <summary>
    /// When this is non-empty and a trophy was won, SlowUpdate advances main.currentLevelIndex once
    /// levelEndTime passes.
    /// </summary>
    public string onWinTravelTo;
    /// <summary>
    /// Compared with &gt; so the enum order ranks trophies; silver and bronze only replace a lower
    /// value, while gold replaces anything.
    /// </summary>
    public TrophyType trophiesWonSoFar = TrophyType.None;
    public TrophyType lastTrophy = TrophyType.None;
    /// <summary>
    /// main.playerScore as it was at Start, before LevelEnd adds this level's score.
    /// </summary>
    public float lastScore;
    public string nextLevelName;
    public int nGolems;
    /// <summary>
    /// One prefab per GolemType, picked by GetPrefabForType; an unassigned field makes SpawnGolemAt
    /// log an error and spawn nothing.
    /// </summary>
    public UnityEngine.GameObject crystalGolem;
    public UnityEngine.GameObject airGolem;
    public UnityEngine.GameObject darknessGolem;
    public UnityEngine.GameObject earthGolem;
    public UnityEngine.GameObject fireGolem;
    public UnityEngine.GameObject waterGolem;
    public UnityEngine.GameObject natureGolem;
    public UnityEngine.GameObject plasmaGolem;
    public UnityEngine.GameObject steamGolem;
    public UnityEngine.GameObject mistGolem;
    public UnityEngine.GameObject obsidianGolem;
    public UnityEngine.GameObject smokeGolem;
    public UnityEngine.GameObject iceGolem;
    public UnityEngine.GameObject lavaGolem;
    public UnityEngine.GameObject sandGolem;
    public UnityEngine.GameObject mudGolem;
    public UnityEngine.GameObject planetGolem;
    /// <summary>
    /// Particle prefabs exist only for the ten combined types; FusionFX spawns nothing for the
    /// others.
    /// </summary>
    public UnityEngine.GameObject natureFusion;
    public UnityEngine.GameObject plasmaFusion;
    public UnityEngine.GameObject steamFusion;
    public UnityEngine.GameObject mistFusion;
    public UnityEngine.GameObject obsidianFusion;
    public UnityEngine.GameObject smokeFusion;
    public UnityEngine.GameObject iceFusion;
    public UnityEngine.GameObject lavaFusion;
    public UnityEngine.GameObject sandFusion;
    public UnityEngine.GameObject mudFusion;
    public UnityEngine.AudioClip audioWin;
    public UnityEngine.AudioClip audioFusion;
    public UnityEngine.AudioClip notificationFX;
    /// <summary>
    /// Rebuilt by UpdateGolemCount from every Golem in the scene; Pause and both endings act only
    /// on golems present at the last rebuild.
    /// </summary>
    public UnityScript.Lang.Array golems = new UnityScript.Lang.Array();
    /// <summary>
    /// Runes still undelivered: RegisterRune adds one and RuneDelivered removes one.
    /// </summary>
    public int nRunes;
    public MainStateMachine main;
    private InputHandler inputHandler;
    /// <summary>
    /// 0 while the level runs; set 1000 seconds ahead when it ends, which stops the countdown and
    /// keeps SlowUpdate from grading again until that time passes.
    /// </summary>
    private float levelEndTime;
    /// <summary>
    /// Rune total at the last RegisterRune; grading starts only once nRunes drops below it, that
    /// is, after the first delivery.
    /// </summary>
    private int maxRunes;
    public InGameHourGlass hourGlass;
    public ScoreMenu scoreMenu;
    public FailMenu failMenu;
    public UnityEngine.Transform menuIcon;
    public WhiteFade whiteFade;
    /// <summary>
    /// Summed by IncrementDeathCount and passed to main.Win.
    /// </summary>
    public int golemDeathCount;
    /// <summary>
    /// The camera turns to this altar on a win; if it is missing, only a message is logged.
    /// </summary>
    public Altar lastAltar;
    public OrbitCamera orbitCam;

    /// <summary>
    /// Requests a featured app except in the two named scenes, which also skip the ad request in
    /// StartLevel.
    /// </summary>
    public virtual void Awake()
    {
        string loadedLevel = UnityEngine.Application.loadedLevelName;

        if (loadedLevel!="Crystal02_Tutorial2" && loadedLevel!="Crystal01_Tutorial1")
        {
            TapjoyPlugin.requestFeaturedApp();
        }
    }

    public virtual void Start()
    {
        int i = 0;
        // If several MainStateMachine objects are valid, the last one found wins; if none is, main
        // keeps whatever it already held.
        MainStateMachine[] mainStateMachines = (MainStateMachine[])UnityEngine.Object.FindObjectsOfType(typeof(MainStateMachine));
        int count = mainStateMachines.Length;
        while (i < count)
        {
            if (mainStateMachines[i].valid)
            {
                main = mainStateMachines[i];
            }
            i++;
        }

        // Without main there is no next level, so nextLevelName is empty.
        if (main != null)
        {
            lastScore = main.playerScore;
            nextLevelName = StaticFunctions.GetNextLevelName(main.currentLevelType, main.currentLevelIndex);
        }
        else
        {
            nextLevelName = string.Empty;
        }

        inputHandler = (InputHandler)UnityEngine.Object.FindObjectOfType(typeof(InputHandler));

        // References set in the inspector are kept; only missing ones are searched for.
        if (!hourGlass)
        {
            hourGlass = (InGameHourGlass)UnityEngine.Object.FindObjectOfType(typeof(InGameHourGlass));
        }

        // The hourglass runs from 0 to timeLimit, and UpdateHourGlass feeds it the elapsed
        // seconds.
        hourGlass.t_max = timeLimit;

        if (!scoreMenu)
        {
            scoreMenu = (ScoreMenu)UnityEngine.Object.FindObjectOfType(typeof(ScoreMenu));
        }

        if (!failMenu)
        {
            failMenu = (FailMenu)UnityEngine.Object.FindObjectOfType(typeof(FailMenu));
        }

        // The level opens paused with input off; SlowUpdate ticks from now on but only counts down
        // after StartLevel unpauses.
        timeRemaining = timeLimit;
        paused = true;
        InvokeRepeating("SlowUpdate", 0f, 1f);
        Invoke("UpdateGolemCount", 0.5f);
        inputHandler.controlsActive = false;

        if (menuIcon)
        {
            menuIcon.gameObject.SetActive(false);
        }

        DialogCloseButton dialogCloseButton = (DialogCloseButton)UnityEngine.Object.FindObjectOfType(typeof(DialogCloseButton));

        // With a DialogCloseButton present, StartLevel is not scheduled, so the level stays paused
        // with input off until StartLevel is called some other way.
        if (!dialogCloseButton)
        {
            Invoke("StartLevel", 4f);
        }


        // GetTrophies is indexed by the level index, so a negative index leaves lastTrophy at
        // None.
        if ((bool)main  && main.currentLevelIndex>= 0)
        {
            lastTrophy = StaticFunctions.GetTrophies(main.currentLevelType,main)[main.currentLevelIndex];
        }

        orbitCam = (OrbitCamera)UnityEngine.Object.FindObjectOfType(typeof(OrbitCamera));

        // miniBar may stay null; StartLevel, DisableMenu and DelayedFailScreen each check it
        // before use.
        miniBar = (MiniBar)UnityEngine.Object.FindObjectOfType(typeof(MiniBar));

        //flurryplugin call enter
        if ((bool)main)
        {
            FlurryPlugin.playerEntersInLevel(main.levelName);
        }

    }

    /// <summary>
    /// Turns the level on: input, the menu icon and the golems are enabled, and paused goes false,
    /// so SlowUpdate starts the countdown on its next tick.
    /// </summary>
    public virtual void StartLevel()
    {
        inputHandler.controlsActive = true;

        if (menuIcon)
        {
            menuIcon.gameObject.SetActive(true);
        }
        Pause(false);

        string loadedLevel = UnityEngine.Application.loadedLevelName;

        if(loadedLevel!="Crystal02_Tutorial2" && loadedLevel!="Crystal01_Tutorial1")
        {
            TapjoyPlugin.requestAd();
        }

        // Each help marker in the scene is logged and then shown.
        HelpStateReporter[] helpMarkers = (HelpStateReporter[])UnityEngine.Object.FindObjectsOfType(typeof(HelpStateReporter));
    
        int i=0;
        while(i < helpMarkers.Length)
        {
            UnityEngine.Debug.Log(RuntimeServices.op_Addition("ShowHelpMarker ", helpMarkers[i]));
            helpMarkers[i].ShowHelpMarker(true);
            i++;
        }
        
        if ((bool)miniBar)
        {
            miniBar.state = MiniBarState.Idle;
        }

    }

   public virtual void OnDestroy()
   {
      TapjoyPlugin.destroyAd();
   }
    /// <summary>
    /// Runs once a second. While the level is ending it only waits for levelEndTime; otherwise it
    /// counts down when unpaused and grades once time has gone below zero. Example: with timeLimit
    /// 120, the 120th tick after StartLevel leaves 0, and the 121st gives -1, which is clamped to 0
    /// before CheckVictoryConditions runs with no time left.
    /// </summary>
    public virtual void SlowUpdate()
    {
        if (levelEndTime > 0)
        {
            if (UnityEngine.Time.time > levelEndTime)
            {
                // Resetting to 0 lets the countdown branch run again on later ticks.
                levelEndTime = 0;

                if (!string.IsNullOrEmpty(onWinTravelTo) && trophiesWonSoFar > TrophyType.None  && (bool)main)
                {
                    main.currentLevelIndex = main.currentLevelIndex + 1;
                }
            }
        }
        else if (!paused && levelEndTime == 0)
        {
            UpdateHourGlass();
        }

        if (timeRemaining < 0)
        {
            timeRemaining = 0f;

            // Only a running level grades here, because an ending level has levelEndTime set.
            if (levelEndTime == 0)
            {
                CheckVictoryConditions();
            }
        }
    }

    /// <summary>
    /// Decrements before updating, so hourGlass.t holds the elapsed seconds: timeLimit 120 with 119
    /// left gives t = 1.
    /// </summary>
    public virtual void UpdateHourGlass()
    {
        timeRemaining--;

        hourGlass.t = timeLimit - timeRemaining;
        hourGlass.UpdateHourGlass();
    }

    /// <summary>
    /// Rebuilds the golem list and restarts each golem's brain tick with the fraction i/count as
    /// the first argument, spreading them over [0, 1): four golems get 0, 0.25, 0.5 and 0.75. The
    /// GolemController on the same object gets the same values.
    /// </summary>
    public virtual void UpdateGolemCount()
    {

        golems = (UnityScript.Lang.Array)(System.Array)(Golem[])UnityEngine.Object.FindObjectsOfType(typeof(Golem));

        int nGolems = golems.length;
        for (int i = 0; i < nGolems; i++)
        {
            float index = i;
            float count = nGolems;
            object item = golems[i];
            if (!(item is Golem))
            {
                item = RuntimeServices.Coerce(item, typeof(Golem));
            }
            Golem golem = (Golem)item;
            // Destroyed golems convert to false and are skipped.
            if ((bool)golem)
            {
                golem.StartBrainTick(index / count, 0.25f);
                ((GolemController)((UnityEngine.Component)golem).gameObject.GetComponent(typeof(GolemController))).StartBrainTick(index / count, 0.25f);
                ((Golem)((UnityEngine.Component)golem).gameObject.GetComponent(typeof(Golem))).StartBrainTick(index / count, 0.25f);
            }
        }
    }

    /// <summary>
    /// Removes a delivered rune and grades. runePoker turns on when a delivery follows the previous
    /// one within a second, and turns off on the next delivery: deliveries at 10.0, 10.6 and 11.0 s
    /// set it true at 10.6 and false again at 11.0.
    /// </summary>
    public virtual void RuneDelivered()
    {
        nRunes--;

        float t = UnityEngine.Time.time;

        // A zero stamp marks the first delivery, which only records its time.
        if (runeTimeStamp == 0)
        {
            runeTimeStamp = t;
        }

        else if (t - runeTimeStamp < 1 && !runePoker)
        {
            runePoker = true;
        }

        else
        {
            runePoker = false;
        }

        runeTimeStamp = t;
        UnityEngine.Debug.Log(RuntimeServices.op_Addition("runeTimeStamp ", runeTimeStamp));
        CheckVictoryConditions();
    }

    /// <summary>
    /// Grades after each delivery and at time-out, so a trophy can be set before the last rune.
    /// Example with these thresholds and three runes: after the first delivery with 100 s left, two
    /// runes remain, which only meets bronze. Delivering all three with 70 s left gives gold (0 ≤
    /// 0, 70 ≥ 60); with 40 s left it gives silver (40 ≥ 30).
    /// </summary>
    public virtual void CheckVictoryConditions()
    {
        if (nRunes < maxRunes)
        {
            if ((nRunes <= goldTrophyRunes && timeRemaining >= goldTrophyTime))
            {
                trophiesWonSoFar = TrophyType.Gold;
            }
            else if ((nRunes <= silverTrophyRunes && timeRemaining >= silverTrophyTime) && TrophyType.Silver > trophiesWonSoFar)
            {
                trophiesWonSoFar = TrophyType.Silver;
            }
            else if ((nRunes <= bronzeTrophyRunes && timeRemaining >= bronzeTrophyTime) && TrophyType.Bronze  > trophiesWonSoFar)
            {
                trophiesWonSoFar = TrophyType.Bronze;
            }
        }

        // The level ends when every rune is delivered or time has run out; any trophy means a win,
        // and no trophy means a fail.
        if (nRunes <= 0 || timeRemaining <= 0)
        {
            if (trophiesWonSoFar>TrophyType.None)
            {
                // On a win, every listed golem celebrates.
                Golem gol;
                IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(golems);
                while (enumerator.MoveNext())
                {
                    object item = enumerator.Current;
                    if (!(item is Golem))
                    {
                        item = RuntimeServices.Coerce(item, typeof(Golem));
                    }
                    gol = (Golem)item;
                    if ((bool)gol)
                    {
                        gol.Celebrate();
                        UnityScript.Lang.UnityRuntimeServices.Update(enumerator, gol);
                    }
                }

                // The Poker achievement needs gold, with runePoker still set from the final
                // delivery.
                if (runePoker && trophiesWonSoFar == TrophyType.Gold && (bool)main)
                {
                    UnityEngine.Debug.Log("Unlock Achievement POKER");
                    main.UnlockAchievement(Achievement.Poker);
                }

                // The win sound plays at full volume on this object's own AudioSource, not on the
                // level AudioSource that the pitch methods change.
                if ((bool)audio && (bool)audioWin)
                {
                    audio.volume = 1f;
                    audio.PlayOneShot(audioWin);
                }

                // Turns the camera to the last altar, using that altar's offsets for position and
                // look-at point.
                if ((bool)orbitCam && (bool)lastAltar)
                {
                    orbitCam.MoveToLookAt(lastAltar.transform.position + lastAltar.cameraOffset, lastAltar.transform.position + lastAltar.lookAtOffset);
                    orbitCam.target = lastAltar.transform;
                }
                else
                {
                    if(!orbitCam)
                        UnityEngine.Debug.Log("No camera found");
                    if(!lastAltar)
                        UnityEngine.Debug.Log("No altar found");
                }
                // Pitch rises 2% now and again after 10 s, and each rise halves the level volume.
                IncreasePitch();
                Invoke("DisableMenu", 0f);
                Invoke("IncreasePitch", 10f);

                // The score menu appears 4 s after the win.
                Invoke("DelayedVictoryScreen", 4f);
            }
            else
            {
                // On a fail, golems are paused instead of celebrating.
                Golem gol;
                IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(golems);
                while (enumerator.MoveNext())
                {
                    object item = enumerator.Current;
                    if (!(item is Golem))
                    {
                        item = RuntimeServices.Coerce(item, typeof(Golem));
                    }
                    gol = (Golem)item;
                    if ((bool)gol)
                    {
                        gol.Pause(true);
                        UnityScript.Lang.UnityRuntimeServices.Update(enumerator, gol);
                    }
                }

                Invoke("DisableMenu", 0f);
                // Every second, pitch and volume each drop 5%, so after 10 s both are about 60% of
                // their start. The source is muted at 20 s, and the fail menu shows at 2 s.
                InvokeRepeating("ReducePitch", 0, 1);
                Invoke("DisableSound", 20f);
                Invoke("DelayedFailScreen", 2f);
            }

            // LevelEnd writes to main, so it only runs when main exists.
            if (main)
            {
                LevelEnd();
            }

            // Both outcomes push levelEndTime 1000 s ahead, which holds SlowUpdate in its waiting
            // branch.
            if (!string.IsNullOrEmpty(onWinTravelTo))
            {
                levelEndTime = UnityEngine.Time.time + 1000;
            }
            else
            {
                levelEndTime = UnityEngine.Time.time + 1000;
            }
        }
    }

    public virtual void DisableMenu()
    {
        if ((bool)miniBar)
        {
            miniBar.gameObject.SetActiveRecursively(false);
        }

        #pragma warning disable
        menuIcon.gameObject.active = false;
        inputHandler.gameObject.active = false;
        
        InGameHourGlass inGameHourGlass = (InGameHourGlass)UnityEngine.Object.FindObjectOfType(typeof(InGameHourGlass));

        if ((bool)inGameHourGlass)
        {
            inGameHourGlass.gameObject.SetActiveRecursively(false);
        }
        #pragma warning restore
    }


    /// <summary>
    /// On first use, caches the AudioSource on the LevelTemplate object; the sound methods then use
    /// audioSource directly.
    /// </summary>
    public virtual void GetAudio()
    {
        if (!audioSource)
        {
            LevelTemplate levelTemplate = (LevelTemplate)UnityEngine.Object.FindObjectOfType(typeof(LevelTemplate));

            if ((bool)levelTemplate)
            {
                audioSource = (UnityEngine.AudioSource)levelTemplate.gameObject.GetComponent(typeof(UnityEngine.AudioSource));
            }
        }
    }

    public virtual void EnableSound()
    {
        GetAudio();
        audioSource.mute = false;
    }

    public virtual void DisableSound()
    {
        GetAudio();
        audioSource.mute = true;
    }
        
    /// <summary>
    /// Each call scales pitch and volume by 0.95, so two calls leave 0.9025 of each.
    /// </summary>
    public virtual void ReducePitch()
    {
        GetAudio();
        audioSource.pitch = 0.95f * audioSource.pitch;
        audioSource.volume = 0.95f * audioSource.volume;
    }

    /// <summary>
    /// Each call raises pitch 2% and halves volume, so two calls give pitch ×1.0404 and volume
    /// ×0.25.
    /// </summary>
    public virtual void IncreasePitch()
    {
        GetAudio();
        audioSource.pitch = 1.02f * audioSource.pitch;
        audioSource.volume = 0.5f * audioSource.volume;
    }

    /// <summary>
    /// Not shown in the two named scenes, which end without a score menu.
    /// </summary>
    public virtual void DelayedVictoryScreen()
    {
        if (scoreMenu && UnityEngine.Application.loadedLevelName != "Crystal01_Tutorial1" && UnityEngine.Application.loadedLevelName != "Crystal02_Tutorial2")
        {
            scoreMenu.gameObject.active = true;
        }
    }

    /// <summary>
    /// Hides the mini bar before showing the fail menu.
    /// </summary>
    public virtual void DelayedFailScreen()
    {
        if ((bool)failMenu)
        {
            if ((bool)miniBar)
            {
                miniBar.gameObject.SetActiveRecursively(false);
            }

            failMenu.gameObject.active = true;
        }
    }

    /// <summary>
    /// Applies the level result to main; when no trophy was won, Win is not called.
    /// </summary>
    public virtual void LevelEnd()
    {
        if (timeRemaining < 0)
        {
            timeRemaining = 0.0f;
        }

        // Score is added even when no trophy is won, before Win saves the profile. The trophy is
        // the one CheckVictoryConditions graded.
        main.playerScore = main.playerScore + StaticFunctions.CalculateScore(this);
        // The number passed to playerCompletesLevel is 3, 2 or 1 for gold, silver or bronze.
        if (trophiesWonSoFar == TrophyType.Gold)
        {
            FlurryPlugin.playerCompletesLevel(3 , timeRemaining);
            main.Win(TrophyType.Gold, golemDeathCount);
        }

        else if (trophiesWonSoFar == TrophyType.Silver)
        {
            FlurryPlugin.playerCompletesLevel(2 , timeRemaining);
            main.Win(TrophyType.Silver, golemDeathCount);
        }

        else if (trophiesWonSoFar == TrophyType.Bronze)
        {
            FlurryPlugin.playerCompletesLevel(1 , timeRemaining); 
            main.Win(TrophyType.Bronze, golemDeathCount);
        }
    }

    public virtual void TrophyCollected(TrophyType type)
    {
    }


    /// <summary>
    /// maxRunes follows nRunes, so after three registrations with no deliveries both are 3.
    /// </summary>
    public virtual void RegisterRune()
    {
        nRunes++;
        maxRunes = nRunes;
    }

    /// <summary>
    /// Maps the element pair to a golem type, instantiates its prefab, hands it the gestalt
    /// transforms and marks it spawned. UpdateGolemCount then adds it to golems and starts its
    /// brain tick. DelayedUnPause, 2 s later, reapplies the unpaused state if the level is running.
    /// </summary>
    public virtual void SpawnGolemAt(Element element, Element element2, UnityEngine.Vector3 position, UnityEngine.Quaternion rotation, UnityEngine.Transform gestalt1, UnityEngine.Transform gestalt2)
    {
        GolemType golemType = GolemTypeFromElements(element, element2);
        UnityEngine.GameObject golemObj = GetPrefabForType(golemType);

        if (golemObj)
        {
            UnityEngine.GameObject instantiatedGolem = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(golemObj, position, rotation);

            if ((bool)gestalt1)
            {
                ((Golem)instantiatedGolem.GetComponent(typeof(Golem))).gestalt1 = gestalt1;
            }

            if ((bool)gestalt2)
            {
                ((Golem)instantiatedGolem.GetComponent(typeof(Golem))).gestalt2 = gestalt2;
            }

            ((Golem)instantiatedGolem.GetComponent(typeof(Golem))).spawned = true;

            UpdateGolemCount();
            Invoke("DelayedUnPause", 2f);
        }
        else
        {
           UnityEngine.Debug.LogError(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Golem prefab: ", golemType), " not found!"));
        }
    }

    /// <summary>
    /// Spawns the fusion particles for the combined type, if any, and plays the fusion sound at
    /// 0.15 volume; that volume stays on the AudioSource until the win sets it to 1.
    /// </summary>
    public virtual void FusionFX(Element element, Element element2 ,UnityEngine.Vector3 position)
    {
        GolemType golemType = GolemTypeFromElements(element, element2);
        UnityEngine.GameObject particlesPrefab = GetParticlesForType(golemType);

        if (particlesPrefab)
        {
            UnityEngine.GameObject particles = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(particlesPrefab, position, UnityEngine.Quaternion.identity);
        }

        if ((bool)audio && (bool)audioFusion)
        {
            audio.volume = 0.15f;
            audio.PlayOneShot(audioFusion);
        }
    }

    public virtual void DestroyGolem()
    {
    }

    /// <summary>
    /// Reapplies Pause(false) to every listed golem only when the level is running, so a paused
    /// level stays paused.
    /// </summary>
    public virtual void DelayedUnPause()
    {
        if (!paused)
        {
            Pause(false);
        }
    }

    /// <summary>
    /// Sets paused and applies it to every listed golem, except that rock enemies are always
    /// unpaused.
    /// </summary>
    public virtual void Pause(bool pause)
    {
        paused = pause;
        Golem gol;
        IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(golems);
        while (enumerator.MoveNext())
        {
            object item = enumerator.Current;
            if (!(item is Golem))
            {
                item = RuntimeServices.Coerce(item, typeof(Golem));
            }
            gol = (Golem)item;
            if ((bool)gol)
            {
                if (gol.enemyType == EnemyType.SmallRock || gol.enemyType == EnemyType.BigRock)
                {
                    gol.Pause(false);
                    UnityScript.Lang.UnityRuntimeServices.Update(enumerator, gol);
                }
                else
                {
                    gol.Pause(pause);
                    UnityScript.Lang.UnityRuntimeServices.Update(enumerator, gol);
                }
            }
        }
    }

    public virtual void IncrementDeathCount(int i)
    {
        golemDeathCount += i;
    }

    /// <summary>
    /// Returns null for any type without a case or with an unassigned prefab.
    /// </summary>
    public virtual UnityEngine.GameObject GetPrefabForType(GolemType type)
    {
        UnityEngine.GameObject result = null;
        switch (type)
        {
            case GolemType.Crystal:
                result = crystalGolem;
                break;
            case GolemType.Air:
                result = airGolem;
                break;
            case GolemType.Darkness:
                result = darknessGolem;
                break;
            case GolemType.Earth:
                result = earthGolem;
                break;
            case GolemType.Fire:
                result = fireGolem;
                break;
            case GolemType.Water:
                result = waterGolem;
                break;
            case GolemType.Nature:
                result = natureGolem;
                break;
            case GolemType.Plasma:
                result = plasmaGolem;
                break;
            case GolemType.Steam:
                result = steamGolem;
                break;
            case GolemType.Mist:
                result = mistGolem;
                break;
            case GolemType.Obsidian:
                result = obsidianGolem;
                break;
            case GolemType.Smoke:
                result = smokeGolem;
                break;
            case GolemType.Ice:
                result = iceGolem;
                break;
            case GolemType.Lava:
                result = lavaGolem;
                break;
            case GolemType.Sand:
                result = sandGolem;
                break;
            case GolemType.Mud:
                result = mudGolem;
                break;
            case GolemType.Planet:
                result = planetGolem;
                break;
        }
        return result;
    }

    /// <summary>
    /// Only the ten combined types have particles; every other type returns null.
    /// </summary>
    public virtual UnityEngine.GameObject GetParticlesForType(GolemType type)
    {
        UnityEngine.GameObject result = null;
        switch (type)
        {
            case GolemType.Nature:
                result = natureFusion;
                break;
            case GolemType.Plasma:
                result = plasmaFusion;
                break;
            case GolemType.Steam:
                result = steamFusion;
                break;
            case GolemType.Mist:
                result = mistFusion;
                break;
            case GolemType.Obsidian:
                result = obsidianFusion;
                break;
            case GolemType.Smoke:
                result = smokeFusion;
                break;
            case GolemType.Ice:
                result = iceFusion;
                break;
            case GolemType.Lava:
                result = lavaFusion;
                break;
            case GolemType.Sand:
                result = sandFusion;
                break;
            case GolemType.Mud:
                result = mudFusion;
                break;
        }
        return result;
    }

    public virtual GolemType GolemTypeFromElements(Element element, Element element2)
    {
        return StaticFunctions.GetGolemType(element, element2);
    }

    public virtual void UpdateAudio()
    {

    }


    /// <summary>
    /// Requests the BugzerCombo achievement when an enemy dies within 1.5 s of the previous death:
    /// deaths at 5.0 and 6.2 s qualify, while 5.0 and 7.0 s do not. The first death only records
    /// its time.
    /// </summary>
    public virtual void OnEnemyDie()
    {
        UnityEngine.Debug.Log("OnEnemyDie");
        float t = UnityEngine.Time.time;

        if (enemyDieTimeStamp == 0)
            enemyDieTimeStamp = t;

        else if (t - enemyDieTimeStamp < 1.5f && !bugzerComboAchieve)
        {
            UnityEngine.Debug.Log("UnlockAchievement BugzerCombo");
            if ((bool)main)
                main.UnlockAchievement(Achievement.BugzerCombo);
        }

        else
        {
            bugzerComboAchieve = false;
        }

        enemyDieTimeStamp = t;
    }

    /// <summary>
    /// Timestamps and flags for the rune and enemy-death achievement checks.
    /// </summary>
    private float runeTimeStamp;
    private bool runePoker;
    private float enemyDieTimeStamp;
    private bool bugzerComboAchieve;


    public virtual void getDisplayAdResponseEvent()
    {
    }

    /// <summary>
    /// Logs the failure and reports it through FlurryPlugin.onError.
    /// </summary>
    public virtual void getDisplayAdResponseFailedEvent(string error)
    {
        UnityEngine.Debug.Log(RuntimeServices.op_Addition("getDisplayAdResponseFailedEvent: ", error));
        FlurryPlugin.onError("getDisplayAdResponseFailedEvent", error, "MainStateMachine");
    }
    private MiniBar miniBar;
    /// <summary>
    /// Filled lazily by GetAudio.
    /// </summary>
    private UnityEngine.AudioSource audioSource;

 
    public virtual void Main()
    {
    }

}
