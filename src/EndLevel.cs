/*
 * End-of-level screen: on start it clears the level state of any MainStateMachine, and once
 * duration seconds pass, a left click loads the main menu scene.
 */
using System;
using UnityEngine;

[Serializable]
public class EndLevel : MonoBehaviour
{
    public float scale = 1.0f;
    public float duration = 0.5f;
    public GUIStyle textStyle;
    public Texture2D vingette;
    private float startTime;

    public virtual void Start()
    {
        startTime = Time.time;

        MainStateMachine main = (MainStateMachine) FindObjectOfType(typeof(MainStateMachine));
        if (main)
        {
            main.hasStarted = false;
            main.currentLevelIndex = -1;
        }
    }

    public virtual void Update()
    {
		// Clicks in the first duration seconds (0.5 by default) are ignored.
		if(Time.time-startTime < duration) {
			return;
		}
		
        if (Input.GetMouseButtonDown(0))
        {
            WELRETECApplication.LoadLevel("MainMenu_Planet");
        }
    }

    public virtual void OnGUI()
    {
    }
}
