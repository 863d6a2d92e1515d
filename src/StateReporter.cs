/*
 * When notify is set, spawns a marker prefab from Resources at the object's position plus an
 * offset, starts it hidden, and destroys it along with this object. ShowNotificationMarker toggles
 * the marker's mesh renderers; showing it sets hideAt and plays the level state machine's
 * notificationFX through that object's audio. The state machine is found only in Start, so the
 * hide done in Awake plays nothing.
 */
using System;

[Serializable]
public class StateReporter : UnityEngine.MonoBehaviour
{
    public bool notify;

    public float notificationHideTime;

    public string notificationResourcePath;

    public UnityEngine.Vector3 notifyMarkerOffset;

    private UnityEngine.GameObject notificationMarker;

    private bool notificationMarkerIsVisible;

    private LevelStateMachine lvStateMachine;

    protected float hideAt;

    public StateReporter()
    {
        this.notificationHideTime = 3F;
        this.notificationResourcePath = "Exclamation";
        this.notifyMarkerOffset = new UnityEngine.Vector3(0F, 0F, 0F);
    }

    public virtual void Awake()
    {
        if (this.notify)
        {
            this.notificationMarker = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(this.notificationResourcePath, typeof(UnityEngine.GameObject)));
            // The marker has no parent, so its local position is its world position.
            this.notificationMarker.transform.localPosition = this.transform.position + this.notifyMarkerOffset;
            this.ShowNotificationMarker(false);
        }
    }

    public virtual void OnDestroy()
    {
        // Skips when notify is off or the marker is already gone.
        if (this.notify && this.notificationMarker != null)
        {
            UnityEngine.Object.Destroy(this.notificationMarker);
        }
    }

    public virtual void Start()
    {
        if (this.notify)
        {
            this.lvStateMachine = (LevelStateMachine)UnityEngine.Object.FindObjectOfType(typeof(LevelStateMachine));
        }
    }

    public virtual void OnDrawGizmos() { }

    public virtual void ShowNotificationMarker(bool visible)
    {
        if (this.notify)
        {
            // Includes any renderer on the marker root itself, not only its children.
            UnityEngine.Component[] renderers = this.notificationMarker.GetComponentsInChildren(typeof(UnityEngine.MeshRenderer));
            int i = 0;
            int count = renderers.Length;
            for (i = 0; i < count; i++)
            {
                UnityEngine.MeshRenderer meshRenderer = (UnityEngine.MeshRenderer)renderers[i];
                meshRenderer.enabled = visible;
            }
            if (visible)
            {
                this.notificationMarkerIsVisible = true;
                // A hide time of zero or less leaves hideAt unchanged; with the default 3, showing
                // at time 10 sets hideAt to 13.
                if (!(this.notificationHideTime <= 0F))
                {
                    this.hideAt = UnityEngine.Time.time + this.notificationHideTime;
                }
                // Null when Start has not yet run or the scene has no LevelStateMachine, so
                // showing is silent.
                if (this.lvStateMachine != null)
                {
                    this.lvStateMachine.gameObject.audio.PlayOneShot(this.lvStateMachine.notificationFX);
                }
            }
            else
            {
                this.notificationMarkerIsVisible = false;
            }
        }
    }
}
