/*
 * Hides the MeshRenderers on this object and its children while enabled, in the editor too, except
 * those whose own object has a DynamicGroup. Disabling shows all of them again.
 */
using System;
using UnityEngine;

[ExecuteInEditMode()]
[Serializable]
public class TurnOffMeshRenderers : MonoBehaviour
{
    public void Start()
    {
    }

    public void OnEnable()
    {
        Component[] temp = gameObject.GetComponentsInChildren(typeof(MeshRenderer));
        foreach (MeshRenderer comp in temp)
        {
            if (!(DynamicGroup)comp.transform.GetComponent(typeof(DynamicGroup)))
                comp.enabled = false;
        }
    }

    public void OnDisable()
    {
        Component[] temp = gameObject.GetComponentsInChildren(typeof(MeshRenderer));
        foreach (MeshRenderer comp in temp)
        {
            // Every renderer is switched on here, including ones that were off before OnEnable
            // ran.
            comp.enabled = true;
        }
    }
}
