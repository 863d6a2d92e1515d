/*
 * Each frame, sets this object's rotation from cam's Euler angles minus portalEntrance's, plus its
 * parent's and a half turn on y.
 */
using UnityEngine;

[System.Serializable]
public class PortalCamera : MonoBehaviour {
	public Transform cam;
	public Transform portalEntrance;
	
	/// <summary>
	/// Empty, with no start-up work.
	/// </summary>
	public virtual void Start () {
	
	}
	
	public virtual void Update () {
		transform.rotation =
			Quaternion.Euler(cam.eulerAngles -
				portalEntrance.eulerAngles +
					transform.parent.eulerAngles +
						new Vector3(0,180,0));
	}
}
