using System;
using UnityEngine;

[Serializable]
public class AudioFadeIn : MonoBehaviour {

	public float duration;
	float startTime;

	private float volume;

	public AudioFadeIn()
	{
		duration = 1f;
	}
	// Use this for initialization
	public virtual void Start ()
	{
		// The volume set in the scene is captured once and used as the fade's end value.
		startTime = Time.time;
		if (audio != null)
			volume = this.audio.volume;
	}

	public virtual void OnEnable ()
	{
		startTime = Time.time;
	}
	
	public virtual void Update() {
		var currTime = Time.time - startTime;
		// After duration the volume is no longer touched, so it may stop short of the full level
		// at the last frame before.
		if (currTime >= duration)
			return;

		if (audio != null)
			this.audio.volume = this.volume * (currTime/duration);
	}
}
