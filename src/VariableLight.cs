/*
 * At start, records the light's intensity and a random phase between 0 and 360.
 */
using UnityEngine;


[System.Serializable]
public class VariableLight : MonoBehaviour
{
    public float frequency = 25;
    public float amplitude = 0.07f;
    private float intensity;
    private float phase;
    public virtual void Start()
    {
        this.intensity = this.light.intensity;
        this.phase = UnityEngine.Random.value * 360;
    }
}
