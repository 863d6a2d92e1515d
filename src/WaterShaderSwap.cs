/*
 * Only holds three water material references set in the inspector.
 */
using UnityEngine;


using System;
[System.Serializable]
public class WaterShaderSwap : MonoBehaviour
{
    public Material lowWaterMaterial;
    public Material midWaterMaterial;
    public Material highWaterMaterial;
}
