/*
 * Scrolling credits screen drawn with immediate-mode GUI. Three parallel lists describe each row:
 * a full-width image, a left-side section header, and a golem picture that fades in as its row
 * passes, with row i placed i times 0.4 screen widths down. The scroll position advances each call
 * by a velocity that mouse drags adjust, and it wraps between one row above the start and one row
 * past the end. Scrolling far enough unlocks an achievement, and releasing on the back arrow
 * leaves through a white fade. Start localizes the textures before building the lists, so the
 * lists hold the localized ones.
 */
using System;
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode()]
public class Credits : MonoBehaviour {
	
	const float CREDIT_TEXTURES_SIZE_X = 0.4f; //relative to every vertical texture
	const float ALL_CREDIT_TEXTURES_SIZE_X = 0.85f; //for every vertical texture
	/// <summary>
	/// Row spacing as a fraction of screen width; one row is 0.4 * screenW pixels, for example 320
	/// px on a screen 800 px wide.
	/// </summary>
	const float CREDIT_TEXTURES_Y_INCREMENT = 0.4f;
	const float INIT_OFFSET = 0;
	
	/// <summary>
	/// Weight of the newest drag sample in the velocity update; the previous velocity keeps a
	/// weight of 0.9.
	/// </summary>
	const float ADAPTATION_FACTOR = 0.1f;
	const float REDUCTION_FACTOR = 1f;
	
	public Texture2D brineNiaTexture;
	
	public Texture2D bkg;
	public Texture2D title;
	
	//sections
	public Texture2D art;
	public Texture2D programming;
	public Texture2D design;
	public Texture2D management;
	public Texture2D music;
	public Texture2D marketing;
	public Texture2D velsatro;
	
	// Golems
	public Texture2D golem1;
	public Texture2D golem2;
	public Texture2D golem3;
	public Texture2D golem4;
	public Texture2D golem5;
	public Texture2D golem6;

	//Get Coins
	public Texture2D coinsTexture;
	
	//Apprentice
	public Texture2D apprenticeTexture;
	
	public Texture2D speechBubble;
	public GUIStyle textStyle;
	public GUIStyle textStyleBig;
	
	/// <summary>
	/// Parallel lists indexed by row; a null entry leaves that column empty for the row.
	/// ReloadArrays keeps all three the same length.
	/// </summary>
	UnityScript.Lang.Array creditAllSectionTextures = new UnityScript.Lang.Array(  );
	UnityScript.Lang.Array creditLeftSectionTextures = new UnityScript.Lang.Array(  );
	UnityScript.Lang.Array creditGolemTextures = new UnityScript.Lang.Array(  );
	
	MainStateMachine main;
	
	private float getCoinsOffsetX = 0.9f;
	private float getCoinsOffsetY = ALL_CREDIT_TEXTURES_SIZE_X;
	
	private float getCoinsSizeX = 0.15f;
	private float getCoinsSizeYFactor = 1;
	
	private float backOffsetX = 0.9f;
	private float backOffsetY = 0.82f;
	
	private float backSizeX = 0.15f;
	private float backSizeYFactor = 1;
	
	/// <summary>
	/// While pressed, the back arrow is drawn 1.5 times larger and shifted to stay centered.
	/// </summary>
	private float selectedButtonFactor = 1.5f;
	
	public Texture2D backArrowTexture;
	public Texture2D getCoinsTexture;
	
	public bool isBackButtonPressed = false;
	public bool isGetCoinsButtonPressed = false;
	
	private Vector3 mouseLastPos;
	
	private bool isDragging = false;
	
	private float mouseOffset;
	private float timeOffset;
	
	public float scrollSpeed = 5;
	public WhiteFade whiteFade;
	
	
	public float t0;
	/// <summary>
	/// Time of the previous OnGUI call; the gap between calls scales movement. Later OnGUI calls in
	/// the same frame see a gap of 0 and add nothing.
	/// </summary>
	public float previousTime;
	/// <summary>
	/// Scroll position in pixels; it is wrapped in OnGUI and used for drawing.
	/// </summary>
	public float velocityOffset;
	/// <summary>
	/// In screen widths per second; a positive value increases the offset and moves the content up.
	/// </summary>
	public float velocity = 0.0001f;
	/// <summary>
	/// Grows like velocityOffset but is never wrapped, so it tracks the total distance scrolled for
	/// the end-of-credits check.
	/// </summary>
	public float realOffset;
	
	private bool isFoundExtraCoins = false;
	
	
	
	
	public void Awake()
	{
		TapjoyPlugin.requestFeaturedApp();
		t0 = Time.time;
		previousTime = t0;
	}
	
	// Use this for initialization
	public void Start () {
		main = MainStateMachine.GetMainStateMachine();
		Localize();
		ReloadArrays();
	}
	
	private void ReloadArrays()
	{
		creditLeftSectionTextures.clear();
		// The two leading nulls leave the title and brineNiaTexture rows with no header or golem.
		creditLeftSectionTextures.Push(null);
		creditLeftSectionTextures.Push(null);
		creditLeftSectionTextures.Push(management);
		creditLeftSectionTextures.Push(design);
		creditLeftSectionTextures.Push(art);
		creditLeftSectionTextures.Push(programming);
		creditLeftSectionTextures.Push(marketing);
		creditLeftSectionTextures.Push(music);
		
		creditAllSectionTextures.clear();
		creditAllSectionTextures.Push(title);
		creditAllSectionTextures.Push(brineNiaTexture);
		creditAllSectionTextures.Push(null);
		creditAllSectionTextures.Push(null);
		creditAllSectionTextures.Push(null);
		creditAllSectionTextures.Push(null);
		creditAllSectionTextures.Push(null);
		creditAllSectionTextures.Push(null);
		
		creditGolemTextures.clear();
		creditGolemTextures.Push(null);
		creditGolemTextures.Push(null);
		creditGolemTextures.Push(golem4);
		creditGolemTextures.Push(golem3);
		creditGolemTextures.Push(golem1);
		creditGolemTextures.Push(golem2);
		creditGolemTextures.Push(golem6);
		creditGolemTextures.Push(golem5);
		
		// The optional extra row is added to all three lists, keeping them equal in length: 8 rows
		// or 9.
		if(main.IsShownVelsatro())
		{
			creditLeftSectionTextures.Push(null);
			creditAllSectionTextures.Push(velsatro);
			creditGolemTextures.Push(null);
		}
		
	}
	
	public void OnGUI()
	{
		float nextTime = Time.time - t0;
		
		timeOffset = nextTime * scrollSpeed * ((float)Screen.height / 480);
		
		
		
		float screenW = Screen.width;
		float screenH = Screen.height;
		
		Vector2 mousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		
		bool isCurrentMouseDown = Input.GetMouseButtonDown(0);
		bool isCurrentMouseUp = Input.GetMouseButtonUp(0);
		
		float lapse = Time.time - previousTime;
		previousTime = Time.time;
		
		// Example: velocity 0.0001, width 800 px and a gap of 0.02 s give 0.0016 px per call.
		realOffset += velocity * screenW * lapse;
		velocityOffset += velocity * screenW * lapse;
		// With 8 rows on 800 px, the wrap range runs from -320 to (8 + 1) * 320 = 2880.
		float maxOffsetY = INIT_OFFSET + (creditAllSectionTextures.length + 1) * CREDIT_TEXTURES_Y_INCREMENT * screenW;
		float minOffsetY = -CREDIT_TEXTURES_Y_INCREMENT * screenW;
		
		// Offset at which the last row reaches the first row's starting spot; with 8 rows on 800
		// px it is 7 * 320 = 2240.
		float sectionEnd = INIT_OFFSET + (creditAllSectionTextures.length - 1) * CREDIT_TEXTURES_Y_INCREMENT * screenW;
		
		// Jumping to the opposite end makes the scroll loop in either direction.
		if(velocityOffset < minOffsetY)
		{
			velocityOffset = maxOffsetY;
		}
		else if(velocityOffset > maxOffsetY)
		{
			velocityOffset = minOffsetY;
		}
			
		float offset = velocityOffset;
		
		
		//Background
		GUI.DrawTexture(new Rect(0, screenH / 2 - screenW / 2, screenW, screenW), bkg);
		
		for(int i = 0; i < creditAllSectionTextures.length; ++i)
        {
			GUI.color = new Color(1, 1, 1, 1);
			
			// Row i is drawn at y = 0.2 * screenH - offset + i * 0.4 * screenW, so rows rise as
			// the offset grows.
			if(creditAllSectionTextures.length > i && (Texture)creditAllSectionTextures[i])
				GUI.DrawTexture(  new Rect(0.075f * screenW, screenH * 0.4f / 2 - offset + i * CREDIT_TEXTURES_Y_INCREMENT*screenW, screenW * ALL_CREDIT_TEXTURES_SIZE_X, screenW* ALL_CREDIT_TEXTURES_SIZE_X),(Texture)creditAllSectionTextures[i] );
			if(creditLeftSectionTextures.length > i && (Texture)creditLeftSectionTextures[i])
				GUI.DrawTexture( new Rect(0.1f*screenW, screenH * 0.4f / 2 - offset + i * CREDIT_TEXTURES_Y_INCREMENT*screenW, screenW * CREDIT_TEXTURES_SIZE_X, screenW * CREDIT_TEXTURES_SIZE_X ),(Texture)creditLeftSectionTextures[i] );
			
			if(creditGolemTextures.length > i && (Texture)creditGolemTextures[i])
			{
				// t measures how far the offset is past this row's own start, with π per row
				// spacing. Clamped to [-π, π], its cosine is 1 when the row is at its start, 0
				// half a row away and negative beyond that. Example: on 800 px, an offset of
				// exactly i * 320 gives t = 0 and alpha 1.
				float t = (offset-(INIT_OFFSET+(i+0) * CREDIT_TEXTURES_Y_INCREMENT*screenW))*Mathf.PI/(CREDIT_TEXTURES_Y_INCREMENT*screenW);
				float tempt = t;
				
				if(tempt < -Mathf.PI)
					tempt = -Mathf.PI;
				else if(tempt > Mathf.PI)
					tempt = Mathf.PI;
				
				float alpha = Mathf.Cos(tempt);
				GUI.color = new Color(1, 1, 1, alpha);
				GUI.DrawTexture(new Rect(screenW * 0.6f, screenH * 0.5f - screenW * 0.33f / 2, screenW * 0.33f, screenW * 0.33f),(Texture)creditGolemTextures[i] );
			}
				
				
        }
		// Reset so the button is not drawn with the golem's fade.
		GUI.color = new Color(1, 1, 1, 1);
		
		//Back button
		float backSizeXCurrent = backSizeX;
        if(isBackButtonPressed)
			backSizeXCurrent = backSizeX * selectedButtonFactor;
		
		if(backArrowTexture)
			PYXGUI.DrawCenteredTexture(backOffsetX - (backSizeXCurrent - backSizeX) / 2, backOffsetY + -(backSizeXCurrent - backSizeX) / 2, backSizeXCurrent, backSizeYFactor, Screen.width, Screen.height, backArrowTexture);
		GUI.color = new Color(1, 1, 1, 1);
		
		//Get Coins
		if(main && !main.IsFoundCreditsExtraCoins() && realOffset >= sectionEnd)
		{
			main.UnlockAchievement(Achievement.CreditsCoins);
			main.Save();
		}
		 
		if(isDragging && lapse > 0)
		{
			// Vertical mouse movement since the last call, in screen widths per second.
			// Input.mousePosition.y grows upward, so dragging up gives a positive sample and moves
			// the content up with the pointer.
			float vt = (mousePos.y - mouseLastPos.y) * 1 / (screenW * lapse);
			// Velocity is updated only while dragging, so after release it keeps its last value
			// and the scroll continues at that speed.
			velocity = 0.9f * velocity + ADAPTATION_FACTOR * vt;
		}
		
		if(isCurrentMouseDown)
		{
			
			// The hit test uses the button's normal size, not the enlarged one.
			if(WELRETECInput.IsMouseInRectangle(backOffsetX, backOffsetY, backSizeX, backSizeYFactor, Screen.width, Screen.height))
				isBackButtonPressed = true;
			
			isDragging = true;
		}
        
		if(isCurrentMouseUp)
		{
			// Buttons act on release, not on press.
			if(isBackButtonPressed)
				Back();
				
			if(isGetCoinsButtonPressed)
				GetCoins();
				
			isDragging = false;
			isBackButtonPressed = false;
			isGetCoinsButtonPressed = false;
		}
		
		// Stored on every call so the next drag sample measures the movement since this call.
		mouseLastPos = mousePos;
		
	}
	
	public void Back()
	{
		// Does nothing while a level is loading, so a second tap during the fade starts no second
		// load.
		if(main && !Application.isLoadingLevel)
		{
			main.targetLevelName = "MainMenu_iOS";
			whiteFade.LoadLevel("InterludeAndMemoryScreen");
			
		}
	}

	/// <summary>
	/// Sets the flag that stops the achievement check in OnGUI, then saves.
	/// </summary>
	public void GetCoins()
	{

		if(main)
		{
			main.SetFoundCreditsExtraCoins(true);
			main.Save();
		}
		
		if(main)
		{
			main.SetFoundCreditsExtraCoins(true);
			main.Save();
		}
		
	}
	
	private void Localize() {
		LocalizeTextures();
		LocalizeGUIStyles();
    }
	
	/**
	 * Localizes all needed images
	 * */
	 
   	private void LocalizeTextures()
	{
		// The fields are overwritten with the returned textures; golem textures are not localized.
		title = Localization.LocalizeImage(title);
		art = Localization.LocalizeImage(art);
		programming = Localization.LocalizeImage(programming);
		design = Localization.LocalizeImage(design);
		management = Localization.LocalizeImage(management);
		marketing = Localization.LocalizeImage(marketing);
		music = Localization.LocalizeImage(music);
		velsatro = Localization.LocalizeImage(velsatro);
	}
	
	/**
	 * Loads GUIStyles with localized data
	 * */
	private void LocalizeGUIStyles()
	{
		Localization.LocalizeGUIStyle(textStyle, false);
		Localization.LocalizeGUIStyle(textStyleBig, true);
	}

    public void Main() {
    }
}
