/*
 * Slides the object back and forth along its own right axis around the spot it held at Start,
 * offset by amplitude times the sine of time times speed plus phase.
 */
using System;

[Serializable]
public class SimpleMove : UnityEngine.MonoBehaviour
{
    public float amplitude;

    public float speed;

    public float phase;

    private UnityEngine.Vector3 pos0;

    public SimpleMove()
    {
        this.amplitude = 0.5F;
        this.speed = 10F;
    }

    public virtual void Start()
    {
        this.pos0 = this.transform.position;
    }

    public virtual void Update()
    {
        // With defaults 0.5 and 10, the offset swings between -0.5 and 0.5 units, one cycle every
        // 2π/10 ≈ 0.63 seconds.
        this.transform.position = this.pos0 + this.transform.right * this.amplitude * UnityEngine.Mathf.Sin(UnityEngine.Time.time * this.speed + this.phase);
    }

    public virtual void Main()
    {
    }
}
