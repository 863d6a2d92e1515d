/*
 * Spins the object by frequency degrees per second around each axis while activated, and stops
 * updating while off screen.
 */
using System;
using UnityEngine;

[Serializable]
public  class ObjectRotator : MonoBehaviour
{
	    public Vector3 frequency  = new Vector3(0, 0, 45f);
            public bool activated  = true;
            public virtual void  Update (){
	if (activated)
		transform.Rotate(frequency*Time.deltaTime);
}

            // Only run while on screen.
            public virtual void  OnBecameVisible (){
	enabled = true;
}

            // Only run while on screen.
            public virtual void  OnBecameInvisible (){
	enabled = false;
}

            public virtual void  OnSwitch ( Vector3 @params  ){
	// Any non-zero x turns the spin on; zero turns it off.
	activated = @params.x != 0;
}
}
