/*
 * Component whose only method, Start, is empty.
 */
using System;
using UnityEngine;

[Serializable]
public class DummyHelper : MonoBehaviour
{
    public virtual void Start()
    {
    }
}
