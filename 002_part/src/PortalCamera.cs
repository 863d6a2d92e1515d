using UnityEngine;

[System.Serializable]
public class PortalCamera : MonoBehaviour {
	public Transform cam;
	public Transform portalEntrance;
	
	/// <summary>
	/// Empty override with no start-up work.
	/// </summary>
	public override void Start () {
	
	}
	
	public override void Update () {
		// Adds 180 degrees of yaw so the portal view looks back out of the exit; cam,
		// portalEntrance and a parent transform must all be set, or Update throws every frame.
		transform.rotation =
			Quaternion.Euler(cam.eulerAngles -
				portalEntrance.eulerAngles +
					transform.parent.eulerAngles +
						new Vector3(0,180,0));
	}
}
