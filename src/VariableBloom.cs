/*
 * Pulses the bloom intensity of a BloomAndLensFlares on the same object around its value at Start,
 * as base plus bloomVariation × sin(time × bloomFrequency), with frequency in radians per second;
 * without that component it does nothing.
 */
using UnityEngine;


using System;
[System.Serializable]
public class VariableBloom : MonoBehaviour
{
    public float bloomVariation;
    public float bloomFrequency;
    private BloomAndLensFlares bloom;
    private float bloomIntensity;
    public virtual void Start()
    {
        if ((BloomAndLensFlares)(this.gameObject.GetComponent(typeof(BloomAndLensFlares))))
        {
            this.bloom = ((BloomAndLensFlares)(this.gameObject.GetComponent(typeof(BloomAndLensFlares))));
            this.bloomIntensity = this.bloom.bloomIntensity;
        }
    }

    public virtual void Update()
    {
        if (this.bloom)
        {
            this.bloom.bloomIntensity = this.bloomIntensity + this.bloomVariation * UnityEngine.Mathf.Sin(UnityEngine.Time.time * this.bloomFrequency);
        }
    }
}
