/*
 * At start, sets the global AudioListener volume to 1 or 0 from the audioOn flag of a
 * MainStateMachine marked valid.
 */
using System;
using UnityEngine;

[Serializable]
public class AudioListenerController : MonoBehaviour
{
	public MainStateMachine main;
    public virtual void Start()
    {
        MainStateMachine[] list = (MainStateMachine[])FindObjectsOfType(typeof(MainStateMachine));
        foreach(MainStateMachine candidate in list)
        {
            // If several instances are valid, the last one found wins. If none is valid, the
            // volume is left unchanged.
            if(candidate.valid)
                main = candidate;

        }
        if(main)
        {
            if (main.audioOn)
            {
                AudioListener.volume = 1;

            }
            else
                AudioListener.volume = 0;
        }
    }
}
