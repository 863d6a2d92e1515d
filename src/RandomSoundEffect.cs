/*
 * Plays the attached AudioSource at random intervals with a random loudness. It shapes the volume,
 * and optionally a linked light's intensity, with a rise-and-decay envelope. Randomize picks each
 * cycle's values and restarts the timer that Update measures from.
 */
using UnityEngine;

[System.Serializable]
public class RandomSoundEffect : MonoBehaviour
{
    public float minPeriod = 30;
    public float maxPeriod = 120;
    public float envelope = 5;
    public float maxVolume = 1;
    public float minVolume = 0.5f;
    public float initialDelay;
    public Light linkToLight;
    public float maxLight;
    public bool dispersion;
    
    private float period;
    private float lastFire;
    private float volume;
    private float intensity;
    private float pitch;
    private float pitch0;
    private float envelope0;

    public virtual void Start()
    {
    	pitch = audio.pitch;
        pitch0 = audio.pitch;
        envelope0 = envelope;
        Randomize();
        // initialDelay replaces only the first wait.
        if(initialDelay > 0)	period = initialDelay;
    }

    public virtual void Update ()
	{
		if(!audio.isPlaying && Time.time - lastFire > period)
		{
			Randomize();
			audio.Play();
		}
		if( audio.isPlaying )
		{
			if( Time.time - lastFire < envelope * 2)
			{
				float f = (Time.time - lastFire) / envelope;
				// 10·f·e^(-5f) peaks at f = 0.2, at about 0.74 of volume. The sound stops at f =
				// 2, that is, after 2·envelope seconds.
				audio.volume = volume * ( 10 * f * Mathf.Exp( -5 * f ) );
				if( linkToLight )
					linkToLight.intensity = intensity * ( 20 * f * Mathf.Exp( -8 * f )) * ( 1 + 1.50f*Mathf.Sin(f*200)*Mathf.Exp(-15*f));
			} else
				audio.Stop();
		}
	}

	public virtual void Randomize()
	{
		period = Random.value * ( maxPeriod - minPeriod ) + minPeriod;
		volume = Random.value * ( maxVolume - minVolume ) + minVolume;
		if( volume < 0 )	volume = 0;
		if( volume > 1 )	volume = 1;
		// Intensity uses the drawn volume before dispersion reshapes it below.
		intensity = Mathf.Pow(volume/maxVolume,1.25f) * maxLight;
		lastFire = Time.time;
		if( dispersion )
		{
			// With dispersion, quieter draws get a lower pitch and a longer envelope. At half of
			// maxVolume, pitch halves, envelope becomes 1.5 times envelope0, and volume becomes
			// 0.5^0.25, about 0.84.
			pitch = pitch0 * volume/maxVolume;
			audio.pitch = pitch;
			envelope = envelope0 * (2-volume/maxVolume);
			volume = Mathf.Pow(volume/maxVolume,0.25f);
		}
	}

    public new void Main() { }
}
