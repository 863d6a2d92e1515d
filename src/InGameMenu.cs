/*
 * Draws the pause menu over a fade and handles its buttons. Reset reloads the current scene, audio
 * toggles the audio flag on main, and map returns through a loading screen toward level selection.
 * The centre button advances to the next level or spends a skip item, and close toggles the menu
 * through the InputHandler. Each round button uses the same pattern: a press over its circle sets
 * a flag that enlarges it 1.5x, and a release over the same circle fires it if at least 0.5
 * seconds have passed since the last click. isLoading blocks further scene loads once one starts.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class InGameMenu : MonoBehaviour
{
	public Texture2D menu;
	public Texture2D audioOn;
	public Texture2D audioOff;
	public Texture2D musicOn;
	public Texture2D musicOff;
	public Texture2D resetButton;
	public Texture2D mapButton;
	public Texture2D skipLevel;
	public Texture2D nextLevel;
	public Texture2D closeButtonTexture;
	
	public GUIStyle textStyle;
	public GUIStyle textStyleBig;
	
	public LevelStateMachine levelState;
	public WhiteFade whiteFade;
	public MainStateMachine main;
	public Camera cam;
	
	private bool mouseDownOnReset;
	private bool mouseDownOnMap;
	private bool mouseDownOnSkip;
	private bool mouseDownOnAudio;
	private bool mouseDownOnMusic;
	
	private float lastClick; //Don't allow button clicking for at leat 0.5 seconds
	
	private bool isLoading;
	private bool mouseClose;
	
	private float selectionFactor = 1.5f;
	
	public Texture2D[] levelButtons; //Buttons to select a level
	
	private GolemType type;
	
	public virtual void Start() {
		levelState = (LevelStateMachine)GameObject.FindObjectOfType(typeof(LevelStateMachine));
		
		var mains = GameObject.FindObjectsOfType(typeof(MainStateMachine));
		
		// The last MainStateMachine in the returned array with valid set is used; if none is
		// valid, main keeps its assigned value.
		foreach(MainStateMachine mainTmp in mains) {
			if(mainTmp.valid)
				main = mainTmp;
		}
		
		var orbitCamera = (OrbitCamera)FindObjectOfType(typeof(OrbitCamera));
		
		if(orbitCamera)
			cam = orbitCamera.cam.camera;
		
		UpdateAudio();
		
		Localize();
	}
	
	public virtual void OnGUI() {
		var t = Time.time;
		
		float w = Screen.width;
		float h = Screen.height;
		
		//Menu size
		float size = w*0.65f;
		// Sizes scale with screen width: at 1000x600 the menu is 650 pixels square, with its left
		// edge at 175 and its centre at 0.52 of the height.
		var menuSize = new Vector2(size, size);
		
		var isMouseDown = Input.GetMouseButtonDown(0);
		var isMouseUp = Input.GetMouseButtonUp(0);
		
		var hasNextLevel = false; //Whether there's another level in this sequence
		
		var skipItems = 0;
		
		var audio = true;
		
		var isPC = false;
		
		//Get game data
		if(main) {
			// Without main, hasNextLevel stays false and skipItems stays 0, so the skip button can
			// never arm.
			hasNextLevel = (main.currentLevelIndex < StaticFunctions.LastLevel(main.currentLevelType, main))?true:false;
			skipItems = main.itemSkipLevel;
			
			audio = main.audioOn;
			isPC = main.isPC;
		}
		
		//Failsafe
		if(skipItems<0)
			skipItems = 0;
		
		//Fade
		PYXGUI.DrawFade();
		
		//Texture
		var r = new Rect((0.5f-menuSize.x/2/w)*w, 0.52f*h-menuSize.y/2, menuSize.x, menuSize.y);
		GUI.DrawTexture(r, menu);
		
		//Reset button
		size = w*0.16f;
		if(mouseDownOnReset)
			size *= 1.5f;
		
		// Reset sits at 0.3 of the width and the map button mirrors it at 0.7, both 0.07 widths
		// below the middle; the audio button sits the same distance above the middle.
		r = new Rect(0.3f*w - size/2, h/2 + w*0.07f - size/2, size, size);
		GUI.DrawTexture(r, resetButton);
		
		if(isMouseDown && StaticFunctions.IsMouseOverCirc(r)) {
			mouseDownOnReset = true;
		} else if(isMouseUp && mouseDownOnReset && StaticFunctions.IsMouseOverCirc(r) && t > lastClick+0.5f && !isLoading) {
			lastClick = t;
			
			isLoading = true;
			if(main) {
				main.isRetryingLevel = true;
			}
			whiteFade.LoadLevel(Application.loadedLevelName);
		}
		
		//Audio/music buttons
		size = w*0.12f;
		if(mouseDownOnAudio)
			size *= 1.5f;
		
		r = new Rect(w/2 - size/2, h/2 - w*0.07f - size/2, size, size);
		
		if(audio)
			GUI.DrawTexture(r, audioOn);
		else
			GUI.DrawTexture(r, audioOff);
		
		if(isMouseDown && StaticFunctions.IsMouseOverCirc(r)) {
			mouseDownOnAudio = true;
		} else if(isMouseUp && mouseDownOnAudio && StaticFunctions.IsMouseOverCirc(r) && t > lastClick+0.5f) {
			lastClick = t;
			
			if(main)
				main.audioOn = !main.audioOn;
			
			UpdateAudio();
		}
		
		//Map button
		size = w*0.16f;
		if(mouseDownOnMap)
			size *= 1.5f;
		
		r = new Rect(0.7f*w - size/2, h/2 + w*0.07f - size/2, size, size);
		GUI.DrawTexture(r, mapButton);
		string loadingScreen;
		
		if(isMouseDown && StaticFunctions.IsMouseOverCirc(r)) {
			mouseDownOnMap = true;
		} else if(isMouseUp && mouseDownOnMap && StaticFunctions.IsMouseOverCirc(r) && t > lastClick+0.5f && !isLoading) {
			type = levelState.main.currentLevelType;
			
			lastClick = t;
			
			isLoading = true;
			
			//Quitting a level is counted as a Flurry Event
			FlurryPlugin.playerAbandonsLevel();
			// Uses loading screen 0 for the current level type. targetLevelName is stored on main
			// before the fade starts.
			loadingScreen = StaticFunctions.GetLoadingScreen(type, 0);
			Debug.Log(loadingScreen+ " ??????????????");
			levelState.main.targetLevelName = StaticFunctions.GetLevelSelectionScene(type);
			whiteFade.LoadLevel(loadingScreen);
		}
		
		// The centre button, its label and its click handling are all skipped when the level has
		// no next scene name.
		if(levelState.nextLevelName != string.Empty) {
			//Skip/next level button
			size = w*0.16f;
			if(mouseDownOnSkip)
				size *= 1.5f;
			
			r = new Rect(0.5f*w - size/2, h/2 + w*0.07f - size/2, size, size);
			
			if(hasNextLevel)
				GUI.DrawTexture(r, nextLevel);
			else if(!isPC && skipItems>0) {
					GUI.DrawTexture(r, skipLevel);
					GUI.color = new Color(1, 1, 1, 1);
				
				/* Enough skips remaining, so we don't have to process the shortage cases */
			} else if(!isPC) {
					// The button is greyed when no skips remain; GUI.color is then left red for
					// the count label and set back to white after it.
					GUI.color = new Color(0.5f, 0.5f, 0.5f, 1);
					GUI.DrawTexture(r, skipLevel);
					GUI.color = new Color(1, 0, 0, 1);
			}
			
			//Remaining skips
			if(!hasNextLevel && !isPC) {
				size = w*0.16f;
				if(w<600)
					GUI.Label(new Rect(w/2 + w*0.12f - size/2, h/2 + w*0.175f - size/2, size, size), "x"+skipItems, textStyle);
				else
					GUI.Label(new Rect(w/2 + w*0.12f - size/2, h/2 + w*0.175f - size/2, size, size), "x"+skipItems, textStyleBig);
				GUI.color = new Color(1, 1, 1, 1);
			}
			
			//Next/skip level
			if(isMouseDown && StaticFunctions.IsMouseOverCirc(r) && !isLoading) {
				// A press only arms the button when there is a next level or a skip to spend, and
				// both require main, so main is never null in the release branch below.
				if(hasNextLevel || skipItems>0)
					mouseDownOnSkip = true;
			} else if(isMouseUp && mouseDownOnSkip && StaticFunctions.IsMouseOverCirc(r) && t > lastClick+0.5f && !isLoading) {
				lastClick = t;
				
				// Both paths record a win with no trophy, advance currentLevelIndex and load
				// nextLevelName; only the skip path removes a SkipLevel item.
				if(hasNextLevel) {
					//Skipping is counted as a Flurry Event
					FlurryPlugin.playerSkipsLevel();
					main.Win(TrophyType.None, 1);
					isLoading = true;
					main.currentLevelIndex++; //Advance one level
					whiteFade.LoadLevel(levelState.nextLevelName);
				} else if(skipItems>0 && !main.isPC) {
						//Skipping is counted as a Flurry Event
						FlurryPlugin.playerSkipsLevel();
						main.RemoveItem(ShopItem.SkipLevel);
						main.Win(TrophyType.None, 1);
						isLoading = true;
						main.currentLevelIndex++; //Advance one level
						whiteFade.LoadLevel(levelState.nextLevelName);
				}
			}
		}
		
		/* Close button */
		float bSize = 0.15f;
		var limit = new Vector2(0.5f, 0.52f);
		float menuScale = 0.65f;
		// Anchors the close button to the menu's top-right corner. x = 0.5 + 0.475*0.65 = 0.809 of
		// the width. The vertical offset is multiplied by w/h because the menu is sized from
		// width, so at 1000x600, y = 0.52 - 0.1625*1.667 = 0.249.
		var position = new Vector2(limit.x + 0.475f*menuScale, limit.y - 0.25f*menuScale*w/h);
		var bSizeY = 1f;
		
		var tmpBSize = bSize;
		
		//Pause button or close
		if(WELRETECInput.IsMouseInRectangle(position.x, position.y, bSize, bSizeY, w, h)) {
			if(isMouseDown)
				mouseClose = true;
			
			if(mouseClose)
				tmpBSize = selectionFactor*bSize;
			// Any release inside the close rectangle toggles the menu, without the 0.5-second gate
			// and whether or not mouseClose is set.
			if(isMouseUp) {
					var input = (InputHandler)GameObject.FindObjectOfType(typeof(InputHandler));
					
					input.ToggleMenu();
			}
		}
		
		PYXGUI.DrawCenteredTexture(position.x, position.y, tmpBSize, 1, w, h, Localization.GetTextureByLanguageAndDevice("btClose0", true));

		// Press flags are cleared only after every button has checked them, so a release in the
		// same frame can still fire.
		if(isMouseUp) {
			mouseDownOnReset = false;
			mouseDownOnMap = false;
			mouseDownOnSkip = false;
			mouseDownOnAudio = false;
			mouseDownOnMusic = false;
			mouseClose = false;
		}
	}
	
	public virtual void UpdateAudio() {
	}
	
	private void Localize() {
		LocalizeTextures();
		LocalizeGUIStyles();
	}
	
	private void LocalizeTextures() {
		menu = Localization.LocalizeImage(menu);
		audioOn = Localization.LocalizeImage(audioOn);
		audioOff = Localization.LocalizeImage(audioOff);
		musicOn = Localization.LocalizeImage(musicOn);
		musicOff = Localization.LocalizeImage(musicOff);
		resetButton = Localization.LocalizeImage(resetButton);
		mapButton = Localization.LocalizeImage(mapButton);
		skipLevel = Localization.LocalizeImage(skipLevel);
		nextLevel = Localization.LocalizeImage(nextLevel);
	}
	
	private void LocalizeGUIStyles() {
		Localization.LocalizeGUIStyle(textStyle, false);
		Localization.LocalizeGUIStyle(textStyleBig, true);
	}
}
