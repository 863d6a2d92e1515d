/*
 * Moves the object back and forth along translation in local space, reversing each time
 * waitingTime seconds pass since the last switch. Each leg starts from the position captured at
 * the previous switch. The notification marker is shown during the reverse leg and hidden when a
 * forward leg begins.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class PeriodicTranslationPause : StateReporter
{
	public Vector3 translation;
	public float speed;
	public float waitingTime;
	public bool reverse;
	private Vector3 lastPosition;
	private float lastSwitch;
	private float scale;

    public PeriodicTranslationPause()
    {
        translation = new Vector3(0F, 0F, 2F);
        speed = 0.1f;
        waitingTime = 5F;
        scale = 1F;
    }

	public virtual void Start()
	{
		lastPosition =  transform.localPosition;
		lastSwitch = Time.time;
	}
	
	public virtual void Update()
	{
		float lState = Time.time - lastSwitch;
		// Progress grows linearly with speed and is capped at 1. With the defaults (speed 0.1,
		// scale 1), 5 seconds gives 5*0.1/1.01 ≈ 0.495, so each leg covers about 0.99 of the
		// 2-unit translation before switching.
		float progress = Mathf.Min(lState*speed/(scale+0.01f),1);
		
		if(reverse)
		{
			transform.localPosition = lastPosition - translation*progress*scale;
			
			if(lState > waitingTime)
			{
				// Capturing the reached position makes the next leg move relative to where this
				// leg actually stopped.
				lastPosition = transform.localPosition;
				reverse = false;
				lastSwitch = Time.time;
			}
			
			//Reset notification time
			if(notify)
				ShowNotificationMarker(true);
		}
		else if(!reverse)
		{
			transform.localPosition = lastPosition + translation * progress * scale;
			if(lState > waitingTime)
			{
				lastPosition = transform.localPosition;
				reverse = true;
				lastSwitch = Time.time;
				ShowNotificationMarker(false);
			}
			
			//Hide notification marker if necessary
			if(notificationHideTime > 0 && Time.time > hideAt)
				ShowNotificationMarker(false);
		}
	}
}
