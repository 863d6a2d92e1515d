/*
 * On load, logs the quality level, caps the frame rate at 30 and passes its golem type to the
 * OrbitCamera's post-processing setup when a camera exists. LevelStateMachine adjusts this
 * object's AudioSource.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Enumerable = System.Linq.Enumerable;

[System.Serializable]
public class LevelTemplate : UnityEngine.MonoBehaviour
{
    public GolemType type;


    public virtual void Awake()
    {
        UnityEngine.Debug.Log(RuntimeServices.op_Addition("Quality: ", UnityEngine.QualitySettings.GetQualityLevel()));
        UnityEngine.Application.targetFrameRate = 30;
    }

    public virtual void Start()
    {
    OrbitCamera orbitCamera = (OrbitCamera)UnityEngine.Object.FindObjectOfType(typeof(OrbitCamera));

        if (orbitCamera)
    {
        orbitCamera.SetupPostProcessing(type);
    }
    
    }

    public virtual void Main()
    {
    }

}
