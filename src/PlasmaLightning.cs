/*
 * While activated, scrolls the line renderer's texture in a random direction and flashes the line
 * and the listed lights at random intervals. NextPulse schedules each flash. Update fades the
 * line's alpha in and out over the flash, dims the lights across it, and starts the audio just
 * before it. OnSwitch toggles the whole effect, and deactivation hides the line and zeroes the
 * lights.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class PlasmaLightning : MonoBehaviour
{
	public LineRenderer line;
	public Light[] lights;
	public bool activated;
	private float nextPulse;
	private float nextPulseLength;
	private float polarity;
	private float w0;

    public PlasmaLightning()
    {
        activated = true;
    }

	public virtual void Start()
	{
		line = (LineRenderer)gameObject.GetComponent(typeof(LineRenderer));
		NextPulse();
	}
	
	public virtual  void  NextPulse (){
		// Pulses start 1.5 to 2.5 seconds from now and last 0.3 to 0.6 seconds.
		nextPulse = Time.time + Random.value*1F + 1.5F;
		nextPulseLength = Random.value*0.3F + 0.3F;
		//Show current in positive or negative direction
		polarity = Random.value*2-1;
		// Only the sign is kept, giving a scroll direction of +1 or -1.
		if(polarity > 0)
			polarity = 1;
		else
			polarity = -1;
	}
	
	public virtual void Update()
	{
		if(activated)
		{
			line.enabled = true;
			var t = Time.time;
			Vector2 offset = line.material.mainTextureOffset;
			// The offset comes from absolute time, so the scroll speed is 3 texture units per
			// second regardless of frame rate.
			offset.x = 3*polarity*t;
			line.material.mainTextureOffset = offset;
			var dpulse = t - nextPulse;
			
			if(dpulse > 0)
			{
				float alpha = 1.0f;
				// Alpha rises over the first 0.1 s and falls over the last 0.2 s; with a 0.5 s
				// pulse at dpulse 0.4, alpha is (0.5 - 0.4)/0.2 = 0.5.
				if(dpulse < (0.1f))
					alpha = dpulse/0.1f;
				else if(dpulse > (nextPulseLength - 0.2f))
					alpha = ((nextPulseLength - dpulse)/0.2f);
				line.SetColors(new Color(1, 1, 1, alpha), new Color(1, 1, 1, alpha));
				if(dpulse > nextPulseLength)
					NextPulse();
				
				if(lights.Length > 0)
				{
					// Light intensity drops linearly from 1 at pulse start to 0 at its end.
					foreach(var light in lights)
						light.intensity = 1 - dpulse/nextPulseLength;
				}
			}
			
			if(audio)
			{
				// The sound starts up to 0.25 s before the pulse, so it leads the visual flash.
				if(!audio.isPlaying && dpulse > -0.25f)
					audio.Play();
			}
		}
		else
		{
			line.enabled = false;
			if(lights.Length > 0)
			{
				foreach(var light in lights)
					light.intensity = 0;
			}
		}
	}
	
	public virtual void OnSwitch(Vector3 @params)
	{
		activated = (@params.x == 0? false: true);
	}
	
 virtual public void  Main  (){}
}
