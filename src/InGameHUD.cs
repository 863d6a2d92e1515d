/*
 * Holds the HUD's textures and styles, which Start replaces with localized versions, and runs a
 * phase machine per tutorial that draws hint images in the bottom-left corner. UpdateTutorial
 * picks the script by tutorialIndex and the step by tutorialPhase. tutorialTimer is reset at every
 * phase change and drives the 25-second auto-advance. Steps resume the level through the
 * LevelStateMachine that Start finds, and the last step ends when that machine reports a won
 * trophy, so Start must run before UpdateTutorial.
 */
using UnityEngine;

/* <summary>
 * In-game HUD: holds the localized textures and styles of the HUD and
 * draws the tutorial.
 * </summary>
 */
[System.Serializable]
[ExecuteInEditMode]
public class InGameHUD : MonoBehaviour
{
	public Texture2D menu; //Green arrow
	public Texture2D container; //Your monuments, pause etc
	public Texture2D hourGlass;
	
	public Texture2D goldTrophy;
	public Texture2D silverTrophy;
	public Texture2D bronzeTrophy;
	
	public Texture2D ready;
	public Texture2D steady;
	public Texture2D go;
	
	public GUIStyle resumeButton;
	public GUIStyle resetButton;
	public GUIStyle exitButton;
	public GUIStyle playButton;
	public GUIStyle pauseButton;
	public GUIStyle menuButton;
	public GUIStyle backButton;
	public GUIStyle textStyle;
	
	public int fontSize = 60;
	
	/**** Tutorial variables ****/
	public int tutorialIndex; //Index of the tutorial to be show
	public Texture2D[] tutorialImage;
	public GUIStyle tutorialClose; //Closes the tutorial text
	/// <summary>
	/// Starts at 0 and is only ever incremented; a phase past the last one a tutorial handles draws
	/// nothing.
	/// </summary>
	private int tutorialPhase; //Meaning depents on each tutorial
	private float tutorialTimer; //Destroy after N seconds
	private float tutorialTmpFloat; //Temporary float for calculations
	/// <summary>
	/// Camera transform captured by tutorial 2 when it leaves phase 0; its yaw in tutorialTmpFloat
	/// is the reference for detecting a turn.
	/// </summary>
	private Transform tutorialTmpTransform; //Temporary transform for calculations
	
	public float scale = 0.5f;
	
	public bool menuOn; //Whether menu is on or not
	public bool isPaused; //Paused
	public LevelStateMachine levelState;
	
	public float levelStart;
	
	public bool countdown = true;

	public virtual void Start() {
		levelState = (LevelStateMachine)GameObject.FindObjectOfType(typeof(LevelStateMachine));
		levelStart = Time.time;
		
		// Any tutorial turns off the countdown and starts the first phase's 25-second clock at
		// level start.
		if(tutorialIndex>0) {
			countdown = false;
			tutorialTimer = Time.time;
		}
		
		Localize();
	}
	
	/* <summary>
	 * Update tutorial.
	 * </summary>
	 */
	public virtual void UpdateTutorial() {
		if(tutorialIndex == 0)
			return;
		
    	var w = Screen.width;
		var h = Screen.height;
		
   		var newW = 0;
   		var newH = 0;
    
		// The close button takes its pixel size from the normal background texture of
		// tutorialClose, so that style needs one.
		var closeW = tutorialClose.normal.background.width;
		var closeH = tutorialClose.normal.background.height;
		
    	var sizeX = scale;
   		var sizeY = scale;
		
		var time = Time.time;
		
		var rect = new Rect();
		
		switch(tutorialIndex) {
			//Basic movements
			case 1:
				if(tutorialPhase == 0) {
					if(Time.time>tutorialTimer+25) {
						tutorialTimer = Time.time;
						tutorialPhase++;
					}
					// The image is stretched 1.5x wide and 2.5x tall and then scaled, so a 400x200
					// image at scale 0.5 gives a 300x250 rect anchored to the bottom-left corner.
					newW = (int)(tutorialImage[0].width*1.5f);
					newH = (int)(tutorialImage[0].height*2.5f);
						
					rect = new Rect(0, h-newH*sizeY, newW*sizeX, newH*sizeY);
					GUI.DrawTexture(rect, tutorialImage[0]);
					// The close button sits inside the image's right side. With the sizes above
					// and a 64x64 close texture, x = 300 - 32 - 107.5 = 160.5, and its bottom edge
					// is 15 pixels above the screen bottom. Pressing it or waiting 25 seconds both
					// advance the phase.
					if(GUI.Button(new Rect((newW*sizeX-closeW*sizeX)-215*sizeX, h-closeH*sizeY-30*sizeY, closeW*sizeX, closeH*sizeY), string.Empty, tutorialClose)) {
						tutorialTimer = Time.time;
						tutorialPhase++;
					}
				} else if(tutorialPhase == 1) {
					// This phase lasts one frame: it resumes the level, then moves to the hint
					// that stays up until a trophy is won.
					levelState.Pause(false);
					
					tutorialTimer = Time.time;
					tutorialPhase++;
				} else if(tutorialPhase == 2) {
  					newW = (int)(tutorialImage[1].width*1.5f);
					newH = (int)(tutorialImage[1].height*2.5f);
						
					rect = new Rect(0, h-newH*sizeY, newW*sizeX, newH*sizeY);
					//Don't close, will do automatically when first trophy is won and
					// we get past the onWin
					GUI.DrawTexture(rect, tutorialImage[1]);
					
					if(levelState.trophiesWonSoFar > 0) {
						tutorialPhase++;
					}
				}
				break;
			case 2:
				if(tutorialPhase == 0) {
					if(Time.time>tutorialTimer+25) {
						tutorialTimer = Time.time;
						tutorialPhase++;
						
						// Both exits from phase 0 capture the camera yaw, because phase 1 compares
						// against it.
						tutorialTmpTransform = ((OrbitCamera)FindObjectOfType(typeof(OrbitCamera))).transform;
						tutorialTmpFloat = tutorialTmpTransform.eulerAngles.y;
					}
					newW = (int)(tutorialImage[0].width*1.5f);
					newH = (int)(tutorialImage[0].height*2.5f);
						
					rect = new Rect(0, h-newH*sizeY, newW*sizeX, newH*sizeY);
					GUI.DrawTexture(rect, tutorialImage[0]);
					if(GUI.Button(new Rect((newW*sizeX-closeW*sizeX)-215*sizeX, h-closeH*sizeY-30*sizeY, closeW*sizeX, closeH*sizeY), string.Empty, tutorialClose)) {
						tutorialTimer = Time.time;
						tutorialPhase++;
						
						tutorialTmpTransform = ((OrbitCamera)FindObjectOfType(typeof(OrbitCamera))).transform;
						tutorialTmpFloat = tutorialTmpTransform.eulerAngles.y;
					}
				} else if(tutorialPhase == 1) {
  					newW = (int)(tutorialImage[1].width*1.5f);
					newH = (int)(tutorialImage[1].height*2.5f);
						
					rect = new Rect(0, h-newH*sizeY, newW*sizeX, newH*sizeY);
					//No close button, will close when camera has been moved 5 degrees
					GUI.DrawTexture(rect, tutorialImage[1]);
					
					// This compares raw Euler yaw, so a turn of more than 5 degrees either way
					// advances, e.g. 30 to 36.
					if(Mathf.Abs(tutorialTmpFloat - tutorialTmpTransform.eulerAngles.y) > 5) {
						tutorialTimer = Time.time;
						tutorialPhase++;
					}
				} else if(tutorialPhase == 2) {
					levelState.Pause(false);
					
					tutorialTimer = Time.time;
					tutorialPhase++;
				} else if(tutorialPhase == 3) {
  					newW = (int)(tutorialImage[2].width*1.5f);
					newH = (int)(tutorialImage[2].height*2.5f);
						
					rect = new Rect(0, h-newH*sizeY, newW*sizeX, newH*sizeY);
					//Don't close, will do automatically when first trophy is won and
					// we get past the onWin
					GUI.DrawTexture(rect, tutorialImage[2]);
					// No phase after this one is handled, so the hint disappears once a trophy has
					// been won.
					if(levelState.trophiesWonSoFar > 0) {
						tutorialPhase++;
					}
				}
				break;
			default:
				break;
		}

	}
	
	private void Localize() {
		LocalizeTextures();
		LocalizeGUIStyles();
	}
	
	/// <summary>
	/// Each field is overwritten with the returned localized texture, so after Start the fields
	/// hold localized images.
	/// </summary>
	private void LocalizeTextures() {
		menu = Localization.LocalizeImage(menu);
		container = Localization.LocalizeImage(container);
		hourGlass = Localization.LocalizeImage(hourGlass);
		goldTrophy = Localization.LocalizeImage(goldTrophy);
		silverTrophy = Localization.LocalizeImage(silverTrophy);
		bronzeTrophy = Localization.LocalizeImage(bronzeTrophy);
		ready = Localization.LocalizeImage(ready);
		steady = Localization.LocalizeImage(steady);
		go = Localization.LocalizeImage(go);
	}
	
	private void LocalizeGUIStyles() {
		Localization.LocalizeGUIStyle(resumeButton, true);
		Localization.LocalizeGUIStyle(resetButton, true);
		Localization.LocalizeGUIStyle(exitButton, true);
		Localization.LocalizeGUIStyle(playButton, true);
		Localization.LocalizeGUIStyle(pauseButton, true);
		Localization.LocalizeGUIStyle(menuButton, true);
		Localization.LocalizeGUIStyle(backButton, true);
		Localization.LocalizeGUIStyle(textStyle, true);
		Localization.LocalizeGUIStyle(tutorialClose, true);
	}
}
