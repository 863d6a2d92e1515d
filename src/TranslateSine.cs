using UnityEngine;

/// <summary>
/// Position oscillates around the position captured at Start while the component is enabled, the
/// moving counterpart of RotateSine; frequency is in radians per second, phase in degrees. When
/// disabled the object stays where the last frame left it.
/// </summary>
[System.Serializable]
public class TranslateSine : MonoBehaviour {
	public Vector3 amplitude = new Vector3();
	public Vector3 frequency = new Vector3();
	public Vector3 phase = new Vector3();
	public bool isLocal = true;
	
	private Vector3 p0;
	private Vector3 dp;
	
	public virtual void Start () {
		if(isLocal)
			p0 = transform.localPosition;
		else
			p0 = transform.position;
	}
	
	public virtual void Update () {
		dp.x = amplitude.x * Mathf.Sin(Time.time * frequency.x + phase.x/180*Mathf.PI);
		dp.y = amplitude.y * Mathf.Sin(Time.time * frequency.y + phase.y/180*Mathf.PI);
		dp.z = amplitude.z * Mathf.Sin(Time.time * frequency.z + phase.z/180*Mathf.PI);
		
		if(isLocal)
			transform.localPosition = p0 + dp;
		else
			transform.position = p0 + dp;
	}
}
