/*
 * Handles gameplay mouse and touch input each frame. Escape, the Menu key, or a press and release
 * both in the bottom-right corner toggle the pause menu. While the left button is held, the code
 * finds the placed registered golem nearest the cursor on screen and brightens it. On press it
 * picks a drag target from that golem or from a loaded catapult or cannon hit by a raycast, and
 * broadcasts OnMouseDragBegin to it. On release it sends OnMouseDragEnd and pops balloons under
 * the cursor. Golems arrive through RegisterNewGolem, and Start must find the OrbitCamera before
 * Update uses cam.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class InputHandler : MonoBehaviour {
	
	public Transform inGameMenu;
	public GUITexture pauseButton;
	public Texture2D playTexture;
	public Texture2D pauseTexture;
	public bool controlsActive = true;
	
	/// <summary>
	/// Holds only non-enemy golems, and nothing stops the same golem from being added twice.
	/// </summary>
	private List<Golem> golems = new List<Golem>(); //registered golems to check for nearby for camera targeting;
	
	private Transform cam;
	private OrbitCamera camObj;
	/// <summary>
	/// Set on button press and cleared by StopDrag; it gets both the drag-begin and the drag-end
	/// messages.
	/// </summary>
	private Transform target; // what object is currently being clicked on?
	private bool testBit;
	private float lastClick = 0;
	/// <summary>
	/// While the button is held and this is set, the nearest-golem highlighting is not recomputed.
	/// </summary>
	private Transform lastSelectedGolem = null;
	/// <summary>
	/// RaycastButtonUp pops balloons only when the release comes within one second of this time.
	/// </summary>
	private float lastButtonDown = 0;

	private LevelStateMachine levelState;
	
	private bool mouseDown = false; //true if we have left mouse button down
	private Vector3 mouseDownOn; //2d point (x,y) on screen where we had begun pressing mouse button
	
	private float multiDist;
	private float multiDelta0;
	private float multiDelta1;
	
	/// <summary>
	/// Set when a press lands in the pause corner and cleared on every release, so the menu toggles
	/// only when both press and release are in the corner.
	/// </summary>
	private bool mouseDownOnMenu = false;
	
	private MiniBar miniBar;
	
	/// <summary>
	/// The collider transform of the last loaded catapult or cannon the raycast hit; it is never
	/// cleared in this class.
	/// </summary>
	private Transform target2;
	
	public void Start () {
		camObj = (OrbitCamera)FindObjectOfType(typeof(OrbitCamera));
		// If no OrbitCamera exists, cam stays null.
		if (camObj) cam = camObj.cam.transform;
		levelState = (LevelStateMachine)FindObjectOfType(typeof(LevelStateMachine));
		miniBar = (MiniBar)FindObjectOfType(typeof(MiniBar));
	}
	
	public void Awake() {
		Localize();
	}
	
	public void Update () {
		if (controlsActive)
			if (Input.GetKeyDown(KeyCode.Menu) || Input.GetKeyDown(KeyCode.Escape))
				ToggleMenu();
		// Scales an 800-pixel-wide layout; at a width of 1600, aspect is 2, so the corner region
		// is x above 1400 and y below 200.
		float aspect = Screen.width/800f;
		
		// Runs even when controlsActive is false; it needs only the pause button to be enabled.
		if (Input.GetMouseButtonUp(0) && pauseButton.enabled) {
			if (Input.mousePosition.x > Screen.width-100*aspect)
				if (Input.mousePosition.y < 100*aspect) 
					if (mouseDownOnMenu) ToggleMenu();
			mouseDownOnMenu = false;
		}	
		
		if (Input.GetMouseButton(0) && controlsActive) {
			testBit = false;
			Vector3 mPos = new Vector3(Input.mousePosition.x,Input.mousePosition.y,Input.mousePosition.z);
			Transform hObject = null; //nearest golems
			// The large start value lets the first placed golem always win; the screen width then
			// serves as the distance scale.
			float hDist = 100000;
			float hScreen = Screen.width;
			
			//highlight closest golems
			if (!mouseDown || !lastSelectedGolem) {
			foreach (Golem golem in golems) { //for each registered golem
				if (golem) if (golem.state != GolemState.Idle) { //only placed
				// Raised 0.4 units so the distance is measured to a point above the golem's
				// origin.
				Vector3 g0Pos = cam.camera.WorldToScreenPoint(golem.transform.position + new Vector3(0,0.4f,0)); //golem position on screen
				Vector3 dist = g0Pos-mPos;
				dist.z = 0;
				if (dist.magnitude < hDist) {
					hDist = dist.magnitude;
					hObject = golem.transform;
					}
				}
			}
			
			//changing colors
			foreach (Golem golem in golems) {
				if (golem.mesh)
				if (golem.transform == hObject && hDist < hScreen/5) {
				// With a width of 800 the highlight radius is 160 pixels; a golem 40 pixels away
				// gets (1 - 40/160) * 0.7 = 0.525, giving a grey of 0.725, while every other golem
				// is reset to 0.2.
				float distFactor = (1-hDist/(hScreen/5))*0.7f;
				golem.mesh.renderer.material.color = new Color(0.2f+distFactor,0.2f+distFactor,0.2f+distFactor,1);
					}
				else {
				golem.mesh.renderer.material.color = new Color(0.2f,0.2f,0.2f,1);
					}
			}
			}
			
			
			// A press with two or more touches does not start a drag.
			if (Input.GetMouseButtonDown(0) && Input.touchCount<2) {				
				if (Input.mousePosition.x > Screen.width-100*aspect)
					if (Input.mousePosition.y < 100*aspect) 
						mouseDownOnMenu = true;
				
				lastButtonDown = Time.time;
				mouseDown = true;
				mouseDownOn = mPos;
				
				if (hObject)
				if (hDist < hScreen) {
				target = hObject;
				testBit = true;
				}
								
				
				// Keeps the golem candidate aside and clears target, so that only
				// RaycastButtonDown can set it for the launcher check.
				Transform target0;
				target0 = target;
				target = null;
				
				RaycastButtonDown();
				
				// A launcher hit on this press wins unless it is no closer on screen than the
				// nearest golem and the camera is orbiting; in that case the golem is restored.
				if (target && target2)
				{
				
					Vector3 target2ScreenPos = cam.camera.WorldToScreenPoint(target2.position); //golem position on screen
					Vector3 dist2 = target2ScreenPos-mPos;
					dist2.z = 0;
					if (dist2.magnitude >= hDist)
						if (camObj.cameraState == CameraState.Orbit) target = target0;
				}
				else if (target0) target = target0;
				
				if (target) {
					target.BroadcastMessage("OnMouseDragBegin",null,SendMessageOptions.DontRequireReceiver);
					lastClick = Time.time;
				}
			} //mouse down events
		}
		else {
		
		// Ends the drag before checking for balloons, so the drag target is cleared even if the
		// raycast pops something.
		if (mouseDown) {
			StopDrag();
			RaycastButtonUp();
		}
		} //mouse button up events
		
		
	}
	
	/// <summary>
	/// Uses the InGameMenu component's enabled flag as the pause state: pausing mutes all audio,
	/// and resuming restores volume 1 only when audioOn is set.
	/// </summary>
	public void ToggleMenu() {
		
			if (!inGameMenu.GetComponent<InGameMenu>().enabled) {
				inGameMenu.GetComponent<InGameMenu>().enabled = true;
				levelState.Pause(true);
				if (pauseButton) pauseButton.texture = playTexture;
				if (miniBar) miniBar.state = 0;
				pauseButton.enabled = false;
				AudioListener.volume = 0;
			}
			else {
				inGameMenu.GetComponent<InGameMenu>().enabled = false;
				levelState.Pause(false);
				if (pauseButton) pauseButton.texture = pauseTexture;
				pauseButton.enabled = true;
				if (levelState.main.audioOn) AudioListener.volume = 1; else AudioListener.volume = 0;
		}
		MiniBar mBar = (MiniBar)FindObjectOfType(typeof(MiniBar));
		// The MiniBar texture is shown only while the menu is closed.
		if (mBar) mBar.guiTexture.enabled = !inGameMenu.GetComponent<InGameMenu>().enabled;
	}
	
	/// <summary>
	/// Several hits along the ray can match, and each later one overwrites target and target2. A
	/// MouseTarget of type Catapult sends the check to the parent's Catapult, then its Cannon; a
	/// collider with no MouseTarget is checked itself.
	/// </summary>
	public void RaycastButtonDown() {
		Ray ray = cam.camera.ScreenPointToRay(Input.mousePosition);
		RaycastHit[] hitObjects = Physics.RaycastAll(ray);
		if (hitObjects.Length > 0)
		{			
			foreach (RaycastHit hit in hitObjects)
			{
				if (hit.collider.transform.GetComponent<MouseTarget>()) {
					MouseTarget mT = hit.collider.transform.GetComponent<MouseTarget>();
					switch(mT.targetType) {
					case MouseTargetType.None:
						break;
					case MouseTargetType.Catapult:
						Catapult catapult = hit.collider.transform.parent.GetComponent<Catapult>();
						if (catapult!=null && catapult.IsLoaded()) {
								target2 = hit.collider.transform;
								target = hit.collider.transform.parent;
						} else {
							Cannon cannon = hit.collider.transform.parent.GetComponent<Cannon>();
							if (cannon!=null) {
							if (cannon.IsLoaded()) {
								target2 = hit.collider.transform;
								target = hit.collider.transform.parent;
							}
							}
						}
						break;
					}
				} else {
				// if some cannon/catapult hit - then this is target2 - closest to mouse object for camera targeting
					Catapult cat = hit.collider.transform.GetComponent<Catapult>();
					if (cat) {
						if (cat.IsLoaded()) {
							target2 = hit.collider.transform;
							target = hit.collider.transform;
						}
					}
					Cannon canon = hit.collider.transform.GetComponent<Cannon>();
					if (canon) {
						if (canon.IsLoaded()) {
							target2 = hit.collider.transform;
							target = hit.collider.transform;
						}
					}
				}
			}
		}
	}
	
	public void RaycastButtonUp() {
		Ray ray = cam.camera.ScreenPointToRay(Input.mousePosition);
		RaycastHit[] hitObjects = Physics.RaycastAll(ray);
		if (hitObjects.Length > 0)
		{			
			foreach (RaycastHit hit in hitObjects)
			{
				if (hit.collider.transform.GetComponent<MouseTarget>()) {
					MouseTarget mT = hit.collider.transform.GetComponent<MouseTarget>();
					switch(mT.targetType) {
					case MouseTargetType.Balloons:
						// Pops balloons only within one second of the press, so a long hold over
						// them does nothing.
						if (Time.time < lastButtonDown+1) //balloons were intended to be clicked to IF they were this close to camera
						if (hit.collider.gameObject.GetComponent<Balloons>())
							hit.collider.gameObject.GetComponent<Balloons>().Pop();
						break;
					}
				}
			}
		}
	}
	
	public void StopDrag() {
		mouseDown = false;
		if (target) {
			target.BroadcastMessage("OnMouseDragEnd",null,SendMessageOptions.DontRequireReceiver);
			target = null;
		}
	}
	
	/// <summary>
	/// True when the cursor lies in the outer tenth of any edge; at a width of 1000 that means x
	/// below 100 or above 900.
	/// </summary>
	public bool CursorInBorder() {
		float threshold = 0.1f;
		Vector3 mPos = new Vector3(Input.mousePosition.x,Input.mousePosition.y,Input.mousePosition.z);
		int screenX = Screen.width;
		int screenY = Screen.height;
		bool result = false;
		if (mPos.x < screenX*threshold || mPos.x > screenX*(1-threshold)) result = true; 
		if (mPos.y < screenY*threshold || mPos.y > screenY*(1-threshold)) result = true;
		return result;
	}
	
	public void RegisterNewGolem(Transform hObject) {
		Golem golem = hObject.GetComponent<Golem>();
		if (golem) if (!golem.isEnemy) golems.Add(golem);
	}	

	public void RegisterSelectedGolem(Transform hObject) {	
		if (hObject) lastSelectedGolem = hObject;		
	}	
	
	public void RegisterRespawnGolem(Transform hObject) {
		// When the respawned golem is the last one selected, its GolemController makes it the
		// camera target again.
		if (hObject == lastSelectedGolem) {
			GolemController gController = hObject.GetComponent<GolemController>();
			gController.SetAsCameraTarget0();
		}
	}	
	
	public void RegisterNewOrbitPoint(Transform hObject) {
	}
	

	
	void Localize() {
		LocalizeTextures();
		LocalizeGUIStyles();
	}
	
	void LocalizeTextures() {
		playTexture = Localization.LocalizeImage(playTexture);
		pauseTexture = Localization.LocalizeImage(pauseTexture);
	}
	
	void LocalizeGUIStyles() {
	}
	
}
