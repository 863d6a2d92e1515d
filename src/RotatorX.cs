using UnityEngine;

/// <summary>
/// Swings the object about its local X axis, between its rotation at Start and that rotation turned
/// by rotXAxis degrees. OnSwitch picks the target from param.x. Update then slerps from the
/// rotation at the last switch toward that target, waiting for delay when switching on, and can
/// reverse once on its own after reverseAfter seconds. The component stays enabled, and Update does
/// nothing while canUpdate is false.
/// </summary>
public class RotatorX : StateReporter {
	public float rotXAxis = 90;
	public float speed = 0.1f;
	public bool activated;
	public float reverseAfter;
	public float delay;
	public bool canReverse = true;
	private Vector3 rotation;
	private Quaternion startRotation;
	private Quaternion endRotation;
	private Quaternion lastRotation;
	private float lastSwitch;
	bool canUpdate;
	bool isReversing;
	float nextReverse;
	
	/// <summary>
	/// Fraction of the full swing left at the last switch; smaller values shorten the slerp in
	/// proportion.
	/// </summary>
	float scale = 1;
	
	public override void Start() {
		rotation = new Vector3(rotXAxis, 0, 0);
		startRotation = transform.localRotation;
		endRotation = Quaternion.Euler(startRotation.eulerAngles + rotation);
		
		lastRotation = startRotation;
		lastSwitch = Time.time;
		
		canUpdate = activated;
		
		// The first automatic reverse is due reverseAfter + delay seconds after start.
		nextReverse = Time.time + reverseAfter + delay;
		
		base.Start();
	}
	
	void Update() {
		if(canUpdate) {
		  float elapsedTime = Time.time - lastSwitch;
			
		  // delay holds back only the move toward endRotation.
		  if(activated)
			elapsedTime = elapsedTime - delay;
			
		  if(elapsedTime > 0) {
		    // The fraction is clamped to 1. Speed 0.1 with scale 1 completes in 10.1 s, and with
		    // scale 0.25 in 0.26 / 0.1 = 2.6 s.
		    float tmpSpeed = Mathf.Min(elapsedTime * speed / (scale + 0.01f), 1);
		    if(activated)
			  transform.localRotation = Quaternion.Slerp(lastRotation, endRotation, tmpSpeed);
		     else
			  transform.localRotation = Quaternion.Slerp(lastRotation, startRotation, tmpSpeed);
			  
		    // Reverses once after the deadline. isReversing keeps it from toggling again until
		    // OnSwitch clears it, and scale 1 gives the return the full duration.
		    if(!isReversing && reverseAfter > 0 && Time.time > nextReverse) {
				scale = 1;
				lastRotation = transform.localRotation;
				lastSwitch = Time.time;
				isReversing = true;
				activated = !activated;
				ShowNotificationMarker(false);
			}
		    
			if(notificationHideTime > 0 && Time.time > hideAt) {
				ShowNotificationMarker(false);
			}
		  }
		}
	}
	
	/// <summary>
	/// A nonzero param.x means on; switching off is refused when canReverse is false.
	/// </summary>
	public void OnSwitch(Vector3 param) {
		bool newState = param.x != 0.0f ? true : false;
		
		if(!newState && !canReverse)
			return;
		
		if(activated != newState) {
		  canUpdate = true;
		  isReversing = false;
		  lastSwitch = Time.time;
		  activated = newState;
		  lastRotation = transform.localRotation;
		  
		  // Remaining fraction of the path: with 60 of 90 degrees done it is 1 - 0.67 ≈ 0.33
		  // toward endRotation, or 0.67 back toward startRotation.
		  if(activated)
				scale = 1 - Mathf.Abs(Quaternion.Angle(lastRotation, startRotation) / Quaternion.Angle(endRotation, startRotation));
		  else
				scale = Mathf.Abs(Quaternion.Angle(lastRotation, startRotation) / Quaternion.Angle(endRotation, startRotation));
			
		  if(notify)
			ShowNotificationMarker(true);
		}
		
		// Every call, even one repeating the current state, postpones the automatic reverse.
		if(reverseAfter > 0) {
			nextReverse = Time.time + reverseAfter + delay;
		}
	}
	
	public override void OnDrawGizmos() {
		Vector3 euler = transform.eulerAngles;
		float x = 0;
		float y = 0;
		float z = 0;
		float a = 0;
		float r = 1.65f;
		float t = 0;
		Vector3 start = new Vector3();
		Vector3 end = new Vector3();
		
		x = euler.x;
		z = rotXAxis;
		
		// Editor arc: 10 green segments of radius 1.45 at height 0.5 spanning -rotXAxis degrees,
		// starting at 180 when the value is negative, plus two arrowhead lines at the end.
		if(Mathf.Abs(z) > 0) {
			r = 1.45f;
			
			t = 0;
			if(z < 0)
				t = 180;
	
			Gizmos.matrix = transform.localToWorldMatrix;
			Gizmos.color = new Color(0, 1, 0, 1);
	
			for(int i = 0; i < 10; i++) {
				a = ((0-z) / 10 * (float)i + t)/180*Mathf.PI;
				y = ((0-z) / 10 * ((float)i+1) + t)/180*Mathf.PI;
				
				start = new Vector3(r * Mathf.Cos(a), 0.5f, r * Mathf.Sin(a));
				end = new Vector3(r * Mathf.Cos(y), 0.5f, r * Mathf.Sin(y));
				Gizmos.DrawLine(start, end);
			}
			
			Vector3 lastPos = start;
			Gizmos.DrawLine(end, lastPos + lastPos * 0.15f);
			Gizmos.DrawLine(end, lastPos - lastPos * 0.15f);
		}
	}
}
