/*
 * Scales an object in or out and turns it toward the OrbitCamera's camera in every LateUpdate.
 * OnEnable starts a grow that takes 0.5 s. Hide starts a shrink that takes about 0.33 s and
 * deactivates the object 1 s later. Awake swaps the texture of an AltarNotification child for its
 * localized version.
 */
using System;
using UnityEngine;

[Serializable]
public class Billboard : MonoBehaviour {

	public Transform cam;
    public Vector3 targetScale;

    private bool hide;	//not show anything
    private float startTime;

    public virtual void Start ()
	{
        OrbitCamera cameraScript = (OrbitCamera)FindObjectOfType(typeof(OrbitCamera));
        if (cameraScript)
        {
            cam = cameraScript.cam.transform;
        }
    }

    public virtual void Awake()
    {
        Localize();
    }
	
	public virtual void LateUpdate () {
        float delta = Time.time -startTime;
        float scale = 1;
        // Scale is clamped to the range 0 to 1, so 0.25 s after OnEnable the scale is 0.5.
        if (hide)
            scale = 1 - delta*3;
        else
            scale = delta*2;
        if (scale > 1)
            scale = 1;
        else if (scale < 0)
            scale = 0;
        transform.localScale = new Vector3(scale, scale, scale);
		transform.LookAt(cam);
	}

    public virtual void OnEnable()
    {
        hide = false;
        startTime = Time.time;
    }

    public virtual void Hide()
    {
        // A repeated Hide is ignored, so the delayed disable is scheduled only once.
        if (!hide)
        {
            hide = true;
            startTime = Time.time;
            Invoke("DelayedDisable", 1);
        }
    }

    public virtual void DelayedDisable()
    {
        gameObject.SetActiveRecursively(false);
    }

    private void Localize()
    {
        Transform altarNotification = transform.Find("AltarNotification");
        if( altarNotification)
        {
            altarNotification.renderer.material.color = new Color(1,1,1,1);
            altarNotification.renderer.material.mainTexture = Localization.LocalizeImage((Texture2D)altarNotification.renderer.material.mainTexture);
        }
    }
}
