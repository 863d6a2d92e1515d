/*
 * Once activated, turns the object about its Y axis until the accumulated turn passes the
 * magnitude of rotYAxis, with the sign of rotYAxis setting the direction.
 */
using System;

[Serializable]
public class SimpleRotator : UnityEngine.MonoBehaviour
{
    public float rotYAxis;

    public float speed;

    public bool activated;

    public float reverseAfter;

    public float delay;

    public bool canReverse;

    private float theta;

    public SimpleRotator()
    {
        this.rotYAxis = 90F;
        this.speed = 0.1F;
        this.canReverse = true;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // Turning stops on the first frame after theta exceeds |rotYAxis|.
        if (this.activated && !(this.theta > UnityEngine.Mathf.Abs(this.rotYAxis)))
        {
            // Rate scales with the target: defaults 0.1 and 90 give 9 degrees per second, about
            // ten seconds in all.
            float step = this.speed * UnityEngine.Time.deltaTime * UnityEngine.Mathf.Abs(this.rotYAxis);
            this.theta += step;
            this.transform.Rotate(new UnityEngine.Vector3(0F, step * UnityEngine.Mathf.Sign(this.rotYAxis), 0F));
        }
    }

    public virtual void Main()
    {
    }
}
