/*
 * Drives one golem as a timed state machine. Start records the respawn pose, finds the level and
 * input objects and calls Pause(true). A repeating SlowUpdate tick, started through
 * StartBrainTick, advances the burning, electrocuted, falling and floating states and turns their
 * timers into a death, a destruction or a return to walking. Collision callbacks such as
 * HitObstacle, HitCorner, OnEdge and BeginFusion choose states through SetState, which updates
 * state, stateChangeAt, stateStage and busy, forwards the state to GolemController and may drop
 * the carried rune. Die puts the golem back at its respawn pose and then either queues it for
 * respawn or lifts it away and destroys it shortly after.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(GolemController))]
[System.Serializable] 
public class Golem : MonoBehaviour {
	public bool isEnemy;
	public int pathIndex;
	public Element elementType;
	public Element elementType2;
	public EnemyType enemyType;
	/// <summary>
	/// Only read for enemies: an enemy with this false is lifted away and destroyed in Die instead
	/// of respawning.
	/// </summary>
	public bool canRespawn = true;

	/// <summary>
	/// hasRune turns true only half a second into GetRune, so until then DropRune does nothing even
	/// though hRune is already set.
	/// </summary>
	public bool hasRune;
	public Transform hRune;

	public GolemState state;

	// particle systems / one shots
	public Transform leftHandBone;
	public Transform rightHandBone;
	public ParticleController respawnFX;
	public ParticleController electroFX;
	public ParticleController burnFX;
	public ParticleController burnFX2;
	public GameObject respawnOneShot;
	public GameObject splashOneShot;

	// linked golems for fusion or floating mode
	public Transform gestalt1;
	public Transform gestalt2;
	public Transform mesh;
	public bool paused;

	public bool spawned;
	public bool startSleeping;

	Vector3 respawnPosition;
	Quaternion respawnRotation;
	Transform respawnParent;

	ThirdPersonController controller;
	GolemController golemController;
	Renderer objMesh;
	PushSensor pushSensor;

	LevelStateMachine levelState;
	InputHandler inputHandler;

	/// <summary>
	/// BeginFusion fills these in and sets a deadline fusionDuration seconds ahead, and SlowUpdate
	/// calls ResolveFusion on the first tick after that deadline.
	/// </summary>
	bool isInFusion;
	Golem fusionTarget;
	float fusionTimer;
	float fusionDuration = 1.5f;

	/// <summary>
	/// Every timed case in SlowUpdate measures from stateChangeAt, which each SetState call resets.
	/// stateStage is reset there too, which lets the Fall state play its splash only once.
	/// </summary>
	float stateChangeAt;
	int stateStage;
	/// <summary>
	/// Number of seconds OnSwitch waits before WakeUp or Sleep; zero or less runs them immediately.
	/// </summary>
	public float delay = 0.1f;
	Vector3 stateTarget = Vector3.zero;
	/// <summary>
	/// While this is true, HitObstacle ignores every obstacle. SetState clears it, and only
	/// Electro, Fall and FloatDead set it again.
	/// </summary>
	bool busy;
	Quaternion lockRotation;

	/// <summary>
	/// Pause(false) goes back to this state.
	/// </summary>
	GolemState pausedState = GolemState.AutoWalk;

	bool destroySoonOn;
	float destroyAt;

	bool dieSoon;
	float dieAt;

	public Balloons balloons;

		public virtual void Start () {
		// Each object is found once by type, and later methods use these references without
		// checking them again.
		levelState = FindObjectOfType(typeof(LevelStateMachine)) as LevelStateMachine;
		inputHandler = FindObjectOfType(typeof(InputHandler)) as InputHandler;
		if(!isEnemy) inputHandler.RegisterNewGolem(transform);

		if(startSleeping) state = GolemState.Idle;
		else state = GolemState.AutoWalk;
		// The pose is stored relative to the original parent, so Die can re-parent the golem first
		// and then restore the exact starting spot.
		respawnParent = transform.parent; 
		respawnPosition = transform.localPosition; 
		respawnRotation = transform.localRotation; 

		controller = gameObject.GetComponent(typeof(ThirdPersonController)) as ThirdPersonController;
		golemController = gameObject.GetComponent(typeof(GolemController)) as GolemController;
        objMesh = GetComponentInChildren(typeof(Renderer)) as Renderer; 
		pushSensor = GetComponentInChildren(typeof(PushSensor)) as PushSensor;

		stateChangeAt = Time.time;
		// Only a golem with Earth as either of its elements can push blocks, and the flag is set
		// either way.
		if(pushSensor) {
			if(elementType == Element.Earth || elementType2 == Element.Earth) {
				(pushSensor.GetComponent(typeof(PushSensor)) as PushSensor).canPushBlocks = true;
			} else {
				(pushSensor.GetComponent(typeof(PushSensor)) as PushSensor).canPushBlocks = false;
			}
		}
		// Golems start paused. An AutoWalk golem moves to Paused and stores AutoWalk in
		// pausedState. An Idle golem stays Idle with paused set, so a later SetState(AutoWalk) is
		// sent to Paused until Pause(false) is called.
		Pause(true);
	}


	// SlowUpdate is called based on the brain tick
	bool brainTickOn;
	/// <summary>
	/// The flag turns repeated calls into no-ops, so SlowUpdate runs first after offset seconds and
	/// then every period seconds, and the tick is never doubled.
	/// </summary>
	public virtual void StartBrainTick(float offset, float period) {
		if(!brainTickOn) {
			InvokeRepeating("SlowUpdate", offset, period);
			brainTickOn = true;
		}
	}

	public virtual void SlowUpdate() {
		// handle sleeping gestalts
		if(state == GolemState.Idle) { return; }
		if(state == GolemState.Sit) { return; }
		if(state == GolemState.Paused) { return; }

		float t = Time.time;
		float dt = Time.deltaTime;

		if(isInFusion && t > fusionTimer) { ResolveFusion(); }
		switch(state) {
			case GolemState.GetRune: 
				// If the golem enters at t=10, the rune is attached to both hands on the first
				// tick after 10.5, and the golem switches to GetRuneRun on the first tick after
				// 11.0.
				if(hasRune && t > (stateChangeAt + 1.0f))  { 
					SetState(GolemState.GetRuneRun);
				} else if(!hasRune && t > (stateChangeAt + 0.5f)) {
					hasRune = true;
					if(leftHandBone && hRune && (Rune)hRune.GetComponent(typeof(Rune))) {
						((Rune)hRune.GetComponent(typeof(Rune))).FollowGolem(leftHandBone, rightHandBone); 
					}
				} 
				break;
			case GolemState.Burn: 
				// emulate burn for 1.4 seconds
				if(t > (stateChangeAt + 1.4f)) { 
					SetState(GolemState.WallCrash); 
				} 
				break;
			case GolemState.WallCrash: 
				// wait for the crash or kill it in 3
				if(t > (stateChangeAt + 3.0f)) { 
					Die(); 
				} 
				break;
			case GolemState.Fall:
				// force rotation after push
				gameObject.transform.rotation = lockRotation; 
				// after the push force the golem to fall naturally
				if(t > (stateChangeAt + 0.95f) && stateStage == 0) { 
					stateStage++;
					// make splashy noise
					gameObject.audio.PlayOneShot(golemController.audioSplash);
					Instantiate(splashOneShot, gameObject.transform.position + (gameObject.transform.forward * 0.5f), Quaternion.identity);
				}
				// switch to dead float shortly after beginning of fall
				if(t > (stateChangeAt + 1.1f)) { 
					SetState(GolemState.FloatDead); 
				} 
				break;
			case GolemState.Fall2:
				// force rotation after push
				gameObject.transform.rotation = lockRotation; 
				break;
			case GolemState.Fall3:
				// force rotation after push
				gameObject.transform.rotation = lockRotation; 
				break;
			case GolemState.Electro: 
				// electromute the golem for 3 seconds and then crash to the floor
				if(t > (stateChangeAt + 3.0f)) { SetState(GolemState.WallCrash); } 
				break;
			case GolemState.FloatDead:
				// drift downwards a bit and slowly rotate, wind up and kill in 9s
					gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, stateTarget + new Vector3(0, 0, 0) + new Vector3(0, 0.12f * Mathf.Sin(Time.time * 2), 0), 1f * dt);
					gameObject.transform.Rotate(new Vector3(0, -10 * dt, 0));
					if(t > (stateChangeAt + 9.0f)) { Die(); } 
				break;
		}
		// A spawned golem is released one second after its last state change. Because of the else,
		// a pending destroy waits until that release has happened.
		if(spawned && t > stateChangeAt + 1.0f) { spawned = false; paused = false; SetState(GolemState.AutoWalk); } 
		else if(destroySoonOn && t > destroyAt) { Destroy(gameObject); }
		if(dieSoon && t > dieAt) { Die(); }
	}

	/// <summary>
	/// The yaw difference is folded into 0 to 360, and the golem turns only when this is within 20
	/// degrees of 0, 90, 180 or 270. Example: golem at 10 and corner at 350 gives -340, which folds
	/// to 20; 20 is not below 20, so the golem does not turn.
	/// </summary>
	public virtual void HitCorner(Transform hObject) {
		float diffAngle = gameObject.transform.eulerAngles.y - hObject.eulerAngles.y;
		for(; diffAngle > 360;) diffAngle -= 360;
		for(; diffAngle < 0;) diffAngle += 360;
		if(diffAngle < 20 || diffAngle > 340) { golemController.RotateGolem(-90); }
		else if(diffAngle > 70 && diffAngle < 110) { golemController.RotateGolem(90); }
		else if(diffAngle > 250 && diffAngle < 290) { golemController.RotateGolem(90); }
		else if(diffAngle > 160 && diffAngle < 200) { golemController.RotateGolem(-90); }
	}

	public virtual void HitObstacle(Element obstacleType, Transform hObject) {
		if(busy) { return; }
		// A golem carrying balloons that reaches the crystal object named FalloutCatcher earns an
		// achievement before the normal handling below.
		if(obstacleType == Element.Crystal && (hObject.name == "FalloutCatcher") && balloons) {
			Debug.Log("UnlockAchievement AroundTheWorld");
			levelState.main.UnlockAchievement(Achievement.AroundTheWorld);
		}

		// Crystal is always treated as a foreign obstacle; any other obstacle matching either of
		// the golem's elements is bypassed. Example: a Fire/Crystal golem bypasses Fire but is
		// affected by Water.
		if(obstacleType == Element.Crystal || (elementType != obstacleType && elementType2 != obstacleType)) {
			bool makeRockStand = false;
			
			// Both rock types stand against these four elements, so a rock can only be affected by
			// Crystal, which kills it, or Air, which does nothing.
			switch(enemyType) {
				case EnemyType.SmallRock:
					if(obstacleType == Element.Fire
						|| obstacleType == Element.Water
						|| obstacleType == Element.Earth
						|| obstacleType == Element.Darkness)
						makeRockStand = true;
					break;
				case EnemyType.BigRock:
					if(obstacleType == Element.Fire
						|| obstacleType == Element.Water
						|| obstacleType == Element.Earth
						|| obstacleType == Element.Darkness)
						makeRockStand = true;
					break;
			}
			
			if(makeRockStand) BypassObstacle((int)obstacleType, hObject);
			else AffectedByObstacle(obstacleType, hObject);		
		} else { BypassObstacle((int)obstacleType, hObject); }
	}

	public virtual void LeavingObstacle(Element obstacleType, Transform hObject) {
		switch(obstacleType) {
		  case Element.Darkness:
			break;
		}
	}

	/// <summary>
	/// Crystal kills at once and Air and Earth do nothing. Darkness leads to Electro, then 3 s
	/// later WallCrash, then Die. Fire leads to Burn and Water to WallCrash.
	/// </summary>
	void AffectedByObstacle(Element obstacleType, Transform hObject) {
		// assume that if we get sent to affected by, that the overall state sould be changed to 
		//  the affected state. If we get stuck on a downward heading falling object and switch
		//   to a crash state, this is probably going to be bad
		switch(obstacleType) {
			case Element.Crystal:
				Die();
				break;
			case Element.Air:
				return;
			case Element.Darkness:
				// switch to electro state and turn on particle system
				SetState(GolemState.Electro);
				levelState.main.UnlockAchievement(Achievement.HighVoltage);
				// The generator's lightning is pointed at this golem and switched on.
				GeneratorLightning gl = (GeneratorLightning)hObject.GetComponentInChildren(typeof(GeneratorLightning));
				if(gl) {
					gl.target = this.transform;
					gl.Activate(true);
				}
				break;
			case Element.Earth:
				return;
			case Element.Fire:
				// start ablation state
				SetState(GolemState.Burn);
				levelState.main.UnlockAchievement(Achievement.BBQ);
				break;
			case Element.Water:
				// splash and give wall crash state
				if(splashOneShot) Instantiate(splashOneShot, gameObject.transform.position, Quaternion.identity);
				SetState(GolemState.WallCrash);
				break;
		}
	}

	/// <summary>
	/// The switch uses the enum's integer value. Only 1 and 5 do anything: 1 launches the golem
	/// upward at 20 while keeping its horizontal velocity and enters Jump, and 5 spawns a splash.
	/// </summary>
	void BypassObstacle(int obstacleType, Transform hObject) {
		// based on the obstacle type make a hop or a splash
		switch(obstacleType) {
			case 0:
				Debug.LogWarning("Golem thinks it can bypass a trap of type Zero!");
				break;
			case 1:
				golemController.OverrideVelocity(new Vector3(golemController.velocity.x, 20, golemController.velocity.z));
				SetState(GolemState.Jump);
				break;
			case 2:
				return;
			case 3:
				return;
			case 4:
				return;
			case 5:
				Instantiate(splashOneShot, gameObject.transform.position, Quaternion.identity);
				return;
		}
	}

	/// <summary>
	/// Clearing dieSoon stops a queued DieAfter from firing again. AutoWalk does not drop the rune,
	/// so DropRune is called explicitly. If the golem is in LevelEnd, SetState leaves it there, but
	/// the pose is still reset.
	/// </summary>
	public virtual void Die() {
		levelState.IncrementDeathCount(1);
		dieSoon = false;
		if(balloons) balloons.Die();
		if(respawnOneShot) Instantiate(respawnOneShot, gameObject.transform.position, Quaternion.identity);
		SetState(GolemState.AutoWalk);
		golemController.OverrideVelocity(new Vector3(0, 0, 0));
		DropRune();
		
		gameObject.transform.parent = respawnParent;
		gameObject.transform.localPosition = respawnPosition;
		gameObject.transform.localRotation = respawnRotation;
		
		if(respawnFX != null) respawnFX.Fire();
		
		bool willDestroySoon = false;
		// A fused golem brings back each part named in gestalt1 and gestalt2: each part is
		// selected, activated and run through its own Die, which respawns it. The fused golem
		// itself is then lifted to y=10000 and destroyed 0.5 s later.
		if(gestalt1) {
			inputHandler.RegisterSelectedGolem(gestalt1);
			gestalt1.gameObject.active = true;
			(gestalt1.GetComponent(typeof(Golem)) as Golem).Die();
			willDestroySoon = true;
		}
		if(gestalt2) {
			inputHandler.RegisterSelectedGolem(gestalt2);
			gestalt2.gameObject.active = true;
			(gestalt2.GetComponent(typeof(Golem)) as Golem).Die();
			willDestroySoon = true;
		}
		if(willDestroySoon || (isEnemy && !canRespawn)) { 
			int lowPit = 10000;
			Vector3 pos = gameObject.transform.position;
			pos.y = lowPit;
			gameObject.transform.position = pos; 
			DestroySoon();
		} else if(!isEnemy) inputHandler.RegisterRespawnGolem(transform);
		// A wizard enemy that dies without holding a rune unlocks an achievement.
		if(isEnemy && enemyType == EnemyType.Wizard && !hasRune) { 
			levelState.main.UnlockAchievement(Achievement.Sheriff); 
		}
		
		if(isEnemy) levelState.OnEnemyDie();
	}

		public virtual void DestroySoon() {
			destroySoonOn = true;
			destroyAt = Time.time + 0.5f; // don't respawn!
		}

		public virtual void DieAfter(float dt) {
			dieSoon = true;
			dieAt = Time.time + dt;
		}

		/// <summary>
		/// The rune is reset and hasRune cleared, but hRune still points at the rune.
		/// </summary>
		public virtual void DropRune() {
			if(hasRune) { 
				Rune r = (Rune)hRune.gameObject.GetComponent(typeof(Rune));
				if(r != null) r.Reset();
				hasRune = false;
			}
		}

		/// <summary>
		/// The golem is moved 1000 units up before it is deactivated.
		/// </summary>
		public virtual void RemoveFromGame() {
			if(respawnOneShot) Instantiate(respawnOneShot, gameObject.transform.position, Quaternion.identity);
			gameObject.transform.position = gameObject.transform.position + new Vector3(0, 1000, 0); 
			gameObject.active = false;		
		}

		/// <summary>
		/// If this golem is in LevelEnd, it vanishes on contact, while a partner in LevelEnd is
		/// ignored. A rock kills any golem that is not a BigRock, so rock-on-BigRock contact does
		/// nothing.
		/// </summary>
		public virtual void BeginFusion(Golem other) {
			if(other) {
				if(this.state == GolemState.LevelEnd) {
					Instantiate(respawnOneShot, gameObject.transform.position, Quaternion.identity);
					RemoveFromGame();
					return;
				} else if(other.state == GolemState.LevelEnd) return;
				switch(enemyType) {
					case EnemyType.BigRock:
						if(other.enemyType != EnemyType.BigRock) {
							other.HitEnemy((Golem)transform.GetComponent(typeof(Golem)));
						}
						break;
					case EnemyType.SmallRock:
						if(other.enemyType != EnemyType.BigRock) {
							other.HitEnemy((Golem)transform.GetComponent(typeof(Golem)));
						}
						break;
					default:
						// In both enemy branches it is the non-enemy golem that dies, because
						// HitEnemy simply calls Die on the golem it is called on.
						if(isEnemy && !other.isEnemy) { 
							if(state == GolemState.AutoWalk) { other.HitEnemy((Golem)transform.GetComponent(typeof(Golem))); }
						} else if(!isEnemy && other.isEnemy) {
							if(other.state == GolemState.AutoWalk || other.state == GolemState.GetRuneRun) { HitEnemy(other); }
						} else if(elementType2 == Element.Crystal && other.elementType2 == Element.Crystal
								  && elementType != Element.Crystal && other.elementType != Element.Crystal
								  && elementType != other.elementType && Quaternion.Angle(transform.rotation, other.transform.rotation) > 165) {
							if(state != GolemState.Die && other.state != GolemState.Die
								  && state != GolemState.WallCrash && other.state != GolemState.WallCrash) {
								// when two dissimilar golems face off fuse them into a double element
								fusionTarget = other;
								fusionTimer = Time.time + fusionDuration;
								isInFusion = true;
								// Comparing hash codes gives the two golems opposite roles, and
								// the same lower-hash golem spawns the result in ResolveFusion.
								if(gameObject.GetHashCode() < fusionTarget.gameObject.GetHashCode()) SetState(GolemState.FusionA);
								else SetState(GolemState.FusionB);
								levelState.FusionFX(elementType, fusionTarget.elementType, (transform.position + fusionTarget.transform.position) / 2);
							}
						} else { 
							golemController.ReverseMovement();
						}
						break;
				}
			}
		}

		public virtual void HitEnemy(Golem other) {
			Die();
		}

		/// <summary>
		/// Only the lower-hash golem does the work: it spawns the combined golem at the midpoint,
		/// passes both original transforms, and removes both golems from play.
		/// </summary>
		public virtual void ResolveFusion() {
			isInFusion = false;
			// the golem with the 'lower' hashcode creates the new gestalt
			if(gameObject.GetHashCode() < fusionTarget.gameObject.GetHashCode()) {
				levelState.SpawnGolemAt(elementType, fusionTarget.elementType, (transform.position + fusionTarget.transform.position) / 2, transform.rotation, transform, fusionTarget.transform);
				fusionTarget.RemoveFromGame();
				RemoveFromGame();
			}
		}

		/// <summary>
		/// This calls GolemController directly, so the state field here does not change and the
		/// component stays enabled.
		/// </summary>
		public virtual void Celebrate() {
			if(gameObject.active && !isEnemy) {
					golemController.SetState(GolemState.LevelEnd);
				isSleeping = true;
			}
		}

		public virtual void RuneCollected(Transform hObject) {
			hRune = hObject.transform;
			SetState(GolemState.GetRune);
		}


		public virtual void RuneDelivered() {
			// Delivery counts only while the golem is running with the rune.
			if(state == GolemState.GetRuneRun) { SetState(GolemState.LevelEnd); }
		}

		/// <summary>
		/// Rocks ignore edges. For every other golem, lockRotation is copied from the edge after
		/// the state change; the Fall states apply it again on each tick.
		/// </summary>
		public virtual void OnEdge(Transform hObject, int type) {
			if(enemyType != EnemyType.BigRock && enemyType != EnemyType.SmallRock) {
			  switch(type) {
			  	case 1: SetState(GolemState.Fall3); break;
			  	case 2: SetState(GolemState.Fall2); break;
			  	case 3: SetState(GolemState.Fall); break;
			  	case 4: HitObstacle(Element.Air, hObject); break;
			  }
				lockRotation = hObject.rotation;
			}
		}


	bool isSleeping = true;
	/// <summary>
	/// drop starts as true, so any state not listed here drops the rune. For GetRune this does
	/// nothing, because hasRune only becomes true later in that state.
	/// </summary>
	public virtual void SetState(GolemState newState) {
		busy = false;
		bool drop = true;
		bool sleep = false;
			// it's game over dude
			if(state == GolemState.LevelEnd) { return; }
			switch(newState) {
				case GolemState.AutoWalk:
					if(paused) { SetState(GolemState.Paused); return; }
					busy = false;
					drop = false;
					break;
				case GolemState.GetRuneRun:
					busy = false;
					drop = false;
					break;
				case GolemState.Idle:
					drop = false;
					sleep = true;
					break;
				case GolemState.Electro:
					busy = true;
					if(electroFX) electroFX.Fire();
					break;
				case GolemState.Burn:
					if(burnFX) burnFX.Fire();
					if(burnFX2) burnFX2.Fire();
					break;
				case GolemState.Fall:
					busy = true;
					golemController.AddVelocity(new Vector3(0, 30, 0));
					break;
				case GolemState.FloatDead:
					if(burnFX) burnFX.Enable(false);
					if(burnFX2) burnFX2.Enable(false);
					busy = true;
					break;
				case GolemState.Fly:
					drop = false;
					break;
				case GolemState.Paused:
					drop = false;
					sleep = true;
					break;
				case GolemState.Sit:
					drop = false;
					sleep = true;
					break;
				case GolemState.Jump:
					drop = false;
					break;
				case GolemState.Hang:
					drop = false;
					break;
				case GolemState.LevelEnd:
					// A golem that reaches the level end removes itself from play 8 seconds later.
					Invoke("RemoveFromGame", 8);
					sleep = true;
					break;

			}
			state = newState;
			stateChangeAt = Time.time;
			stateStage = 0;
			golemController.SetState(state);
			if(drop) DropRune();
		isSleeping = sleep;
		// Sleeping states also disable the component, alongside the early returns in SlowUpdate.
		enabled = !sleep;
		}

	public virtual void Pause(bool pause) {
		paused = pause;
		if(pause) {
			// Only the walking and rune states are stored and paused. Other states keep running
			// with paused set, and their later return to AutoWalk is sent to Paused instead.
			if(state == GolemState.AutoWalk || state == GolemState.GetRuneRun || state == GolemState.GetRune || state == GolemState.LevelEnd) {
				pausedState = state; 
				SetState(GolemState.Paused);
			}
		} else if(state == GolemState.Paused) { SetState(pausedState); }
	}

	public virtual void RegisterSelectedGolem() {
		inputHandler.RegisterSelectedGolem(transform);
	}
	public virtual void RegisterNewOrbitPoint() {
		if(state == GolemState.AutoWalk && !isEnemy) inputHandler.RegisterNewOrbitPoint(transform);
	}


	float golemCanTeleportAt;
	public virtual float GetGolemCanTeleportAt() {
		return golemCanTeleportAt;
	}

	public virtual void SetGolemCanTeleportAt(float val) {
		golemCanTeleportAt = val;
	}

		public virtual void OnSwitch(Vector3 @params) {
			// A nonzero x means the switch was turned on.
			if(@params.x != 0) { // switch on
				if(delay > 0) Invoke("WakeUp", delay);
				else WakeUp();
			} else {
				if(delay > 0) Invoke("Sleep", delay);
				else Sleep();
			}
		}

		public virtual void WakeUp() {
			if(hasRune) { SetState(GolemState.GetRuneRun); } else { SetState(GolemState.AutoWalk); }
		}

		public virtual void Sleep() {
			// Only a walking golem is put to sleep, otherwise this tries again every 7 s. A golem
			// with a rune sits instead of idling, so WakeUp can send it back to GetRuneRun.
			if(state == GolemState.GetRuneRun || state == GolemState.AutoWalk) {
				if(hasRune) SetState(GolemState.Sit); else SetState(GolemState.Idle); 
			} else Invoke("Sleep", 7);		
		}
}
