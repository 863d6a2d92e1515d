/*
 * Each frame moves the material's texture offset around an ellipse centred on (x0, y0) with radii
 * dx and dy, completing one lap every period seconds; with the defaults it starts at (−0.4, −0.1).
 */
using UnityEngine;


[System.Serializable]
public class UVScrollEllipse : MonoBehaviour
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
        this.renderer.material.mainTextureOffset = new UnityEngine.Vector2(this.x0 + this.dx * UnityEngine.Mathf.Cos(2 * UnityEngine.Mathf.PI * t / this.period), this.y0 + this.dy * UnityEngine.Mathf.Sin(2 * UnityEngine.Mathf.PI * t / this.period));
    }
}
