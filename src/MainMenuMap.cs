/*
 * Shows the world map of golem types: a back button that returns to the main menu and, through
 * DrawGUI, one marker per type projected from a 3D anchor onto the screen. Each type owns four
 * inspector fields: a style, a lock texture, an anchor transform and the levels panel it opens.
 * NCompleted reads per-type counts from the MainStateMachine to decide whether a type is open, and
 * DrawGUI uses that to draw either a clickable button or the lock image. Moving between screens is
 * done by activating the target object and deactivating this one.
 */
using UnityEngine;

[ExecuteInEditMode]
[System.Serializable]
public class MainMenuMap : MonoBehaviour 
{
	public Transform cam;
	public Texture2D bkg;
	
	public GUIStyle backButton;
	
	public GUIStyle crystal;
	public GUIStyle air;
	public GUIStyle darkness;
	public GUIStyle earth;
	public GUIStyle fire;
	public GUIStyle water;
	public GUIStyle nature;
	public GUIStyle mud;
	public GUIStyle lava;
	public GUIStyle ice;
	public GUIStyle plasma;
	public GUIStyle mist;
	public GUIStyle obsidian;
	public GUIStyle smoke;
	public GUIStyle steam;
	public GUIStyle sand;
	public GUIStyle planet;
	
	
	public Texture2D lockCrystal;
	public Texture2D lockAir;
	public Texture2D lockDarkness;
	public Texture2D lockEarth;
	public Texture2D lockFire;
	public Texture2D lockWater;
	public Texture2D lockNature;
	public Texture2D lockMud;
	public Texture2D lockLava;
	public Texture2D lockIce;
	public Texture2D lockPlasma;
	public Texture2D lockMist;
	public Texture2D lockObsidian;
	public Texture2D lockSmoke;
	public Texture2D lockSteam;
	public Texture2D lockSand;
	public Texture2D lockPlanet;
	
	public Transform trCrystal;
	public Transform trAir;
	public Transform trDarkness;
	public Transform trEarth;
	public Transform trFire;
	public Transform trWater;
	public Transform trNature;
	public Transform trMud;
	public Transform trLava;
	public Transform trIce;
	public Transform trPlasma;
	public Transform trMist;
	public Transform trObsidian;
	public Transform trSmoke;
	public Transform trSteam;
	public Transform trSand;
	public Transform trPlanet;
	
	/// <summary>
	/// Size factor for the back button only; DrawGUI computes its own factor from depth.
	/// </summary>
	public float scale = 0.5f;
	
	public MainStateMachine main;
	
	public Transform levelsCrystal;
	public Transform levelsAir;
	public Transform levelsDarkness;
	public Transform levelsEarth;
	public Transform levelsFire;
	public Transform levelsWater;
	public Transform levelsNature;
	public Transform levelsMud;
	public Transform levelsLava;
	public Transform levelsIce;
	public Transform levelsPlasma;
	public Transform levelsMist;
	public Transform levelsObsidian;
	public Transform levelsSmoke;
	public Transform levelsSteam;
	public Transform levelsSand;
	public Transform levelsPlanet;
	
	/// <summary>
	/// Planet opens only when the summed counts exceed this, so a total of exactly 60 keeps it
	/// locked and 61 opens it.
	/// </summary>
	public int FINAL_CONDITION = 60;
	
	public Transform mainMenu;
	
	public Transform whiteFade;
	public bool drawGUI = true;
	
	private bool buttonDown = false;
	
	public void Start()
	{
		// Any valid MainStateMachine replaces the inspector value; with several, the last one
		// found wins, and with none the inspector value stays.
		foreach( MainStateMachine main1 in (MainStateMachine[])FindObjectsOfType (typeof(MainStateMachine)))
		{
			if( main1.valid)
			{
				main = main1;
			}
		}
		
	}
	
	public void Update()
	{
		// Q or Escape returns to the main menu the same way the back button does.
		if( Input.GetKeyDown("q") || Input.GetKeyDown(KeyCode.Escape) )
		{
			mainMenu.gameObject.SetActiveRecursively(true);
			gameObject.SetActiveRecursively(false);
		}
		
		if( Input.GetMouseButtonDown(0))
			buttonDown = true;
		else if( Input.GetMouseButtonUp(0))
			buttonDown = false;
	}
	
	/// <summary>
	/// Draws the back button.
	/// </summary>
	public void OnGUI()
	{
		if( drawGUI )
		{
			int screenWidth = Screen.width;
			int screenHeight = Screen.height;
			
			int widthButton = 0;
	        int heightButton = 0;
			
			float scale_ = scale;
		
			//back button
			widthButton = (int)(backButton.normal.background.width*1.25f);
			heightButton = (int)(backButton.normal.background.height*1.25f);
			
			// The button is 1.25 times its background texture, then scaled: an 80x40 texture with
			// scale 0.5 gives 100x50, drawn at 50x25 with its corner 12.5 pixels from the right
			// edge and 10 from the bottom.
			if (GUI.Button(new Rect(screenWidth - 25*scale_ - widthButton*scale_, screenHeight - 20*scale_ - heightButton*scale_, widthButton*scale_, heightButton*scale_), string.Empty, backButton))
			{
				mainMenu.gameObject.SetActiveRecursively(true);
				gameObject.SetActiveRecursively(false);
			}
		}
    }
	
	/// <summary>
	/// Draws the marker for one type; it uses GUI.Button and GUI.DrawTexture, which Unity only
	/// allows during an OnGUI pass, so it must be called from one. The type selects its style, lock
	/// texture, anchor and levels panel from the fields above.
	/// </summary>
	public void DrawGUI( GolemType type ) 
	{
        int width = Screen.width;
        int height = Screen.height;
        
        int widthButton = 0;
        int heightButton = 0;
		
		float scale_ = scale;
		
		
		int numArqueology = 0;
		
		float distanceFromCam = 3;
		Vector3 offsetAngle = new Vector3(0,1,0);
		
		
		Rect rect = new Rect();
		
		Vector3 positionDraw = new Vector3();
		Texture2D lockTexture = null;
		GUIStyle guiStyle = null;
		
		Transform trType = null;
		Transform levelsType = null;
		
		switch( type )
		{
			case GolemType.Crystal :
				guiStyle = crystal;
				lockTexture = lockCrystal;
				trType = trCrystal;
				levelsType = levelsCrystal;
				break;
			case GolemType.Air :
				guiStyle = air;
				lockTexture = lockAir;
				trType = trAir;
				levelsType = levelsAir;
				break;
			case GolemType.Darkness :
				guiStyle = darkness;
				lockTexture = lockDarkness;
				trType = trDarkness;
				levelsType = levelsDarkness;
				break;
			case GolemType.Earth :
				guiStyle = earth;
				lockTexture = lockEarth;
				trType = trEarth;
				levelsType = levelsEarth;
				break;
			case GolemType.Fire :
				guiStyle = fire;
				lockTexture = lockFire;
				trType = trFire;
				levelsType = levelsFire;
				break;
			case GolemType.Water :
				guiStyle = water;
				lockTexture = lockWater;
				trType = trWater;
				levelsType = levelsWater;
				break;
			case GolemType.Nature :
				guiStyle = nature;
				lockTexture = lockNature;
				trType = trNature;
				levelsType = levelsNature;
				break;
			case GolemType.Mud :
				guiStyle = mud;
				lockTexture = lockMud;
				trType = trMud;
				levelsType = levelsMud;
				break;
			case GolemType.Lava :
				guiStyle = lava;
				lockTexture = lockLava;
				trType = trLava;
				levelsType = levelsLava;
				break;
			case GolemType.Ice :
				guiStyle = ice;
				lockTexture = lockIce;
				trType = trIce;
				levelsType = levelsIce;
				break;
			case GolemType.Plasma :
				guiStyle = plasma;
				lockTexture = lockPlasma;
				trType = trPlasma;
				levelsType = levelsPlasma;
				break;
			case GolemType.Mist :
				guiStyle = mist;
				lockTexture = lockMist;
				trType = trMist;
				levelsType = levelsMist;
				break;
			case GolemType.Obsidian :
				guiStyle = obsidian;
				lockTexture = lockObsidian;
				trType = trObsidian;
				levelsType = levelsObsidian;
				break;
			case GolemType.Smoke :
				guiStyle = smoke;
				lockTexture = lockSmoke;
				trType = trSmoke;
				levelsType = levelsSmoke;
				break;
			case GolemType.Steam :
				guiStyle = steam;
				lockTexture = lockSteam;
				trType = trSteam;
				levelsType = levelsSteam;
				break;
			case GolemType.Sand :
				guiStyle = sand;
				lockTexture = lockSand;
				trType = trSand;
				levelsType = levelsSand;
				break;
			case GolemType.Planet :
				guiStyle = planet;
				lockTexture = lockPlanet;
				trType = trPlanet;
				levelsType = levelsPlanet;
				break;
		}
		
		widthButton = guiStyle.normal.background.width;
		heightButton = guiStyle.normal.background.height;
		
		numArqueology = NCompleted( type );
		
		// The anchor is raised one unit before projection so the marker sits above it.
		positionDraw = cam.camera.WorldToScreenPoint(trType.position + offsetAngle);
		
		// A depth of zero or less means the point is at or behind the camera, so nothing is drawn.
		if( positionDraw.z <= 0 )
			return;
		
		// The size factor shrinks with depth: at depth 3 it is 2*atan(1), about 1.57, at depth 6
		// about 0.93, and it approaches pi as the point nears the camera.
		scale_ = 2*Mathf.Atan2(distanceFromCam,positionDraw.z);		
		
		// Screen points have their origin at the bottom left and GUI rects at the top left, so y
		// is flipped with the screen height; the rect is centred on the projected point. Half
		// sizes use integer division before scaling, so a 101-pixel width halves to 50.
		rect = new Rect( positionDraw.x - widthButton/2*scale_, height - positionDraw.y - heightButton/2*scale_, widthButton*scale_, heightButton*scale_);
		
		numArqueology = NCompleted( type );
		// Zero or more means the type is open, even with no levels done; -1 means locked.
		if( numArqueology >= 0)
		{
			//click button
			if (GUI.Button(rect, string.Empty, guiStyle))
			{
				// Opening the type's levels panel deactivates this map, which also stops its
				// Update and OnGUI.
				levelsType.gameObject.active = true;
				gameObject.active = false;
			}
		}
		else
			GUI.DrawTexture( rect, lockTexture );
		}
	
	/// <summary>
	/// Returns the type's count from the MainStateMachine when its unlock rule holds, otherwise -1.
	/// Crystal is always open; the next five open as the Crystal count reaches 3 to 7; each mixed
	/// type needs at least 2 in both of its two parents.
	/// </summary>
	public int NCompleted( GolemType type )
	{
		int completedLevel = -1;
		switch( type )
		{
			case GolemType.Crystal:
				completedLevel = main.nCrystal;
				break;
			
			case GolemType.Earth:
				if( main.nCrystal >= 3 )
					completedLevel = main.nEarth;
				break;
			case GolemType.Water:
				if( main.nCrystal >= 4 )
					completedLevel = main.nWater;
				break;
			case GolemType.Air:
				if( main.nCrystal >= 5 )
					completedLevel = main.nAir;
				break;
			case GolemType.Fire:
				if( main.nCrystal >= 6 )
					completedLevel = main.nFire;
				break;
			case GolemType.Darkness:
				if( main.nCrystal >= 7 )
					completedLevel = main.nDarkness;
				break;
			
			case GolemType.Nature:
				// For example Nature with nEarth 2 and nWater 1 stays at -1, and opens once nWater
				// reaches 2.
				if( main.nEarth >= 2 && main.nWater >= 2 )
					completedLevel = main.nNature;
				break;
			case GolemType.Mud:
				if( main.nDarkness >= 2 && main.nWater >= 2)
					completedLevel = main.nMud;
				break;
			case GolemType.Lava:
				if( main.nEarth >= 2 && main.nFire >= 2 )
					completedLevel = main.nLava;
				break;
			case GolemType.Ice:
				if( main.nWater >= 2 && main.nAir >= 2 )
					completedLevel = main.nIce;
				break;
			case GolemType.Plasma:
				if( main.nDarkness >= 2 && main.nFire >= 2 )
					completedLevel = main.nPlasma;
				break;
			case GolemType.Mist:
				if( main.nAir >= 2 && main.nDarkness >= 2 )
					completedLevel = main.nMist;
				break;
			case GolemType.Obsidian:
				if( main.nEarth >= 2 && main.nDarkness >= 2 )
					completedLevel = main.nObsidian;
				break;
			case GolemType.Smoke:
				if( main.nAir >= 2 && main.nFire >= 2 )
					completedLevel = main.nSmoke;
				break;
			case GolemType.Steam:
				if( main.nWater >= 2 && main.nFire >= 2 )
					completedLevel = main.nSteam;
				break;
			case GolemType.Sand:
				if( main.nAir >= 2 && main.nEarth >= 2 )
					completedLevel = main.nSand;
				break;
			
			case GolemType.Planet:
				// The sum covers the fifteen counts listed; nSand and nPlanet are not part of it.
				if( (main.nCrystal + main.nAir + main.nDarkness+
					main.nEarth + main.nFire + main.nWater+
					main.nNature + main.nMud + main.nLava+
					main.nIce + main.nPlasma + main.nMist+
					main.nObsidian + main.nSmoke + main.nSteam) > FINAL_CONDITION )
					completedLevel = main.nPlanet;
				break;
			
		}
		
		return completedLevel;
	}
}
