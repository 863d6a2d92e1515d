/*
 * Acts as an elemental hazard trigger: while isEnabled, a Golem entering the BoxCollider gets
 * HitObstacle with this element, and any Golem leaving gets LeavingObstacle whether or not the
 * obstacle is enabled. OnSwitch goes through SetState, which switches fire particles or the
 * darkness rotator at once but only records newState and a deadline in stateChange. SlowUpdate,
 * polled once a second, later copies newState into isEnabled and the collider. A disabled hazard
 * therefore keeps hitting for over 1.5 s, while an enable waits only 0.1 s plus the poll interval.
 */
using UnityEngine;

[System.Serializable]
public class Obstacle : StateReporter
{
	public Element elementType;
	public bool isEnabled = true;
	public string gizmoName = "ObstacleFire.png";

	private Vector3 gizmoOffset = new Vector3 (0, 1, 0);
	private Vector3 gizmoSize = new Vector3 (1.5f, 1f, 1.5f);

	bool initialState;
	private float stateChange;
	bool newState;

	override public void Start ()
	{
		initialState = isEnabled;

		SetState (initialState);

		((BoxCollider)transform.GetComponent (typeof(BoxCollider))).enabled = isEnabled;

		// SlowUpdate first runs 0.5 s after Start and then every second, so deadlines round up to
		// a poll. With Start at t=0, a disable at t=3.2 gives stateChange 4.7, and with polls at
		// 3.5, 4.5 and 5.5 the collider turns off at 5.5.
		InvokeRepeating ("SlowUpdate", 0.5f, 1f);

	}

	virtual public void SlowUpdate ()
	{
		if (isEnabled != newState && Time.time > stateChange) {
			isEnabled = newState;
			((BoxCollider)transform.GetComponent (typeof(BoxCollider))).enabled = isEnabled;
		}

		if ((notificationHideTime > 0) && Time.time > hideAt) {
			ShowNotificationMarker (false);
		}
	}

	virtual public void OnTriggerEnter (Collider hObject)
	{
		if (isEnabled) {		
			Golem hero = (Golem)hObject.GetComponent (typeof(Golem));
			if (hero != null) {
				hero.HitObstacle (elementType, transform);
			}
		}
	}

	virtual public void OnTriggerExit (Collider hObject)
	{
		Golem hero = (Golem)hObject.GetComponent (typeof(Golem));
		if (hero != null) {
			hero.LeavingObstacle (elementType, transform);
		}
	}

	// Only for editor
	override public void OnDrawGizmos ()
	{
		if ((int)elementType != -1) {
			Gizmos.color = new Color (1, 0, 0, 0.25f); // Light red
			Gizmos.matrix = transform.localToWorldMatrix;
		
			BoxCollider boxCollider = (BoxCollider)this.gameObject.GetComponent (typeof(BoxCollider));
			if (boxCollider) {
				Gizmos.DrawIcon (transform.position + boxCollider.center + new Vector3 (0f, 0.5f, 0f), gizmoName, true);			
				if (elementType != Element.Crystal) {	
					Gizmos.DrawCube (boxCollider.center, boxCollider.size);
				}
				Gizmos.color = new Color (1, 0, 0, 1); // Red
				Gizmos.DrawWireCube (boxCollider.center, boxCollider.size);
			}
		}
	}

	virtual public void SetState (bool state)
	{
		if (state == false) {
			newState = state;
			// Disable delay
			stateChange = Time.time + 1.5f;
		} else {
			newState = state;
			// Enable delay
			stateChange = Time.time + 0.1f;
		}

		switch (elementType) {
			case Element.Fire:
				foreach (ParticleEmitter child in transform.GetComponentsInChildren(typeof(ParticleEmitter))) {
					child.emit = state;
				}
	
				foreach (ParticleSystem child in transform.GetComponentsInChildren(typeof(ParticleSystem))) {
					child.enableEmission = state;
				}
				
				break;
	
			case Element.Darkness:	
				if (this.gameObject.GetComponentInChildren (typeof(ObjectRotator))) {
					((ObjectRotator)(this.gameObject.GetComponentInChildren (typeof(ObjectRotator)))).enabled = state;
				}
				break;
		}
	}

	// The new Condition has been fulfilled
	virtual public void OnSwitch (Vector3 qualifier)
	{		
		// Nonzero x picks the opposite of the state captured in Start and zero restores that
		// state, so repeating the same qualifier changes nothing.
		if (qualifier.x != 0)
			SetState (!initialState);
		else
			SetState (initialState);

		if (notify)
			ShowNotificationMarker (true);
	}
}
