/*
 * OnSwitch sets particle emission from a nonzero params.x. When reverseAfter is positive, the
 * component is also enabled so that Update flips emission back after reverseAfter seconds and then
 * disables itself. When reverseAfter is zero or less, the component stays disabled and a switch is
 * permanent.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ParticleSwitch : MonoBehaviour
{
	public bool activated;
	public float reverseAfter;
	private float lastSwitch;

	public virtual void Start()
	{
		particleEmitter.emit = activated;
		if(reverseAfter > 0)
			enabled = activated;
		else
			enabled = false;
		lastSwitch = Time.time;
	}
	
	public virtual void Update()
	{
		if(Time.time > lastSwitch + reverseAfter)
		{
			particleEmitter.emit = !activated;
			activated = !activated;
			enabled = false;
			Debug.Log("here: " + Time.time + ", " + (lastSwitch + reverseAfter));
		}
	}
	
	public virtual void OnSwitch(Vector3 @params)
	{
	bool state = (@params.x == 0? false: true);
		// The timer restarts on every call, even when the state is unchanged.
		lastSwitch = Time.time;
		if(activated != state)
		{
			if(reverseAfter > 0)
				enabled = true;
			activated = state;
			particleEmitter.emit = activated;
		}
	}
	
 virtual public void  Main  (){}
}
