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
		// The first frame past duration sets the full level; after that the volume is no longer
		// touched.
		if (currTime - Time.deltaTime >= duration)
			return;

		if (audio != null)
			this.audio.volume = this.volume * Mathf.Min(currTime/duration, 1);
	}
}
