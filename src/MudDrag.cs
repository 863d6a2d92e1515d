/*
 * While a GolemController stays in the trigger, pushes it backward along its own facing with force
 * 15 each physics step.
 */
using System;
using UnityEngine;

[Serializable]
public  class MudDrag : MonoBehaviour
{
	    public virtual void  OnTriggerEnter ( Collider other  ){
}
            public virtual void  OnTriggerStay ( Collider other  ){
	GolemController golem = (GolemController)other.GetComponent(typeof(GolemController));
	if (golem != null)
	{
	    golem.AddForce(-golem.transform.forward*15);
	}
}
}
