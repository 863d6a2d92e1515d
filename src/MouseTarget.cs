/*
 * Unity component holding a mouse target type, None by default, with overridable Start and Main
 * hooks.
 */
using System;
using UnityEngine;

[Serializable]
public class MouseTarget : MonoBehaviour {

    public MouseTargetType targetType;

    public MouseTarget() {
    	// Unity's serialized field values can replace this default after construction.
    	targetType = MouseTargetType.None;
    }
    public virtual void Start() { }
    public virtual void Main() { }

}
