/*
 * Makes this object the sun source for the SunShafts effect on the orbit camera, if the camera and
 * effect are found at start.
 */
using UnityEngine;

public class GodraySource : MonoBehaviour {
	void Start () {
		OrbitCamera camControl = (OrbitCamera)UnityEngine.Object.FindObjectOfType(typeof(OrbitCamera));
		if (camControl && camControl.cam && camControl.cam.GetComponent(typeof(SunShafts))) {
			((SunShafts)camControl.cam.GetComponent(typeof(SunShafts))).sunTransform = this.transform;
		}
	}

	void Main () {
	}
}
