/*
 * Scrolls the texture sideways only while visible: the script disables itself at start, and the
 * visibility callbacks toggle it.
 */
using UnityEngine;


[System.Serializable]
public class WaterLowQuality : MonoBehaviour
{
    public float x = 1;
    public virtual void Start()
    {
        this.enabled = false;
        this.x *= this.transform.localScale.x;
    }

    public virtual void Update()
    {
        // Offset is time × 0.08 / (x × starting scale.x), taken from absolute time, so scrolling
        // resumes at the current position after being hidden.
        this.renderer.material.mainTextureOffset = new UnityEngine.Vector2(UnityEngine.Time.time * 0.08f / this.x, 0);
    }

    public virtual void OnBecameVisible()
    {
        this.enabled = true;
    }

    public virtual void OnBecameInvisible()
    {
        this.enabled = false;
    }
}
