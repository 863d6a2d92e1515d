/*
 * Fire stamps the current time and marks the controller active. Update then switches every emitter
 * on between lastFire + initialDelay and lifeTime seconds later, and off once that window has
 * passed. For example, with delay 0.5 and lifeTime 1, firing at t = 10 emits from 10.5 to 11.5.
 */
using System;
using UnityEngine;

[Serializable]
public class ParticleController : MonoBehaviour
{
	//Expected life time of the tail
	public float lifeTime;
	//Initial time delay
	public float initialDelay;
	//Active state
	public bool isActive;
	public Transform[] emitters;
	private float lastFire;

    public ParticleController()
    {
        lifeTime = 1F;
    }

	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		if(isActive)
		{
			var ct = Time.time;
			if(ct >= lastFire + initialDelay && ct < lastFire + initialDelay + lifeTime)
				Enable(true);
			else if(ct > lastFire + initialDelay + lifeTime)
			{
				isActive = false;
				Enable(false);
			}
		}
	}
	
	virtual public void  Enable(bool enable) 
	{
		//Enable/Disable Emitter
		foreach(var em in emitters)
			((ParticleEmitter)em.GetComponent(typeof(ParticleEmitter))).emit = enable;
		// Enable(false) also clears isActive, so Update stops tracking the timing window until the
		// next Fire.
		isActive = enable;
	}
	
	virtual public void  Fire() 
	{
		//Fire Emission
		lastFire = Time.time;
		isActive = true;
	}
	
 virtual public void  Main  (){}
}
