/*
 * Oscillates the object around its starting position, each axis moving as amplitude times the sine
 * of a phase in degrees, in local or world space. OnSwitch pauses or resumes the motion. Marker
 * hiding is handled through StateReporter members.
 */
using System;
using UnityEngine;

[Serializable]
public class PeriodicTranslation : StateReporter
{
    public PeriodicTranslation()
    {
        activated = true;
    }

	public Vector3 amplitude;
	public Vector3 frequency;
	public Vector3 phase;
	public bool isLocal;
	public bool activated;
	private Vector3 pos0;
	private Vector3 dpos;
	
	public virtual void Start()
	{
		if(isLocal)
			pos0 = transform.localPosition;
		else
			pos0 = transform.position;
		// An inactive object skips Update, but SetPosition still places it at its initial phase
		// offset.
		enabled = activated;
		SetPosition();
	}
	
	public virtual void Update()
	{
		if(activated)
		{
			// Frequency is treated as radians per second and converted to degrees; frequency.x = π
			// advances phase.x 180° per second, a full cycle every 2 s.
			phase = phase + Time.deltaTime * frequency * 180/(Mathf.PI);
			SetPosition();
		}
		
		//Hide notification marker if necessary
		if(notificationHideTime > 0 && Time.time > hideAt)
			ShowNotificationMarker(false);
	}
	
	public virtual void SetPosition()
	{
		dpos.x = amplitude.x*Mathf.Sin(phase.x / 180 * Mathf.PI);
		dpos.y = amplitude.y*Mathf.Sin(phase.y / 180 * Mathf.PI);
		dpos.z = amplitude.z*Mathf.Sin(phase.z / 180 * Mathf.PI);
		
		if(isLocal) 
			transform.localPosition = pos0 + dpos;
		else
			transform.position = pos0 + dpos;
	}
	
	public virtual void OnSwitch(Vector3 @params)
	{
		bool state = (@params.x == 0? false: true);
		if(activated != state)
		{
			// The component is enabled even when deactivating, so Update keeps running to hide the
			// notification marker while the position stays frozen.
			enabled = true;
			activated = state;
			
			if(notify)
				ShowNotificationMarker(true);
		}
	}
}
