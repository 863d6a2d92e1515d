/*
 * While a collider carrying a Golem stays in this trigger, spawns the splash prefab a quarter unit
 * above it, at most once per 0.25 seconds.
 */
using System;

[Serializable]
public class SplashZone : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject splash;

    private float lastSplash;

    public SplashZone()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void OnTriggerStay(UnityEngine.Collider collider)
    {
        if (collider && (Golem)collider.gameObject.GetComponent(typeof(Golem)))
        {
            float now = UnityEngine.Time.time;
            // lastSplash is one field for all colliders, so the throttle is shared; it starts at
            // 0, so the first splash comes after time 0.25.
            if (!(now <= this.lastSplash + 0.25F))
            {
                this.lastSplash = now;
                UnityEngine.Object.Instantiate(this.splash, collider.transform.position + new UnityEngine.Vector3(0F, 0.25F, 0F), UnityEngine.Quaternion.identity);
            }
        }
    }

    public virtual void Main()
    {
    }
}
