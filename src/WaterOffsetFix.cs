/*
 * Moves the object by minus offset once, when it starts.
 */
using UnityEngine;


using System;
[System.Serializable]
public class WaterOffsetFix : MonoBehaviour
{
    public Vector3 offset;
    public virtual void Start()
    {
        this.transform.position = this.transform.position - this.offset;
    }
}
