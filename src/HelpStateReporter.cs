/*
 * Spawns a notification marker from a resource when helpNotify is set, places it at this object's
 * position plus an offset, and switches the marker's mesh renderers on or off on request. Showing
 * the marker sets a hide deadline in helpHideAt and plays the level's notification sound;
 * OnTriggerEnter does nothing here and is left for subclasses.
 */
using UnityEngine;

[System.Serializable]
public class HelpStateReporter : MonoBehaviour
{
	public bool helpNotify;
	
	public float helpNotificationHideTime = 3.0f;
	
	public string helpNotificationResourcePath = "Exclamation";
	public Vector3 helpNotifyMarkerOffset = new Vector3(0, 0, 0);
	
	private GameObject helpNotificationMarker;
	private bool helpNotificationMarkerIsVisible;
	private LevelStateMachine lvStateMachine;
	
	protected float helpHideAt;
	
	public virtual void Awake() {
		if(helpNotify) {
			helpNotificationMarker = (GameObject)GameObject.Instantiate(Resources.Load(helpNotificationResourcePath, typeof(GameObject)));
		
			helpNotificationMarker.transform.localPosition = transform.position + helpNotifyMarkerOffset;
			// This runs in Awake, before Start has looked up the level state machine, so hiding
			// the marker here never plays a sound.
			ShowHelpMarker(false);
		}
	}
	
	public virtual void OnDestroy() {
		if(helpNotify && (helpNotificationMarker!=null)) {
			GameObject.Destroy(helpNotificationMarker);
		}
	}
	
	public virtual void Start() {
		if(helpNotify) {
			lvStateMachine = (LevelStateMachine)GameObject.FindObjectOfType(typeof(LevelStateMachine));
		}
	}

	public virtual void OnTriggerEnter(Collider other) {}
	
	/* This function handles when the marker should or should not be present
	 */
	public virtual void ShowHelpMarker(bool visible) {
		if(helpNotify) {
			var renderers = helpNotificationMarker.GetComponentsInChildren(typeof(MeshRenderer));
			for(var i = 0; i<renderers.Length; i++) {
				var rnd = (MeshRenderer)renderers[i];
				rnd.enabled = visible;
			}
			
			if(visible) {
				//Update fields to get the marker to disappear automatically after some times
				helpNotificationMarkerIsVisible = true;
				// A hide time of zero or less leaves helpHideAt unchanged; with 3 seconds at
				// Time.time 10 the deadline becomes 13.
				if(helpNotificationHideTime>0)
					helpHideAt = Time.time+helpNotificationHideTime;
				
				if(lvStateMachine!=null)
					lvStateMachine.gameObject.audio.PlayOneShot(lvStateMachine.notificationFX);
			}
		}
	}
}
