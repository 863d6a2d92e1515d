/*
 * Runs the attached emitter's simulation forward in ten half-second steps, five seconds in total,
 * before the first frame.
 */
using System;
using UnityEngine;

[Serializable]
public class ParticlePreHeat : MonoBehaviour
{
	public virtual void Start()
	{
		for(int i = 0; i < 10; i++)
			particleEmitter.Simulate(0.5F);
	}
	
 virtual public void  Main  (){}
}
