/*
 * Holds a golem on a pivoting shaft and launches it along the shaft's forward axis. A golem
 * entering the trigger while the cannon is Idle, Reset or Wait is parented to the shaft and
 * seated, and the state becomes Load; a friendly golem can also swing the orbit camera to a view
 * placed relative to the cannon. Starting a mouse drag sets Drag, where vertical mouse motion
 * tilts the shaft each frame. Ending the drag sets Fire, and the next Update launches the payload
 * and returns to Idle.
 */
using UnityEngine;

[System.Serializable]
public class Cannon : MonoBehaviour {
	public Transform shaft;
	public Transform payload;
	public Vector3 cameraOffset;
	public Vector3 lookAtOffset;
	public bool camLookAtOnLoad = true;
	
	private float pitch;
	private float startWait;
	private OrbitCamera orbitCam;
	
	public CatapultState state;
	
	public virtual void Start () {
		var nChildren = transform.childCount;
		state = CatapultState.Idle;
		orbitCam = FindObjectOfType(typeof(OrbitCamera)) as OrbitCamera;
		// A zero camera offset is treated as unset, so both offsets get defaults and any lookAt
		// offset set on its own is replaced.
		if(cameraOffset.magnitude==0) {
			cameraOffset = new Vector3(-10,5,15);
			lookAtOffset = new Vector3(10,0,-30);
		}
	}
	
	public virtual void Update () {
		float transitionSpeed = 0;
		var rotVec = new Vector3();
		var doNotStop=true;
		switch(state){
		case CatapultState.Idle:
		doNotStop=false;
		break;
		case CatapultState.Drag:
		transitionSpeed = Input.GetAxisRaw("Mouse Y");
		break;
		case CatapultState.Fire:
		LaunchPayload();
		payload=null;
		state = CatapultState.Idle;
		break;
		}
		// Only Idle skips this block; Fire, Load and Wait rotate by zero here and only re-clamp
		// the angle.
		if(doNotStop){
		shaft.Rotate(-transitionSpeed*5,0,0,Space.Self);
		rotVec = shaft.localEulerAngles;
		// Euler angles come back in 0..360, so values above 180 are shifted negative before the
		// -70..5 clamp; e.g. 300 becomes -60 and is kept, 200 becomes -160 and is clamped to -70.
		if(rotVec.x>180) rotVec.x = rotVec.x-360;
		if(rotVec.x<-70) rotVec.x = -70;
		else if(rotVec.x>5) rotVec.x = 5;
		var rot1 = shaft.localEulerAngles;
		rot1.x = rotVec.x;
		shaft.localEulerAngles = rot1;
		}
	}
	
	public virtual void OnTriggerEnter(Collider hObject){
		var golem = hObject.GetComponent(typeof(Golem)) as Golem;
		if(state==CatapultState.Idle||state==CatapultState.Reset||state==CatapultState.Wait){
			if(golem!=null){
				if(!payload||payload==golem.transform){
					payload = hObject.transform;
					hObject.transform.parent = shaft;
					golem.SetState(GolemState.Sit);
					state = CatapultState.Load;
					// Seat position and tilt are in the shaft's local space, so the golem follows
					// the shaft as it rotates.
					hObject.transform.localPosition = new Vector3(0,-0.6f,2.75f);
					hObject.transform.localRotation = Quaternion.Euler(10,0,0);
					if(!golem.isEnemy && camLookAtOnLoad && orbitCam){
					// Both points lie behind the cannon: the z and x offsets are subtracted along
					// forward and right, and y is added straight up.
					orbitCam.MoveToLookAt(transform.position-transform.forward*cameraOffset.z-transform.right*cameraOffset.x+new Vector3(0,1,0)*cameraOffset.y,
						transform.position-transform.forward*lookAtOffset.z-transform.right*lookAtOffset.x+new Vector3(0,1,0)*lookAtOffset.y);
					}
				}else{
					Debug.Log("Catapult already has a payload!");
					var golemController = hObject.GetComponent(typeof(GolemController)) as GolemController;
					golemController.ReverseMovement();
				}
			}
		}
	}
	
	
	
	public virtual void OnMouseDragBegin(){
		state = CatapultState.Drag;
	}
	
	public virtual void OnMouseDragEnd(){
		var angle = shaft.localEulerAngles.z;
		if(angle>180) angle-=360;
		// Pitch falls as the angle rises and has a floor of 0.3; e.g. an angle of 18 gives
		// (48-18)/60 = 0.5.
		pitch = (48-angle)/60;
		if(pitch<0.3f) pitch=0.3f;
		state = CatapultState.Fire;
	}
	
	public virtual void LaunchPayload(){
		
		if(payload){
			payload.parent=null;
			var tarCtrl = payload.GetComponent(typeof(GolemController)) as GolemController;
			if(tarCtrl){
				tarCtrl.SetState(GolemState.Fly);
				var spd = 55;
				var newSpd = shaft.forward*spd;
				tarCtrl.OverrideVelocity(new Vector3(newSpd.x,newSpd.y,newSpd.z));
			}
			if(orbitCam && orbitCam.target==payload){
				if(orbitCam.cameraState==CameraState.Lock){
					orbitCam.cameraState=CameraState.Orbit;
				}
			}
			payload = null;
		}
	}
	
	public virtual bool IsLoaded(){
		return payload!=null;
	}
	
	
}
