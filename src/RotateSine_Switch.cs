/*
 * Applies the same per-axis sine rocking around the rotation read in Start, but only while
 * canUpdate is true. canUpdate is set at start when activated is set, or when OnSwitch receives a
 * state different from the current one.
 */
using UnityEngine;

public class RotateSine_Switch : MonoBehaviour {
	public Vector3 amplitude = new Vector3();
	public Vector3 frequency = new Vector3();
	public Vector3 phase = new Vector3();
	public bool isLocal = true;
	public bool activated;
	public float reverseAfter;
	
	bool canUpdate;
	private Vector3 r0;
	private Vector3 dr;
	private float lastSwitch;
	
	void Start () {
		// Objects set to activated rock from the first frame.
		canUpdate = activated;
		
		if(isLocal)
			r0 = transform.localRotation.eulerAngles;
		else
			r0 = transform.rotation.eulerAngles;
	}
	
	void Update () {
		if(canUpdate) {
		  float elapsedTime = Time.time - lastSwitch;
		  
		  // Offsets use absolute Time.time rather than time since the switch, so the swing resumes
		  // at whatever phase the clock gives.
		  dr.x = amplitude.x * Mathf.Sin(Time.time * frequency.x + phase.x/180*Mathf.PI);
		  dr.y = amplitude.y * Mathf.Sin(Time.time * frequency.y + phase.y/180*Mathf.PI);
		  dr.z = amplitude.z * Mathf.Sin(Time.time * frequency.z + phase.z/180*Mathf.PI);
		  
		  if(isLocal)
			  transform.localRotation = Quaternion.Euler((r0 + dr));
		  else
			  transform.rotation = Quaternion.Euler((r0 + dr));
		}
		
	}
	
	public void OnSwitch(Vector3 param) {
		// A nonzero param.x means on and zero means off; a call repeating the current state
		// changes nothing.
		bool newState = param.x != 0.0f ? true : false;
		
		if(activated != newState) {
			// Any change, on or off, sets canUpdate, and nothing here clears it, so once started
			// the rocking continues.
			enabled = true;
		    canUpdate = true;
		    lastSwitch = Time.time;
		    activated = newState;
		}
	}
}
