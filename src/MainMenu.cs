/*
 * Draws the title screen with a full-screen background and two image buttons, one that hands
 * control to the level selection object and one that quits. Start looks for a valid
 * MainStateMachine and, when its currentLevelIndex is at least 0, switches straight to level
 * selection by activating that object and deactivating this one.
 */
using UnityEngine;

[ExecuteInEditMode]
[System.Serializable]
public class MainMenu : MonoBehaviour 
{
	public GUIStyle styleBackground;
	public GUIStyle styleNew;
	public GUIStyle styleExit;
	
	public Transform levelSelection;
	public Transform whiteFade;

	
	public Texture2D bkg;
	
	public AudioClip music;
	
	private bool moviePlayed = false;
	
	private bool skipVideo = false;
	
	private MainStateMachine main;
	
	
	public void Start()
	{

		main = (MainStateMachine)FindObjectOfType(typeof(MainStateMachine) );
		if(main)
			skipVideo = main.hasStarted;
			
		foreach( MainStateMachine main1 in (MainStateMachine[])FindObjectsOfType (typeof(MainStateMachine)))
		{
			if( main1.valid)
			{
				main = main1;
				skipVideo = main.hasStarted;
				
				if( main.currentLevelIndex >= 0)
				{
					levelSelection.gameObject.SetActiveRecursively(true);
					gameObject.SetActiveRecursively(false);
				}
			}
		}
	
	}
	
	public void Update()
	{
		if( Input.GetMouseButtonDown(0))
			skipVideo = true;
	}
	
	public void OnGUI()
	{
		// The background of the Screen
		GUI.Label(new Rect( 0, 0, Screen.width, Screen.height), string.Empty, styleBackground);
		
		// Button tops sit 65 pixels above and 35 below the screen centre: on a 1080-pixel screen
		// New starts at y 475 and Exit at 575.
		int width = 580;
		int height = 140;
				
		// The Button
		if (GUI.Button(new Rect(Screen.width / 2 - width/2,Screen.height / 2 - 50 - height/2+55,width,height), string.Empty, styleNew))
		{
			levelSelection.gameObject.SetActiveRecursively(true);
			gameObject.SetActiveRecursively(false);
		}
		
		width = 340;
		height = 140;
		
		// The Button
		if (GUI.Button(new Rect(Screen.width / 2 - width/2,Screen.height / 2 + 50 - height/2+55,width,height), string.Empty, styleExit))
		{
			Application.Quit();
		}
		
	}
	
}
