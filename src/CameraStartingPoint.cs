/*
 * Takes over the OrbitCamera shortly after the level starts. After 0.1 s it places the camera
 * here, looking at lookAtPoint, in state 3. After delay seconds it switches to state 2, with the
 * transition start set 3*damping seconds ahead.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraStartingPoint : MonoBehaviour
{
	public OrbitCamera orbitCam;
	public Transform lookAtPoint;
	public float delay;
    public float damping = 2;

	public CameraStartingPoint()
	{
		delay = 1;
        damping = 2;
	}

	public virtual void Start () {
		orbitCam = (OrbitCamera)FindObjectOfType(typeof(OrbitCamera));
		Invoke ("OverrideStartingPoint", 0.1f);
	}

	public virtual void OverrideStartingPoint()
	{
		orbitCam.fixedPosition = transform.position;
		orbitCam.fixedLookAt = lookAtPoint.position;
        orbitCam.currentLookAt = orbitCam.fixedLookAt;
		orbitCam.cam.position = transform.position;
		orbitCam.cam.LookAt(lookAtPoint.position);
		orbitCam.cameraState = 3;
        // The transition speed is 7 times damping, so the default damping of 2 gives 14.
        orbitCam.transitionSpeed = (5+2) * damping;

        if (delay > 0)
            Invoke("TransitionBack", delay);
        else
            TransitionBack();
	}

	public virtual void TransitionBack()
	{
        // With the default damping of 2, the transition starts 6 s after this call.
        orbitCam.transitionBegin = Time.time + 3*damping;
        orbitCam.cameraState = 2;
	}

	
	

}
