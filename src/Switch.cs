using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the floor switches. The first golem or pushed block to enter the trigger presses it: a
/// pressure switch turns on and goes off again when the last one has left, any other switch flips.
/// The members below do the plain thing; CommonSwitch adds targets, requirements and looks.
/// </summary>
[System.Serializable]
public class Switch : HelpStateReporter
{
	public bool isPressureSwitch;
	public bool switchState;
	
	private List<Collider> pressing = new List<Collider>();
	
	public override void OnTriggerEnter(Collider other)
	{
		if(!(other.GetComponent(typeof(Golem)) || other.GetComponent(typeof(MoveableBlock))) || pressing.Contains(other))
			return;
		// Objects destroyed while on the switch never report leaving it.
		pressing.RemoveAll(c => c == null);
		pressing.Add(other);
		if(pressing.Count == 1)
			SwitchOn(isPressureSwitch || !switchState);
	}
	
	public virtual void OnTriggerExit(Collider other)
	{
		if(!pressing.Remove(other))
			return;
		pressing.RemoveAll(c => c == null);
		if(isPressureSwitch && switchState && pressing.Count == 0)
		{
			SwitchOn(false);
			OnReverse();
		}
	}
	
	public virtual void ShowActivationDecal(bool visible) {}
	
	public virtual void ShowActivationDecal(int signal)
	{
		ShowActivationDecal(signal != 0);
	}
	
	public virtual void OnReverse() {}
	
	protected virtual void SwitchOn(int signal, int instance) {}
	
	public virtual void SwitchOn(bool signal)
	{
		SwitchOn(signal, 0);
	}
	
	public virtual void SwitchOn(bool signal, int instance)
	{
		SwitchOn(signal ? 1 : 0, instance);
		switchState = signal;
	}
	
	public virtual void RequirementsFailed() {}
	
	public virtual void OnDrawGizmos() {}
	
	public virtual void OnDrawGizmosSelected() {}
	
	public virtual void SetCircleColors() {}
	
	public virtual Material GetMaterialForElement(Element type)
	{
		return null;
	}
	
	public virtual Material GetMaterialForElement2(Element type)
	{
		return null;
	}
	
	public virtual Color GetColorForElement(Element type)
	{
		return new Color(0, 0, 0, 0);
	}
}
