/*
 * Drives a catapult arm, the first child, by rotating it about its local z axis through Load,
 * Drag, Fire, Wait and Reset. The component disables itself in Idle and is re-enabled by a trigger
 * entry or a drag start. A golem entering the trigger is seated on the arm and the arm swings up
 * to 30 degrees. Dragging pulls the arm back with ratchet clicks, and releasing fires it. When the
 * arm passes 48 degrees the payload is launched along the arm's up axis, scaled by pitch. After a
 * one-second wobble the arm resets.
 */
using UnityEngine;

[System.Serializable]
public class Catapult : MonoBehaviour {
	public CatapultState state;
	private Transform shaft;
	private Transform payload;
	public Vector3 cameraOffset;
	public Vector3 lookAtOffset;
	public bool camLookAtOnLoad = true;
	public AudioClip audioFire;
	public AudioClip audioLoad;
	public AudioClip audioLoadStep;
	
	private float pitch;
	private float startWait;
	private OrbitCamera orbitCam;
	private int loadIndex;
	private float lastSound;
	
	public virtual void Start () {
		var nChildren = transform.childCount;
		if(nChildren>=2) shaft = transform.GetChild(0);
		state = CatapultState.Idle;
		orbitCam = FindObjectOfType(typeof(OrbitCamera)) as OrbitCamera;
		enabled = false;
		if(cameraOffset.magnitude==0) {
			cameraOffset = new Vector3(-10,5,15);
			lookAtOffset = new Vector3(10,0,-30);
		}
		var shaftCollider = shaft.GetComponent(typeof(SphereCollider)) as SphereCollider;
		if(shaftCollider) shaftCollider.radius = 4;
	}
	
	public virtual void Update () {
		float transitionSpeed = 0;
		var rotVec = shaft.localEulerAngles;
		
		var doNotStop=true;
		var tempTime = Time.time;
		switch(state){
		case CatapultState.Idle:
		doNotStop=false;
		enabled=false;
		break;
		case CatapultState.Drag:{
		transitionSpeed = Input.GetAxisRaw("Mouse Y");
		
		// The angle is mapped into -180..180. While the mouse moves down, each threshold from 25
		// down to -15 in 5-degree steps plays one click and advances loadIndex, so a drag gives at
		// most nine clicks.
		var tempAngle = rotVec.z;
		if(tempAngle>180) tempAngle-=360;
		if(transitionSpeed<0 && audio){
			Debug.Log(tempAngle);
			switch(loadIndex){
			case 0:
			if(tempAngle<25){
				
				loadIndex ++;
				audio.PlayOneShot(audioLoadStep);
			}
			break;
			case 1:{
			if(tempAngle<20){
				
				loadIndex ++;
				audio.PlayOneShot(audioLoadStep);
			}
			break;
			}
			case 2:{
			if(tempAngle<15){
				
				loadIndex ++;
				audio.PlayOneShot(audioLoadStep);
			}
			break;
			}
			case 3:{
			if(tempAngle<10){
				
				loadIndex ++;
				audio.PlayOneShot(audioLoadStep);
			}
			break;
			}
			case 4:{
			if(tempAngle<5){
				
				loadIndex ++;
				audio.PlayOneShot(audioLoadStep);
			}
			break;
			}
			case 5:{
			if(tempAngle<0){
				
				loadIndex ++;
				audio.PlayOneShot(audioLoadStep);
			}
			break;
			}
			case 6:{
			if(tempAngle<-5){
				
				loadIndex ++;
				audio.PlayOneShot(audioLoadStep);
			}
			break;
			}
			case 7:{
			if(tempAngle<-10){
				
				loadIndex ++;
				audio.PlayOneShot(audioLoadStep);
			}
			break;
			}
			case 8:{
			if(tempAngle<-15){
				
				loadIndex ++;
				audio.PlayOneShot(audioLoadStep);
			}
			break;
			}
			}
		}
		break;
		}
		case CatapultState.Fire:
		// Rotate applies five times these values, so Fire swings at 300 degrees per second, Reset
		// at -100 and Load at 50.
		transitionSpeed = 60*Time.deltaTime;
		break;
		case CatapultState.Reset:
		transitionSpeed = -20*Time.deltaTime;
		break;
		case CatapultState.Load:
		transitionSpeed = 10*Time.deltaTime;
		break;
		case CatapultState.Wait:
		doNotStop=false;
		var waitTime = 1;
		var purrFreq = 10;
		// Wait sets the angle directly: 48 - amp*(1-t)*cos(10πt) - amp/2, a wobble that dies out
		// over one second, with amp = 5*pitch/60. After that second the state moves to Reset.
		var purrAmp = 5*(pitch/60);
		if(Time.time>startWait+waitTime) state = CatapultState.Reset;
		else{
			var elapsedTime = Time.time-startWait;
			var newAngle = 48-purrAmp*((waitTime-elapsedTime)/waitTime)*Mathf.Sin(elapsedTime*Mathf.PI*purrFreq/waitTime+Mathf.PI/2) - purrAmp/2;
			var rot2 = shaft.localEulerAngles;
			rot2.z = newAngle;
			shaft.localEulerAngles = rot2;
		}
		break;
		}
		
		
		if(doNotStop){
		shaft.Rotate(0,0,transitionSpeed*5,Space.Self);
		
		rotVec = shaft.localEulerAngles;
		if(rotVec.z>180) rotVec.z = rotVec.z-360;
		
		
		// Past 48 the arm is pinned at 47. In Fire this is the release point: the fire sound
		// plays, the wait timer starts and the payload launches.
		if(rotVec.z>48){ //stop fire transition
			rotVec.z = 47;
			var rot3 = shaft.localEulerAngles;
			rot3.z = rotVec.z;
			shaft.localEulerAngles = rot3;
			if(state==CatapultState.Fire){
				if(audio&&audioFire) audio.PlayOneShot(audioFire);
				startWait = Time.time;
				state = CatapultState.Wait;
				LaunchPayload();
			}
		}else if(rotVec.z>30 && state==CatapultState.Load){ //stop load transition
			rotVec.z = 30;
			var rot4 = shaft.localEulerAngles;
			rot4.z = rotVec.z;
			shaft.localEulerAngles = rot4;
			state = CatapultState.Idle;
		}else if(rotVec.z<-18){ //stop reset transition
			rotVec.z = -17;
			var rot5 = shaft.localEulerAngles;
			rot5.z = rotVec.z;
			shaft.localEulerAngles = rot5;
			if(state==CatapultState.Reset) state = CatapultState.Idle;
		}
		
		}
		
	}
	
	public virtual void OnTriggerEnter(Collider hObject){

		var golem = hObject.GetComponent(typeof(Golem)) as Golem;
		if(state==CatapultState.Idle||state==CatapultState.Reset||state==CatapultState.Wait){
			if(golem!=null){
				if(!payload||payload==golem.transform){
					if(audio&&audioLoad) audio.PlayOneShot(audioLoad);
					
					payload = hObject.transform;
					hObject.transform.parent = shaft;
					golem.SetState(GolemState.Sit);
					state = CatapultState.Load;
					// The golem sits 6.75 units along the arm's local x and faces the arm's pivot.
					hObject.transform.localPosition = new Vector3(6.75f,0.35f,0);
					hObject.transform.LookAt(shaft.transform.position);
					if(!golem.isEnemy && camLookAtOnLoad && orbitCam){
					// Unlike Cannon, these offsets are added along forward and right, so the view
					// sits in front of the catapult.
					orbitCam.MoveToLookAt(transform.position+transform.forward*cameraOffset.z+transform.right*cameraOffset.x+new Vector3(0,1,0)*cameraOffset.y,
						transform.position+transform.forward*lookAtOffset.z+transform.right*lookAtOffset.x+new Vector3(0,1,0)*lookAtOffset.y);
					}
				}else{
					Debug.Log("Catapult already has a payload!");
					var golemController = hObject.GetComponent(typeof(GolemController)) as GolemController;
					golemController.ReverseMovement();
				}
			}
		}
		// Runs on any trigger entry, even without a golem, so Update runs and disables the
		// component again if the state is still Idle.
		enabled = true;
	}
	
	
	
	public virtual void OnMouseDragBegin(){
		loadIndex = 0;
		state = CatapultState.Drag;
		enabled = true;
	}
	
	public virtual void OnMouseDragEnd(){
		// A drag end outside Drag is ignored, so a release cannot fire from another state.
		if(state==CatapultState.Drag){
			var angle = shaft.localEulerAngles.z;
			if(angle>180) angle-=360;
			// Pitch scales launch speed and has a floor of 0.3; e.g. an arm pulled to -12 gives
			// 1.0, or speed 40, and an angle of 30 gives 0.3.
			pitch = (48-angle)/60;
			if(pitch<0.3f) pitch=0.3f;
			state = CatapultState.Fire;
		}
	}
	
	public virtual void LaunchPayload(){
		
		if(payload){
			payload.parent=null;
			var tarCtrl = payload.GetComponent(typeof(GolemController)) as GolemController;
			if(tarCtrl){
				var golem = tarCtrl.GetComponent(typeof(Golem)) as Golem;
				golem.SetState(GolemState.Fly);
				var spd = 40;
				var newSpd = shaft.up*pitch*spd;
				Debug.Log(newSpd);
				tarCtrl.OverrideVelocity(new Vector3(newSpd.x,newSpd.y,newSpd.z));
			}
			if(orbitCam.target==payload){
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
