/*
 * Rocks an object around the rotation it had at Start. Each frame it adds a sine offset to each
 * Euler axis, in local or world space as isLocal says. Amplitude is in degrees, frequency in
 * radians per second, and phase in degrees, which Update converts to radians.
 */
using UnityEngine;

public class RotateSine : MonoBehaviour {
	public Vector3 amplitude = new Vector3();
	public Vector3 frequency = new Vector3();
	public Vector3 phase = new Vector3();
	public bool isLocal = true;
	
	private Vector3 r0;
	private Vector3 dr;
	
	void Start () {
		if(isLocal)
			r0 = transform.localRotation.eulerAngles;
		else
			r0 = transform.rotation.eulerAngles;
	}
	
	void Update () {
		// At Time.time 0, a phase of 90 starts that axis at its full amplitude, since sin(π/2) =
		// 1.
		dr.x = amplitude.x * Mathf.Sin(Time.time * frequency.x + phase.x/180*Mathf.PI);
		dr.y = amplitude.y * Mathf.Sin(Time.time * frequency.y + phase.y/180*Mathf.PI);
		dr.z = amplitude.z * Mathf.Sin(Time.time * frequency.z + phase.z/180*Mathf.PI);
		
		if(isLocal)
			transform.localRotation = Quaternion.Euler((r0 + dr));
		else
			transform.rotation = Quaternion.Euler((r0 + dr));
	}
}
