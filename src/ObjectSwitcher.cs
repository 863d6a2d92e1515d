/*
 * Shows onTargets and hides offTargets while activated, and the reverse otherwise, applying this
 * at Start and on each OnSwitch.
 */
using System;
using UnityEngine;

[Serializable]
public  class ObjectSwitcher : MonoBehaviour
{
	    public Transform[] onTargets ;
            public Transform[] offTargets ;
            public bool activated ;
            public bool canReverse  = true;
            public virtual void  Start (){
	ToggleObjects();
}
		
		//This method will be called by a sender!
            public virtual void  OnSwitch ( Vector3 @params  ){
	// Non-zero x means on; with canReverse false an off signal is ignored, so targets that are on
	// stay on.
	bool result = @params.x != 0;
	if (!result && !canReverse)
		return;
	if (activated != result)
		activated = result;
	ToggleObjects();
}
		
            public virtual void  ToggleObjects (){
	foreach (Transform target in onTargets)
	{
		target.gameObject.active = activated;
	}
	foreach (Transform target in offTargets)
	{
		target.gameObject.active = !activated;
	}
}
}
