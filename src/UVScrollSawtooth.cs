/*
 * Repeats a cycle of period plus pause seconds in which the texture offset slides linearly from
 * (x0, y0) to (x0+dx, y0+dy), then holds while the alpha fades.
 */
using UnityEngine;


using System;
[System.Serializable]
public class UVScrollSawtooth : MonoBehaviour
{
    public float period = 1.5f;
    public float pause = 1.0f;
    public float x0 = 0.4f;
    public float dx = -0.8f;
    public float y0 = -0.1f;
    public float dy = 0.2f;
    private float phase;
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        var t = UnityEngine.Time.time;
        // Time into the current cycle divided by period, capped at 1 during the pause. Defaults at
        // t = 3.0: (3.0 − 2.5) / 1.5 ≈ 0.33.
        this.phase = (t - UnityEngine.Mathf.Floor(t / (this.period + this.pause)) * (this.period + this.pause)) / this.period;
        if (this.phase > 1)
        {
            this.phase = 1;
        }
        // Equals 1 − cos(2π·phase), capped at 1: it is 0 at both ends and full from 0.25 to 0.75,
        // so the texture is invisible through the pause.
        var opacity = (UnityEngine.Mathf.Cos(UnityEngine.Mathf.PI * (2 * this.phase + 1)) + 1) / 2 * 2.0f;
        if (opacity > 1)
        {
            opacity = 1;
        }
        this.renderer.material.mainTextureOffset = new UnityEngine.Vector2(this.x0 + this.dx * this.phase, this.y0 + this.dy * this.phase);
        this.renderer.material.color = new UnityEngine.Color(this.renderer.material.color.r, this.renderer.material.color.g, this.renderer.material.color.b, opacity);
    }
}
