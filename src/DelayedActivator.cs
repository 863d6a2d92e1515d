/*
 * Acts on the first OnSwitch message only, since activated is never reset. It keeps x != 0 as the
 * signal and, after delay seconds, sends SetActive with that signal to its own GameObject.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DelayedActivator : MonoBehaviour {
	
	public float delay;
	private bool activated;
	
	private bool switchSignal;
	
	public DelayedActivator()
	{
		delay = 1.0f;
	}
		
    //algo ha hecho trigger con este switch
    public void OnSwitch(Vector3 @params) {
		bool sig = (@params.x==0 ? false : true);
		if(!activated)
		{
			activated = true;
			switchSignal = sig;		
			Invoke("DelayedActivate", delay);
		}	
    }

    public void DelayedActivate() {
		this.transform.transform.SendMessage( "SetActive", switchSignal );
    }

    public void Main() {
    }
}
