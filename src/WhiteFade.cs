/*
 * Draws a full-screen white texture whose alpha follows a half-cosine over duration seconds, timed
 * from enabling. With fadeIn set, the alpha drops from 1 to 0 and the object then deactivates
 * itself; otherwise it rises from 0 to 1 and stays there.
 */
using UnityEngine;


[System.Serializable]
public class WhiteFade : MonoBehaviour
{
    public Texture2D white;
    public float duration;
    public bool fadeIn;
    private float startTime;
    private bool switched;
    private bool isSetup;
    private float volume;
    private float vol;
    private AsyncOperation loadOp;
    public virtual void OnEnable()
    {
        this.startTime = UnityEngine.Time.time;
    }

    public virtual void OnGUI()
    {
        var timeSinceStart = UnityEngine.Time.time - this.startTime;
        if (timeSinceStart > this.duration)
        {
            timeSinceStart = this.duration;
            if (this.fadeIn)
            {
                this.gameObject.active = false;
            }
        }
        var t = default(float);
        if (this.fadeIn)
        {
            // Example: with a duration of 2, at 1 second in, t is 0.5 for either direction;
            // elapsed time is capped at duration, so the alpha holds its end value.
            t = (1 + UnityEngine.Mathf.Cos(UnityEngine.Mathf.PI * timeSinceStart / this.duration)) / 2;
        }
        else
        {
            t = (1 - UnityEngine.Mathf.Cos(UnityEngine.Mathf.PI * timeSinceStart / this.duration)) / 2;
        }
        UnityEngine.GUI.depth = 0;
        UnityEngine.GUI.color = new UnityEngine.Color(1, 1, 1, 1 * t);
        UnityEngine.GUI.DrawTexture(new Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), this.white);
    }

    /// <summary>
    /// Restarts the timer as a 1-second fade to white, reactivates the object, then requests the
    /// scene load.
    /// </summary>
    public virtual void LoadLevel(string strScene)
    {
        this.startTime = UnityEngine.Time.time;
        this.fadeIn = false;
        this.duration = 1;
        this.gameObject.active = true;
        this.enabled = true;
        UnityEngine.Application.LoadLevel(strScene);
    }
}
