/*
 * Parents any Golem entering the trigger to this object so it moves with it, and returns it to the
 * scene root on exit.
 */
using System;
using UnityEngine;

[Serializable]
public  class MovingPlatformParent : MonoBehaviour
{
	    public virtual void  Start (){}
            public virtual void  OnTriggerEnter ( Collider hObject  ){
	Golem golem = (Golem)hObject.GetComponent(typeof(Golem));
	
	if (golem != null)
	{
		golem.transform.parent = transform;
	}
}
            public virtual void  OnTriggerExit ( Collider hObject  ){
	Golem golem = (Golem)hObject.GetComponent(typeof(Golem));
	
	if (golem != null)
	{
		golem.transform.parent = null;
	}
}
}
