/*
 * Destroys its own game object as soon as any collider enters its trigger.
 */
using System;
using UnityEngine;

[Serializable]
public class DieOnCollide : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void OnTriggerEnter()
    {
        Destroy(gameObject);
    }
}
