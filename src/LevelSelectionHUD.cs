/*
 * Draws a level-selection map for one golem type with Unity's immediate-mode GUI and turns clicks
 * on it into scene loads. Start takes the shared MainStateMachine, localizes the artwork, fills
 * isLocked and trophies from StaticFunctions and lays out the button centres for the current
 * screen. OnGUI then draws each level button, the pulsing current level, the trophies and a back
 * button on every GUI pass, and handles press-and-release clicks. A release on a playable level
 * stores the choice in MainStateMachine and loads its loading screen, after which isLoading stops
 * all drawing and input.
 */
using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class LevelSelectionHUD : MonoBehaviour
{
    public GolemType type;

	public GUIStyle locked;					//low bar appearing above locked levels
	public GUIStyle backButton;				//back button at bottom right
	public Texture2D trophyBronze;			//bronze level performance image
	public Texture2D trophySilver;			//silver level performance image
	public Texture2D trophyGold;			//gold level performance image
	public GUIStyle[] levels;				//level buttons
	/// <summary>
	/// Reference-space button centres, written in Start; OnGUI multiplies them by resizeFactor and
	/// measures y up from the screen bottom. Crystal writes seven entries and other types six, and
	/// OnGUI reads one per entry of levels.
	/// </summary>
	public Vector2[] pos;					//position of each level button
	public float scale = 0.75f;
    /// <summary>
    /// OnGUI reads this for every index of levels and for the index after it, so its length must be
    /// at least levels.Length.
    /// </summary>
    public bool[] isLocked;                 //specifies which levels are locked
	public string[] sceneName;				//names of level scenes

	public MainStateMachine main;				//mainstate
	public TrophyType[] trophies;

    public Transform map;
	
	/// <summary>
	/// Levels at this index or above are drawn with demoLocked and cannot be started; Start
	/// overwrites the default of 100.
	/// </summary>
	public int demoMaxLevel = 100;
	public GUIStyle demoLocked;
	public Texture2D golemAbility;		//title image
	
	public LoadingScreen loadingBar;
	public WhiteFade whiteFade;
	public Transform pageBorders;
	private float demoLastClick = -100;
	
	private bool buttonDown;
	private bool inEditMode;
	/// <summary>
	/// Index of the level button the mouse was pressed on, or -1 for none; every mouse release
	/// resets it, so a level only starts when press and release land on the same button.
	/// </summary>
	private int selectedLevel = -1;
	/// <summary>
	/// The level that pulses on the map.
	/// </summary>
	private int lastLevel;
	/// <summary>
	/// Once true, OnGUI draws nothing and ignores input, so a second load cannot be started.
	/// </summary>
	private bool isLoading;
	
	/// <summary>
	/// These make the back and shop areas act only when the press started inside them.
	/// </summary>
	private bool mouseDownOnBack;
	private bool mouseDownOnShop;

    // Use this for initialization
    public virtual void Start()
    {
		main = MainStateMachine.GetMainStateMachine();
		// Localization runs before OnGUI reads the textures, so the localized versions are the
		// ones drawn and sized.
		Localize();
		CalculateLockedLevels();
		lastLevel = StaticFunctions.LastLevel(type, main);
		
		Camera.mainCamera.backgroundColor = new Color(0,0,0,1);

		// Example: a 1280x720 screen keeps cutOff 105 and ScaleMultiply 0.8, so pos[0].y =
		// 248*0.8+105 = 203.4+... exactly 303.4.
		float cutOff = 105;
		float ScaleMultiply = 0.8f;
		
		if(Screen.width < 600)
		{
			cutOff = 60;
			ScaleMultiply = 1;
		}
		
		float screenSizeX = Screen.width;
		float screenSizeY = Screen.height;
		
		// Example: on 2000x1000 the ratio is 2.0, so cutOff becomes 105 - 1000*0.1 = 5 and the
		// buttons move down.
		if(screenSizeX/screenSizeY >= 1.779f)
		{
			Debug.Log("Correcting for extremely high aspect ratios");
			cutOff -= screenSizeY*0.1f;
		}
		
		// Crystal positions are fixed and ignore cutOff and ScaleMultiply.
		if(type != GolemType.Crystal)
		{
			pos[0] = new Vector2(615.3f,248*ScaleMultiply+cutOff);
	        pos[1] = new Vector2(830,277.5f*ScaleMultiply+cutOff);
	        pos[2] = new Vector2(1018.2f,410.7f*ScaleMultiply+cutOff);
	        pos[3] = new Vector2(1156.5f,586.3f*ScaleMultiply+cutOff);
	        pos[4] = new Vector2(1310.2f,739*ScaleMultiply+cutOff);
	        pos[5] = new Vector2(1521,780*ScaleMultiply+cutOff);
		}
		else
		{
			pos[0] = new Vector2(535,298);
	        pos[1] = new Vector2(715,314f);
	        pos[2] = new Vector2(867,400);
	        pos[3] = new Vector2(988,518);
	        pos[4] = new Vector2(1140,594);
	        pos[5] = new Vector2(1307,645);
	        pos[6] = new Vector2(1493,661);
		}
		
		demoMaxLevel = StaticFunctions.GetDemoMaxLevel(type);
		
	}

    public virtual void OnEnable()
    {
    }

	public virtual void CalculateLockedLevels()
	{
        // One lock flag per slot of isLocked, asked of StaticFunctions by level index.
        for (int i = 0; i < isLocked.Length; i++) {
            isLocked[i] = StaticFunctions.IsLevelLocked(type, i, main);
        }
		
		trophies = StaticFunctions.GetTrophies(type, main);
	}

    public virtual void Update()
    {
		// Back itself skips the call while a scene is already loading, so repeated key presses
		// start one load.
		if(Input.GetKeyDown(KeyCode.Menu) || Input.GetKeyDown(KeyCode.Escape))
			Back();
    }

    public virtual void OnGUI()
    {
		GUI.depth = -1;
		
		if(!isLoading)
		{
			// Example: a 1000-pixel-wide screen gives 1000*0.00091*0.67 ≈ 0.61, the factor applied
			// to every reference position and texture size below.
			float resizeFactor = Screen.width * 0.00091f * 0.67f;
			float screenSizeX = Screen.width;
			float screenSizeY = Screen.height;
			
			int width = 0;
			int height = 0;
			Rect butt = new Rect();
			//draw button textures
			
			int maxLevel = levels.Length;
	        int i;
			
			if(screenSizeX/screenSizeY >= 1.665f)
				GUI.DrawTexture(new Rect(screenSizeX*0.2f,screenSizeX*0.075f,screenSizeX*0.5f,screenSizeX*0.5f),golemAbility);
			else
				GUI.DrawTexture(new Rect(screenSizeX*0.25f,screenSizeX*0.1f,screenSizeX*0.5f,screenSizeX*0.5f),golemAbility);

			bool hoveringOverCurrentLevel = false;
			
			// Iterates from the last level down to the first, so earlier buttons are drawn on top
			// of later ones.
			for (i = maxLevel - 1; i > -1; i -= 1)
	        {
				float scl = 1.25f;
				
				int next = i+1;
				if(next > maxLevel-1)
					next = maxLevel - 1;
				
				GUI.depth = i;
				
				Texture2D tex = null;
				// Demo limit wins over the lock flag; a pressed button (selectedLevel == i) shows
				// the style's hover texture.
				if(i > demoMaxLevel - 1)
				{
					if (selectedLevel == i) {
						width = (int)(demoLocked.hover.background.width*scl);
						height = (int)(demoLocked.hover.background.height*scl);
						tex = demoLocked.hover.background;
						demoLastClick = Time.time;
					}
					else {
						width = (int)(demoLocked.normal.background.width*scl);
						height = (int)(demoLocked.normal.background.height*scl);
						tex = demoLocked.normal.background;
					}
				}
				else if(isLocked[i])
				{
					if (selectedLevel == i) {
						width = (int)(locked.hover.background.width*scl);
						height = (int)(locked.hover.background.height*scl);
						tex = locked.hover.background;
					}
					else {
						width = (int)(locked.normal.background.width*scl);
						height = (int)(locked.normal.background.height*scl);
						tex = locked.normal.background;
					}
				}
				else
				{
					if (selectedLevel == i) {
						width = (int)(levels[i].hover.background.width*scl);
						height = (int)(levels[i].hover.background.height*scl);
						tex = levels[i].hover.background;
						selectedLevel = i;
					}
					else {
						width = (int)(levels[i].normal.background.width*scl);
						height = (int)(levels[i].normal.background.height*scl);
						tex = levels[i].normal.background;
					}
				}
				
				// Centres the scaled texture on the scaled position; y is flipped because GUI
				// rects start at the top while pos measures from the bottom.
				butt = new Rect(pos[i].x * resizeFactor - width/2 * resizeFactor,Screen.height - pos[i].y * resizeFactor - height/2 * resizeFactor,width * resizeFactor,height * resizeFactor);
				
				// The current level, when playable, swings between 0.9 and 1.1 of its size through
				// m = 0.1*sin(4t), still centred on the same point.
				if(i == lastLevel && i < demoMaxLevel && !isLocked[i])
				{
					hoveringOverCurrentLevel = true;
					
					float w = width;
					float h = height;
					
					float m = 0.1f*Mathf.Sin(4*Time.time);
					
					butt = new Rect(pos[i].x * resizeFactor - w/2 * resizeFactor * (1+m),Screen.height - pos[i].y * resizeFactor - h/2 * resizeFactor * (1+m),w * resizeFactor * (1+m),h * resizeFactor * (1+m));
				}
				
	            GUI.DrawTexture(butt, tex);
				
				// Press records the level; release over the same level starts it, provided it is
				// within the demo limit and unlocked.
				if (StaticFunctions.IsMouseOverCirc2(butt,0.5f))
				{
					if (Input.GetMouseButtonDown(0)) {
						Debug.Log("Rect: " + butt);
						Debug.Log("Selected Level: " + i);
						selectedLevel = i;
					}
					else if (Input.GetMouseButtonUp(0))
					{
						if(selectedLevel == i)
						{
							if(i<=demoMaxLevel-1 && !isLocked[i])
							{
								main.currentLevelType = type;
			                    main.currentLevelIndex = selectedLevel;
								main.isRetryingLevel = false;

                                // When the genuine check is available and fails, or the flag was
                                // set before, the flag is saved, and with more than 20 levels in
                                // total the DRM scene is queued instead of the chosen level.
                                if ((Application.genuineCheckAvailable && !Application.genuine) || main.isHacked) {
                                    main.isHacked = true;
                                    main.Save();

                                    if (StaticFunctions.GetTotalLevelCount(main) > 20)
                                    {
                                        main.targetLevelName = "DRMScene";
                                        string drmLevelName = "LoadingScreenPirates";
                                        WELRETECApplication.LoadLevel(drmLevelName);
                                    }
                                    else
                                    {
                                        main.targetLevelName = sceneName[selectedLevel];
                                        WELRETECApplication.LoadLevel(StaticFunctions.GetLoadingScreen(type, selectedLevel));
                                    }
                                }
                                else
                                {
                                    main.targetLevelName = sceneName[selectedLevel];
                                    WELRETECApplication.LoadLevel(StaticFunctions.GetLoadingScreen(type, selectedLevel));
                                }
								// Stops further GUI and hides the page borders while the loading
								// screen takes over.
								isLoading = true;
								pageBorders.gameObject.active = false;
							}
						}
					}
				}
				
				// A trophy shows only once the next level is unlocked; for the last level next is
				// clamped to itself.
				if(!isLocked[i] && !isLocked[next] && i <= demoMaxLevel-1)
				{
					TrophyType trophy = TrophyType.Bronze;
					// Levels with no entry in trophies fall back to Bronze.
					if(i < trophies.Length)
						trophy = trophies[i];
					float trophyWidth = trophyBronze.width*resizeFactor*0.9f;
					float trophyHeight = trophyBronze.height*resizeFactor*0.9f;
					
					switch(trophy)
					{
					case TrophyType.Bronze:
						// Bronze sits 10 reference units lower than silver and gold; all three are
						// drawn at 0.75 of the 0.9-scaled bronze size.
						GUI.DrawTexture(new Rect(pos[i].x * resizeFactor + 70 * resizeFactor - trophyWidth/2,Screen.height - pos[i].y * resizeFactor + 90 * resizeFactor - trophyHeight/2,trophyWidth * 0.75f,trophyHeight * 0.75f), trophyBronze);
						break;
					case TrophyType.Silver:
						GUI.DrawTexture(new Rect(pos[i].x * resizeFactor + 70 * resizeFactor - trophyWidth/2,Screen.height - pos[i].y * resizeFactor + 80 * resizeFactor - trophyHeight/2,trophyWidth * 0.75f,trophyHeight * 0.75f), trophySilver);
						break;
					case TrophyType.Gold:
						GUI.DrawTexture(new Rect(pos[i].x * resizeFactor + 70 * resizeFactor - trophyWidth/2,Screen.height - pos[i].y * resizeFactor + 80 * resizeFactor - trophyHeight/2,trophyWidth * 0.75f,trophyHeight * 0.75f), trophyGold);
						break;
					default:
						break;
					}
				}
	        }
			
			width = backButton.normal.background.width;
			height = backButton.normal.background.height;
			// Anchored at the bottom-right corner, pushed 1% of the width past the right edge; it
			// pulses by ±5% only when no current level is pulsing.
			butt = new Rect(screenSizeX*1.01f - width * resizeFactor,Screen.height - height * resizeFactor,width * resizeFactor,height * resizeFactor);
			
			if(!hoveringOverCurrentLevel)
			{
				float m = 0.05f*Mathf.Sin(4*Time.time);
				
				butt = new Rect(screenSizeX*1.01f - width * resizeFactor * (1+m),Screen.height - height * resizeFactor * (1+m),width * resizeFactor * (1+m),height * resizeFactor * (1+m));
			}
			
			// Input.mousePosition starts at the bottom-left, so the GUI rect's y range is flipped
			// through Screen.height; a press outside it but inside the bottom-left square of side
			// 0.17 of the width arms the shop.
			if(Input.GetMouseButtonDown(0))
			{
				if(Input.mousePosition.x >= butt.xMin
					&& Input.mousePosition.x <= butt.xMax
					&& Input.mousePosition.y >= Screen.height - butt.yMax
					&& Input.mousePosition.y <= Screen.height - butt.yMin)
				{
					mouseDownOnBack = true;
				}
				else if(Input.mousePosition.x <= screenSizeX*0.17f && Input.mousePosition.y <= screenSizeX*0.17f)
					mouseDownOnShop = true;
			}
			if(Input.GetMouseButtonUp(0))
			{
				if(mouseDownOnBack == true
					&& Input.mousePosition.x >= butt.xMin
					&& Input.mousePosition.x <= butt.xMax
					&& Input.mousePosition.y >= Screen.height - butt.yMax
					&& Input.mousePosition.y <= Screen.height - butt.yMin)
				{
					// isLoading is set even if Back skipped the load because one was already
					// running.
					Back();
					isLoading = true;
				}
				else if(mouseDownOnShop == true && Input.mousePosition.x <= screenSizeX*0.17f && Input.mousePosition.y <= screenSizeX*0.17f)
				{
					// The shop route goes through the interlude screen and records the current
					// scene for returning; on PC the release does nothing.
					if(!main.isPC)
					{
						main.previousLevelName = Application.loadedLevelName;
						main.targetLevelName = "Shop";
						WELRETECApplication.LoadLevel("InterludeAndMemoryScreen");
					}
				}
				// Runs after the level loop, so a level release in this pass has already been
				// checked against selectedLevel.
				selectedLevel = -1;
				mouseDownOnBack = false;
				mouseDownOnShop = false;
			}
		}
    }

    public virtual void Back()
    {
		if(!Application.isLoadingLevel)
			WELRETECApplication.LoadLevel("MemoryCleaningScreen");
    }
	
	private void Localize()
	{
		LocalizeTextures();
		LocalizeGUIStyles();
	}
	
	private void LocalizeTextures()
	{
		// Swaps the title texture for the one returned by Localization.
		golemAbility = Localization.LocalizeImage(golemAbility);
	}
	
	private void LocalizeGUIStyles()
	{
		
		Localization.LocalizeGUIStyle(locked,false);
		Localization.LocalizeGUIStyle(backButton,false);
		
		for(int i = 0; i < levels.Length; i++)
		{
			Localization.LocalizeGUIStyle(levels[i],false);
		}
		
		Localization.LocalizeGUIStyle(demoLocked,false);
	}
}
