/*
 * Drives a grid-aligned character's movement, animation, sounds and distance-based mesh swapping
 * in Unity. SetState is the central switch: each state writes temporary weights (forward push,
 * gravity, friction, drag) that FixedUpdate integrates into velocity and hands to
 * CharacterController.Move, whose collision flags feed IsGrounded. SlowUpdate, started by
 * StartBrainTick on a fixed period, times the exits from states against stateChangeAt, turns the
 * character around when it stalls, and resets the jump count on landing. Mouse drag callbacks turn
 * a swipe into a facing along one world axis relative to the camera, and LateSetup starts a
 * half-second check that trades the skinned mesh for a billboard past a camera distance.
 */
using System;
using UnityEngine;

#pragma warning disable 169
#pragma warning disable 219

[System.Serializable]
public class GolemController : MonoBehaviour {

/// <summary>
/// World-space velocity in units per second, integrated in FixedUpdate and applied through
/// CharacterController.Move scaled by the frame delta.
/// </summary>
public Vector3 velocity = new Vector3(0, 0, 0);
/// <summary>
/// Base tuning values; force is divided by mass for the forward push and the lane snap, while
/// friction, linearDrag and gravity are copied into the tmp fields whenever SetState changes state.
/// </summary>
public float force = 30;
public float friction = 15;
public float linearDrag = 3;
public float mass = 1;
public float gravity = 40;
/// <summary>
/// Lane spacing the sideways snap rounds to; with gridSize 2, a sideways offset of 3.4 rounds to 4,
/// so the snap pulls by 0.6.
/// </summary>
public float gridSize = 2;
[SerializeField]
public OrbitCamera camObj;
[SerializeField]
public Transform cam;
public Transform orbitPoint;
public Transform orbitPoint0;
public bool isAnimated;
public AudioClip audioSwishSound;
public AudioClip audioFall;
public AudioClip audioFall2;
public AudioClip audioGetRune;
public AudioClip audioGetRuneRun;
public AudioClip audioAutoWalk;
public AudioClip audioSplash;
public AudioClip audioBurn;
public AudioClip audioFly;
public Transform billboard;
public Transform blobShadow;
private CharacterController controller;
private CollisionFlags collisionFlags;
private CollisionFlags oldCollisionFlags;
/// <summary>
/// Forces for the next physics step only; FixedUpdate clears them after use, while constantForces
/// keep acting until changed.
/// </summary>
private Vector3 onFrameForces = new Vector3(0, 0, 0);
private Vector3 constantForces = new Vector3(0, 0, 0);
/// <summary>
/// Per-state working values, reset to defaults at the top of SetState and then overridden by the
/// case for the new state.
/// </summary>
private float nextJump;
private float tmpLinearDrag;
private float tmpFriction;
private float tmpGravity;
private float tmpInputWeight;
private float tmpAutoWalk;
public GolemState _golemState;
/// <summary>
/// Earliest time at which ReverseMovement or RotateGolem may turn the character again.
/// </summary>
private float nextTurn;
private bool drag = false;
private Vector3 mouseDownOn;
private float lastClick;
/// <summary>
/// True only in AutoWalk, Levitate and GetRuneRun; it gates swipe control and the stall reversal in
/// SlowUpdate.
/// </summary>
private bool canBeControlled = true;
/// <summary>
/// Time of the last real state change; SlowUpdate measures every timed transition from it.
/// </summary>
private float stateChangeAt;
/// <summary>
/// Cleared by Fall3 and FloatDead to stop SlowUpdate from reversing a character that has stopped
/// moving.
/// </summary>
private bool physicsOn = true;
private bool controllerOn = true;
/// <summary>
/// Pending request to make this character the camera target once checkCamTargetAfter has passed.
/// </summary>
private bool checkCamTarget = false;
private float checkCamTargetAfter;
/// <summary>
/// Counts jumps since the last landing; while it is nonzero, swipes are rejected.
/// </summary>
private int golemConsecutiveJumps = 0;
  
/// <summary>
/// Starts with the billboard hidden so the full mesh shows until the distance check decides
/// otherwise.
/// </summary>
public virtual void Awake () {
    if(billboard) {
        billboard.gameObject.SetActiveRecursively(false);
    }
}

public virtual void Start () {	
    if(gameObject.audio != null) {
        gameObject.audio.volume = 1;
        Debug.Log("Setting golem volume");           
    }

    // The CharacterController is needed by FixedUpdate and SlowUpdate, which use it without a null
    // check.
    controller = (CharacterController) GetComponent(typeof(CharacterController));
    // When no camera was assigned, the first OrbitCamera in the scene is used and its camera
    // transform becomes cam.
    if(!camObj) {
        camObj = (OrbitCamera) GameObject.FindObjectOfType(typeof(OrbitCamera));
    }
    if(camObj) {
        cam = camObj.cam.transform;
    } 
    // All clips share layer 0 so each CrossFade with StopAll replaces the previous one;
    // ClampForever clips hold their last frame until the next CrossFade.
    if(isAnimated) {
        animation["Run"].layer = 0;
        animation["GetRuneRun"].layer = 0;
        animation["GetRune"].layer = 0;
        animation["GetRune"].wrapMode = WrapMode.ClampForever;
        animation["Fall"].layer = 0;
        animation["Fall"].wrapMode = WrapMode.ClampForever;
        animation["Fall2"].layer = 0;
        animation["Fall2"].wrapMode = WrapMode.ClampForever;
        animation["Electro"].layer = 0;
        animation["Levitate"].layer = 0;
        animation["Burn"].layer = 0;
        animation["WallCrash"].layer = 0;
        animation["WallCrash"].wrapMode = WrapMode.ClampForever;
        animation["Jump"].layer = 0;
        animation["Jump"].wrapMode = WrapMode.ClampForever;
    }

    // Aligns the starting facing to the nearest world axis.
    SnapLookAt();
    
    // A character that starts asleep is disabled, so Update and FixedUpdate stop until SetState
    // wakes it.
    enabled = !((Golem) gameObject.GetComponent(typeof(Golem))).startSleeping;
    
    // Replaces the default distance of 20 with a shorter one on mobile players.
    if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        LODThreshold = 45;
    else
        LODThreshold = 60;
}

private bool brainTickOn;
/// <summary>
/// The brainTickOn flag keeps repeated calls from stacking another repeating SlowUpdate and
/// LateSetup.
/// </summary>
public virtual void StartBrainTick(float offset, float period) {  
    if(!brainTickOn) {
        InvokeRepeating("SlowUpdate", offset, period);
        Invoke("LateSetup", 1);
        brainTickOn = true;
    }
}

SkinnedMeshRenderer mesh;
/// <summary>
/// The distance check starts only when a skinned mesh exists, because LevelOfDetail and
/// DelayedTurnOffMesh use mesh without checking it.
/// </summary>
public virtual void LateSetup() {  
    mesh = (SkinnedMeshRenderer) gameObject.GetComponentInChildren(typeof(SkinnedMeshRenderer));
    if(mesh) {
        InvokeRepeating("LevelOfDetail", 0.5f, 0.5f);
    }
}

private float LODThreshold = 20f;
private bool isLODwaiting= false;
/// <summary>
/// isLODwaiting blocks new decisions until the scheduled callback clears it. Past the threshold
/// with a billboard, say 75 units on desktop against 60, the billboard shows and the mesh is
/// switched off half a second later; otherwise the mesh comes back at once and the billboard hides
/// 0.1 s later.
/// </summary>
public virtual void LevelOfDetail() {
    if(!isLODwaiting && cam) {
        if((cam.position - transform.position).magnitude > LODThreshold && billboard) {
            Invoke("DelayedTurnOffMesh", 0.5f);
            isLODwaiting = true;

            if(blobShadow)
                blobShadow.gameObject.active = false;

            if(billboard)
                billboard.gameObject.SetActiveRecursively(true);
        } else {
            mesh.enabled = true;
            animation.enabled = true;
            
            if(blobShadow)
                blobShadow.gameObject.active = true;
            Invoke("DelayedTurnOffBillboard", 0.1f);
            isLODwaiting = true;
        }
    }
}

/// <summary>
/// Checks the billboard again after the delay and disables the mesh and animation only if it is
/// still showing; in every other case both stay on.
/// </summary>
public virtual void DelayedTurnOffMesh() {
    if(billboard) {
        if(billboard.gameObject.active) {
            mesh.enabled = false;
            animation.enabled = false;
        } else {
            mesh.enabled = true;
            animation.enabled = true;
        }
    } else {
        mesh.enabled = true;
        animation.enabled = true;
    }   
    isLODwaiting = false;
}

/// <summary>
/// Releases the wait flag whether or not a billboard is present.
/// </summary>
public virtual void DelayedTurnOffBillboard() {
    if(billboard) {
        ((Billboard) billboard.GetComponent(typeof(Billboard))).Hide();
    }
    isLODwaiting = false;
}

public bool isSleeping = true;
/// <summary>
/// Runs on the brain tick period, not per frame, so every timed transition below fires on the first
/// tick after its deadline.
/// </summary>
public virtual void SlowUpdate() {
    if(isSleeping) return;
    
    float time = Time.time;
    
    // A flying character that touches ground is leveled to its yaw alone and goes back to running,
    // with or without the rune.
    if(_golemState == GolemState.Fly) {
        if(IsGrounded()) { // stop flying when landing on the ground
            Vector3 euler = transform.eulerAngles;
            transform.rotation = Quaternion.Euler( new Vector3( 0, euler.y, 0)); // reset rot X and Z
            if(!((Golem) transform.GetComponent(typeof(Golem))).hasRune) {
                ((Golem) transform.GetComponent(typeof(Golem))).SetState(GolemState.AutoWalk);
            } else {
                ((Golem) transform.GetComponent(typeof(Golem))).SetState(GolemState.GetRuneRun);
            }
            // Camera retargeting waits half a second after landing.
            checkCamTarget = true;
            checkCamTargetAfter = time + 0.5f;
            
            Golem golemObj = (Golem) gameObject.GetComponent(typeof(Golem));
            // The SmallRock enemy type dies 0.65 s after it lands.
            if(golemObj && golemObj.enemyType == EnemyType.SmallRock) {
                golemObj.DieAfter(0.65f);
            }
        }
    }
    
    if(checkCamTarget && time > checkCamTargetAfter) {
        checkCamTarget = false;
        SetAsCameraTarget();
    }
    
    switch(_golemState) {
        case GolemState.Fall2:
           // Entered at t=10, the character slides forward with no friction or drag from 11.25 to
           // 12.5 and switches to running after 12.5.
           if(time > stateChangeAt + 1.25f && time < stateChangeAt + 2.5f) {
                tmpAutoWalk = 1;
                tmpFriction = 0;
                tmpLinearDrag = 0;
           }
           
           // Fall, Fall2 and Jump return to a running state after their delay (Fall2 after its
           // slide window), chosen by whether the rune is held.
           if(time > stateChangeAt + 2.5f) {
                // Unity's overloaded equality makes this false once the component has been
                // destroyed.
                if(this != null) {
                    if(!((Golem) transform.GetComponent(typeof(Golem))).hasRune) {
                        ((Golem) transform.GetComponent(typeof(Golem))).SetState(GolemState.AutoWalk);
                    } else {
                        ((Golem) transform.GetComponent(typeof(Golem))).SetState(GolemState.GetRuneRun);                    
                    }
                }
           }
        break;
        
        case GolemState.Fall:
           if(time > stateChangeAt + 1.0f) {
                if(this != null) {
                    if(!((Golem) transform.GetComponent(typeof(Golem))).hasRune) {
                        ((Golem) transform.GetComponent(typeof(Golem))).SetState(GolemState.AutoWalk);
                    } else {
                        ((Golem) transform.GetComponent(typeof(Golem))).SetState(GolemState.GetRuneRun);                    
                    }
                }
           }
        break;
        
        case GolemState.Fall3:
           // Fall3 has no exit here; during its window the character slides forward with physicsOn
           // cleared, which stops the stall reversal.
           if(time > stateChangeAt + 1.25f && time < stateChangeAt + 2.5f) {
                tmpAutoWalk = 1;
                tmpFriction = 0;
                tmpLinearDrag = 0;
                physicsOn = false;
           }
        break;
        
        case GolemState.Jump:
            // A jump hands control back to a running state after a quarter second.
            if(time > stateChangeAt + 0.25f) {
                if(this != null) {
                    if(!((Golem) transform.GetComponent(typeof(Golem))).hasRune) {
                        ((Golem) transform.GetComponent(typeof(Golem))).SetState(GolemState.AutoWalk);
                    } else {
                        ((Golem) transform.GetComponent(typeof(Golem))).SetState(GolemState.GetRuneRun);
                    }
                }
           }
   	    break;
        
        case GolemState.WallCrash:
           // Between 0.5 and 1 s after the crash the forward push of 0.5 set by SetState is
           // removed.
           if(time > stateChangeAt + 0.5f && time < stateChangeAt + 1f) {
                tmpAutoWalk = 0;
           }
        break;
    }
    
    // Stall check: a controllable character whose controller speed drops below 0.1 has hit
    // something and turns back, subject to the turn cooldown.
    if(canBeControlled && !drag && physicsOn) { // hit a wall and bounce back
        if(controller.velocity.magnitude < 0.1f) {
            ReverseMovement();
        }
	}

    // Landing (flags changed since the last slow update, now grounded) resets the jump count.
    if(!collisionFlags.Equals(oldCollisionFlags) && IsGrounded()) {
       golemConsecutiveJumps = 0;
    }
    // Saved so the next tick can tell whether the collision flags changed.
    oldCollisionFlags = collisionFlags;
}

/// <summary>
/// Runs only while the component is enabled, which SetState ties to the sleep flag.
/// </summary>
public virtual void FixedUpdate() {
    // Dropping the per-step forces lets the character come to rest before the rune pickup plays.
    if(_golemState == GolemState.GetRune) { // wait for character to stop before picking up rune
        onFrameForces = new Vector3(0, 0, 0);
    }

    // Inside FixedUpdate, Unity returns the fixed timestep here.
    float dt = Time.deltaTime;
    
    // Projects the local position onto the right axis to get the sideways offset from the lane
    // line, ignoring height.
    Vector3 closestEdge = Vector3.Dot(transform.right, transform.localPosition) * transform.right;
    closestEdge.y = 0;
    // Difference between the nearest grid line and the current sideways offset; an offset of
    // x=-1.2 with gridSize 2 gives a pull of -0.8 toward -2.
    Vector3 closest = new Vector3((Mathf.Round(closestEdge.x / gridSize) * gridSize), 0, (Mathf.Round(closestEdge.z / gridSize) * gridSize)) - closestEdge;
    
	// Forward push and lane snap both scale with tmpAutoWalk, so states with zero neither move nor
	// snap; drag damps only vertical speed, friction only horizontal speed, and gravity is an
	// acceleration not divided by mass.
	velocity  += (
                    transform.forward * force / mass * tmpAutoWalk +        // vectorial movement
                    closest * force / mass * tmpAutoWalk -                  // snap to edge
                    tmpLinearDrag * new Vector3(0, velocity.y, 0) -
                    tmpFriction *  new Vector3(velocity.x, 0, velocity.z) - // slide friction
                    tmpGravity * new Vector3(0,1,0) +                       // gravity
                    1 / mass * onFrameForces +                              // apply dynamic forces
                    1 / mass * constantForces                               // apply dynamic constant forces
                 ) * dt;      
     
    // Per-step forces are used once.
    onFrameForces = new Vector3(0, 0, 0);
    
    // The returned flags are what IsGrounded and the landing check in SlowUpdate read.
    collisionFlags = controller.Move(velocity * Time.deltaTime);
}

Vector3 mouseLastFrame;
bool dragLastFrame;
public virtual void Update() {
    if(isSleeping) return;
    
    // A second finger or a mouse release ends any drag in progress.
    if(Input.touchCount > 1 || Input.GetMouseButtonUp(0)) {
        drag = false;
   }
       
    mouseLastFrame = Input.mousePosition;
}

/// <summary>
/// Setting the current state again does nothing, so stateChangeAt and the timers keep running.
/// </summary>
public virtual void SetState(GolemState newState) {
    if(_golemState != newState) {
        
        _golemState = newState;
        
        // Defaults for every state: not controllable, no push, base gravity, friction and drag,
        // physics on, and awake.
        stateChangeAt = Time.time;
        canBeControlled = false;
        tmpAutoWalk = 0;
        tmpInputWeight = 0;
        tmpGravity = gravity;
        tmpFriction = friction;
        tmpLinearDrag = linearDrag;
        physicsOn = true;
        controllerOn = true;
        if(audio) {
            audio.loop = false;
        }
        isSleeping = false;
        
        // Read once for the Fly and Paused cases, which pick animations by it.
        bool golemHasRune = ((Golem) transform.GetComponent(typeof(Golem))).hasRune;
        switch(newState) {
            case GolemState.Idle:
                OverrideVelocity(new Vector3(0, 0, 0));
                tmpAutoWalk = 0;
                tmpInputWeight = 0;
                tmpGravity = 40;
                tmpFriction = 0;
                tmpLinearDrag = 0;
                if(isAnimated)
                    animation.CrossFade("Idle", 0.5f, PlayMode.StopAll);

                // Sleeping states end with the component disabled by the assignment after the
                // switch.
                isSleeping = true;
            break;
        
            case GolemState.Walking:
                tmpAutoWalk = 0;
                tmpInputWeight = 1;
                tmpGravity = gravity;
                tmpFriction = friction;
                tmpLinearDrag = linearDrag;
                if(isAnimated)
                    animation.CrossFade("Run", 0.5f, PlayMode.StopAll);

                isSleeping = false;

            break;
            
            case GolemState.Fly:
                tmpAutoWalk = 0;
                tmpInputWeight = 0;
                tmpGravity = 40;
                tmpFriction = 0;
                tmpLinearDrag = 0;
                if(isAnimated && !golemHasRune)
                    animation.CrossFade("Levitate", 1.5f, PlayMode.StopAll);

                if(!((Golem) gameObject.GetComponent(typeof(Golem))).isEnemy) {
                    SetAsCameraTarget1();
                }

                if(audioFly && audio)
                    audio.PlayOneShot(audioFly);       

                isSleeping = false;
                           
            break;
                
            case GolemState.AutoWalk:
                canBeControlled = true;
                tmpAutoWalk = 1;
                tmpInputWeight = 0;
                tmpGravity = gravity;
                tmpFriction = friction;
                tmpLinearDrag = linearDrag;
                if(isAnimated)
                    animation.CrossFade("Run", 0.5f, PlayMode.StopAll);

                isSleeping = false;
               
                break;

            case GolemState.Fusion:
                OverrideVelocity(new Vector3(0, 0, 0));
                tmpAutoWalk = 0;
                tmpInputWeight = 0;
                tmpGravity = 0;
                tmpFriction = 0;
                tmpLinearDrag = 0;
                break;
            case GolemState.Electro:
                if(isAnimated)
                    animation.CrossFade("Electro", 0.25f, PlayMode.StopAll);
                break;
            case GolemState.Burn:
                tmpAutoWalk = 0.5f;
                tmpInputWeight = 0;
                tmpGravity = gravity;
                tmpFriction = friction;
                tmpLinearDrag = linearDrag;
                if(audio) {
                    audio.PlayOneShot(audioBurn);
                }
                if(isAnimated)
                    animation.CrossFade("Burn", 0.25f, PlayMode.StopAll);
                break;
            case GolemState.Fall:
                if(isAnimated)
                   animation.CrossFade("Fall", 0.25f, PlayMode.StopAll);
                if(audio) {
                   audio.PlayOneShot(audioFall);
                }
                break;
            case GolemState.Fall2:
                if(isAnimated)
                    animation.CrossFade("Fall2", 0.25f, PlayMode.StopAll);
                if(audio) {
                    audio.PlayOneShot(audioFall2);
                }
                break;
            
            case GolemState.Fall3:
                tmpGravity = gravity;
                if(audio) {
                    audio.PlayOneShot(audioFall2);
                }
                if(isAnimated)
                    animation.CrossFade("Fall2", 0.25f, PlayMode.StopAll);
                break;
            case GolemState.Die:
                if(isAnimated)
                    animation.CrossFade("Die", 0.25f, PlayMode.StopAll);
                break;
            case GolemState.WallCrash:
                tmpAutoWalk = 0.5f;
                if(isAnimated)
                    animation.CrossFade("WallCrash", 0.25f, PlayMode.StopAll);
                break;
            case GolemState.Levitate:
                canBeControlled = true;
                tmpAutoWalk = 0.5f;
                if(isAnimated)
                    animation.CrossFade("Levitate", 0.25f, PlayMode.StopAll);
                break;
            case GolemState.GetRune:
                if(isAnimated)
                    animation.CrossFade("GetRune", 0.25f, PlayMode.StopAll);
                if(audio) {
                    audio.PlayOneShot(audioGetRune);
                }
                // Holds off turns for three seconds while the pickup plays.
                nextTurn = Time.time + 3;
                break;
            case GolemState.GetRuneRun:
                canBeControlled = true;
                tmpAutoWalk = 1;
                if(isAnimated)
                    animation.CrossFade("GetRuneRun", 0.25f, PlayMode.StopAll);
                break;
            case GolemState.LevelEnd:
                Quaternion rot = transform.rotation;
                // Clears the rotation quaternion's x component, assigns it, then clears z on the
                // reread rotation.
                rot.x = 0;
                transform.rotation = rot;
                rot = transform.rotation;
                rot.z = 0;
                transform.rotation = rot;
                if(isAnimated)
                   if (UnityEngine.Random.value > 0.5f)
                      animation.CrossFade("Dance_01", 0.25f, PlayMode.StopAll);
                   else
                      animation.CrossFade("Dance_02", 0.25f, PlayMode.StopAll);

                isSleeping = false;

                break;
            case GolemState.FloatDead:
                // Velocity is zeroed and both physics and controller flags cleared.
                OverrideVelocity(new Vector3(0, 0, 0));
                physicsOn = false;
                controllerOn = false;
                transform.Rotate(new Vector3(0, 0, 0));
                if(isAnimated)
                    animation.CrossFade("WallCrash", 0.01f, PlayMode.StopAll);
                break;

            case GolemState.Paused:
                OverrideVelocity(new Vector3(0, 0, 0));
                tmpAutoWalk = 0;
                tmpInputWeight = 0;
                tmpGravity = 40;
                tmpFriction = 0;
                tmpLinearDrag = 0;
                
                // A paused character holding the rune sits; otherwise it idles.
                if(golemHasRune) {
                    if(isAnimated)
                        animation.CrossFade("Sit_idle", 0.25f, PlayMode.StopAll);
                } else {
                    if(isAnimated)
                        animation.CrossFade("Idle", 0.25f, PlayMode.StopAll);
                }

                isSleeping = true;
                break;
                
            case GolemState.Sit:
                OverrideVelocity(new Vector3(0, 0, 0));
                tmpAutoWalk = 0;
                tmpInputWeight = 0;
                tmpGravity = 0;
                tmpFriction = 0;
                tmpLinearDrag = 0;
                if(isAnimated)
                    animation.CrossFade("Sit_idle", 0.5f, PlayMode.StopAll);

                isSleeping = true;

                break;
                
            case GolemState.Jump:
                // A jump pushes forward at twice the running weight until SlowUpdate ends it.
                tmpAutoWalk = 2;
                if(isAnimated)
                    animation.CrossFade("Jump", 0.25f, PlayMode.StopAll);
                break;
                
            case GolemState.FusionA:
                if(isAnimated)
                    animation.CrossFade("FusionA", 0.5f, PlayMode.StopAll);
                break;
                
            case GolemState.FusionB:
                if(isAnimated)
                    animation.CrossFade("FusionB", 0.5f, PlayMode.StopAll);
                break;
                
            case GolemState.Hang:
                // Hang pushes forward at one and a half times the running weight.
                tmpAutoWalk = 1.5f;
                break;
        }
        // A character woken from disabled gets half a second before ReverseMovement or RotateGolem
        // can turn it.
        if(!enabled && !isSleeping) {
            nextTurn = Time.time + 0.5f;
        }
        enabled = !isSleeping;
        
    }
}

public virtual bool IsGrounded() {
    // Tests the Below bit from the most recent Move.
    return (((int)collisionFlags) & ((int)CollisionFlags.Below)) != 0;
}

public virtual void AddForce(Vector3 force) {
	// Accumulates into the next physics step only.
	onFrameForces += force;
}

public virtual void AddConstantForce(Vector3 force) {
	// Stays in effect until an opposite force is added.
	constantForces += force;
}

public virtual void AddVelocity(Vector3 v) {
    velocity += v;
}

public virtual void OverrideVelocity(Vector3 v) {
    // Replaces velocity outright, discarding any momentum.
    velocity = v;
}

/// <summary>
/// Turns around at most once every 0.75 s, but always snaps to an axis, and a SmallRock dies on
/// every call even while the turn is on cooldown.
/// </summary>
public virtual void ReverseMovement() {
    if(Time.time > nextTurn) {
        transform.Rotate(0, 180, 0);
        nextTurn = Time.time + 0.75f;
    }
    SnapLookAt();
    
    Golem golemObj = (Golem) gameObject.GetComponent(typeof(Golem));
    if(golemObj && golemObj.enemyType == EnemyType.SmallRock) {
        golemObj.Die();
    }
}

public virtual void RotateGolem(float angle) {
    // Relative turn with a half-second cooldown shared with ReverseMovement.
    if(Time.time > nextTurn) {
        transform.Rotate(0, angle, 0);
        nextTurn = Time.time + 0.5f;
    }
    SnapLookAt();
}

public virtual void ForceRotateGolem(float angle) {
    // Ignores the turn cooldown, but not within a quarter second of a state change.
    if(Time.time > stateChangeAt + 0.25f) {
        transform.Rotate(0, angle, 0);
        SnapLookAt();
    }
}

/// <summary>
/// Sets an absolute yaw and starts the half-second turn cooldown.
/// </summary>
public virtual void SetRotation(float angle) {
    transform.eulerAngles = new Vector3(0, angle, 0);
    nextTurn = Time.time + 0.5f;
    SnapLookAt();
}

public virtual void OnMouseDragBegin() { // this runs on mouseDown on the Golem
    if(canBeControlled) {
      drag = true;
    }
    // Start point and time are kept for the swipe test on release.
    mouseDownOn = Input.mousePosition;
    lastClick = Time.time;
}

float lastSwishSound = 0;
public virtual void OnMouseDragEnd() { // this runs on mouseUp on the Golem
    // A swipe is rejected if it is no longer than 2.5% of screen width (27 pixels on a 1080-wide
    // screen), if no drag began, while jumps are counted, or within a millisecond of the press.
    if((mouseDownOn - Input.mousePosition).magnitude <= (Screen.width * 0.025f) || !drag || GetGolemConsecutiveJumps() != 0 || Time.time <= lastClick + 0.001f) { // not a valid swipe
        drag = false;
        return;
    }
    
    if(_golemState == GolemState.AutoWalk || _golemState == GolemState.GetRuneRun) { 
    
        // The camera forward, flattened onto the ground, becomes the screen-up direction; when the
        // camera points steeply upward its up vector is used instead.
        Vector3 A = cam.TransformDirection (Vector3.forward); //camera forward
        A.Normalize();
        if(A.y > 0.5f) {
            A = cam.TransformDirection (Vector3.up);
        }
        A.y = 0; 
        A.Normalize();
        
        // A rotated a quarter turn in the ground plane, used as the screen-right direction.
        Vector3 B = new Vector3(A.z, 0, -A.x);
        
        Vector3 C = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
        Vector3 D = cam.camera.WorldToScreenPoint(transform.position);
        
        // Maps the release point's offset from the character's screen position onto the ground:
        // vertical offset along A, horizontal along B.
        Vector3 G = (C.y - D.y) * A + (C.x - D.x) * B;
        
        if(G.magnitude >= 0) {
            // Only the larger ground component is kept so the new facing lies on a world axis;
            // G=(3,0,-5) becomes (0,0,-5), facing -Z.
            if(Mathf.Abs(G.x) > Mathf.Abs(G.z)) {
                G.z = 0;
            } else {
                G.x = 0;
            }
            transform.LookAt(transform.position + G);
            // The swish sound plays at most once every 0.2 s.
            if(Time.time > lastSwishSound + 0.2f) {
                lastSwishSound = Time.time;
                audio.PlayOneShot(audioSwishSound);
            }
        }
    }
    drag = false;
}

public virtual void SetAsCameraTarget() {
    
}

public virtual void SetAsCameraTarget0() {
    
}

public virtual void SetAsCameraTarget1() {
          
}

/// <summary>
/// Null is ignored; the first point ever set is also kept as orbitPoint0, and Golem is told about
/// each new one.
/// </summary>
public virtual void SetOrbitPoint(Transform hObject) {
    if(hObject) {
        if(orbitPoint == null) {
            orbitPoint0 = hObject;
        }
        orbitPoint = hObject;
        ((Golem) transform.GetComponent(typeof(Golem))).RegisterNewOrbitPoint();
    }
}

public virtual void SnapLookAt() {
    // Keeps only the larger horizontal component of forward; forward (0.8,0,0.6) faces +X, and a
    // tie faces along Z.
    if(Mathf.Abs(transform.forward.x) > Mathf.Abs(transform.forward.z)) { // A direction
        transform.LookAt(transform.position + new Vector3(transform.forward.x * 5, 0, 0));
    } else { // B direction
        transform.LookAt(transform.position + new Vector3(0, 0, transform.forward.z * 5));
    }
}

/// <summary>
/// Reset to zero by SlowUpdate on landing; any other value blocks swipes in OnMouseDragEnd.
/// </summary>
public virtual int GetGolemConsecutiveJumps() {
    return golemConsecutiveJumps;
}
public virtual void SetGolemConsecutiveJumps(int golemConsecutiveJumps) {
    this.golemConsecutiveJumps = golemConsecutiveJumps;
}
}
