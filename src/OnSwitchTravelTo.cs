/*
 * On the first OnSwitch, awards a gold win through the last valid MainStateMachine found in Start,
 * if there is one, then loads targetScene after delay seconds. isTravelling stops later switches
 * from repeating the award or scheduling more loads.
 */
using UnityEngine;
using System;

[System.Serializable]
public class OnSwitchTravelTo : MonoBehaviour
{
    public string targetScene;
    public MainStateMachine main;
    public float delay = 15;

    private bool isTravelling;

    public virtual void Start()
    {
        MainStateMachine[] machines = (MainStateMachine[])UnityEngine.Object.FindObjectsOfType(typeof(MainStateMachine));
        foreach (var m in machines)
        {
            if (m.valid)
                main = m;
        }
    }

    public virtual void OnSwitch(Vector3 qualifier)
    {
        if (!isTravelling)
        {
            isTravelling = true;
            if (main)
                main.Win(TrophyType.Gold, 0);
            Invoke("Travel", delay);
        }
    }

    public virtual void Travel()
    {
        WELRETECApplication.LoadLevel(targetScene);
    }

    public virtual void Main()
    {
    }
}
