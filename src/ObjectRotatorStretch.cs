/*
 * Spins the object like ObjectRotator and stretches its x and y scale as its z angle changes,
 * skipping updates while off screen.
 */
using System;
using UnityEngine;

[Serializable]
public  class ObjectRotatorStretch : MonoBehaviour
{
	    public Vector3 frequency  = new Vector3(0, 0, 45f);
            public virtual void  Update (){
	transform.Rotate(frequency*Time.deltaTime);
	// Overwrites the scale every frame: at 0° y is 1.5 and x is 1.0; at 90° y is 1.0 and x is 1.5.
	float stretch = 1f+0.5f*Mathf.Cos(transform.eulerAngles.z*Mathf.PI/180);
	Vector3 scale = transform.localScale;
	scale.y = stretch;
	transform.localScale = scale;
	stretch = 1f+0.5f*Mathf.Sin(transform.eulerAngles.z*Mathf.PI/180);
	scale = transform.localScale;
	scale.x = stretch;
	transform.localScale = scale;
}

            // Only run while on screen.
            public virtual void  OnBecameVisible (){
	enabled = true;
}

            // Only run while on screen.
            public virtual void  OnBecameInvisible (){
	enabled = false;
}
}
