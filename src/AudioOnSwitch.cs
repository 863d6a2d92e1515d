/*
 * Handles OnSwitch messages, treating a nonzero x as on. A looping AudioSource plays or stops with
 * that state. A non-looping one plays once for each change of state, unless it is already playing.
 */
using System;
using UnityEngine;

[Serializable]
public class AudioOnSwitch : MonoBehaviour 
{
	public bool activated;

	public virtual void Start () {
		
	}

	public virtual void OnSwitch(Vector3 parameters) {
		
		bool active = parameters.x == 0 ? false : true;

		if( audio.loop == true)
		{
			//We are BGM
			if (active) {
				audio.Play();
			} else {
				audio.Stop();
			}
		}
		else
		{
			if(active != activated)
			{
				activated = active;
				if(!audio.isPlaying)
					audio.Play();
			}
		}
	}
}
