/*
 * Exposes a damping setting, 6 by default; its Start, LateUpdate and Main take no action.
 */
using System;

[Serializable]
public class SmoothLookAtParentOrigin : UnityEngine.MonoBehaviour
{
    public float damping;

    public SmoothLookAtParentOrigin()
    {
        this.damping = 6.0F;
    }

    public virtual void Start()
    {
    }

    public virtual void LateUpdate()
    {
    }

    public virtual void Main()
    {
    }
}
