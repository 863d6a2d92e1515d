/*
 * At Start, records the base bloom intensity and GlobalFog height of components on this object if
 * present. Each frame, it swings each one sinusoidally around its base while its Active flag is
 * set.
 */
using UnityEngine;


using System;
[System.Serializable]
public class VariablePostprocessing : MonoBehaviour
{
    public bool bloomActive = true;
    public float bloomVariation;
    public float bloomFrequency;
    public bool heightFogActive;
    public float heightFogVariation;
    public float heightFogFrequency;
    private BloomAndLensFlares bloom;
    private float bloomIntensity;
    private GlobalFog heightFog;
    private float heightFogHeight;
    public virtual void Start()
    {
        if ((BloomAndLensFlares)(this.gameObject.GetComponent(typeof(BloomAndLensFlares))))
        {
            this.bloom = ((BloomAndLensFlares)(this.gameObject.GetComponent(typeof(BloomAndLensFlares))));
            this.bloomIntensity = this.bloom.bloomIntensity;
        }
        if ((GlobalFog)(this.gameObject.GetComponent(typeof(GlobalFog))))
        {
            this.heightFog = ((GlobalFog)(this.gameObject.GetComponent(typeof(GlobalFog))));
            this.heightFogHeight = this.heightFog.height;
        }
    }

    public virtual void Update()
    {
        if (this.bloom && this.bloomActive)
        {
            // Frequencies are in radians per second, so a frequency of π gives a 2-second cycle,
            // and the intensity swings by ± bloomVariation.
            this.bloom.bloomIntensity = this.bloomIntensity + this.bloomVariation * UnityEngine.Mathf.Sin(UnityEngine.Time.time * this.bloomFrequency);
        }
        if (this.heightFog && this.heightFogActive)
        {
            // Turning heightFogActive off leaves the height at its last value rather than
            // restoring the base.
            this.heightFog.height = this.heightFogHeight + this.heightFogVariation * UnityEngine.Mathf.Sin(UnityEngine.Time.time * this.heightFogFrequency);
        }
    }
}
