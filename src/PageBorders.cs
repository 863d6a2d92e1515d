/*
 * Draws the menu page frame on every OnGUI: top and bottom border images, score and medal
 * counters, and cart and back buttons. Start binds to a valid MainStateMachine, and OnGUI falls
 * back to a lookup if none was found. Awake swaps textures and styles for localized versions
 * before Start runs. Button presses are tracked in two flags that select an enlarged pressed
 * sprite until the mouse is released.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class PageBorders : MonoBehaviour
{
	public Texture2D topMargin;
	public Texture2D bottomMargin;
	public Texture2D medalIcon;
	public Texture2D coinsIcon;
	public GUIStyle textStyle;
	public GUIStyle textStyleBig;
	public Texture2D backButton;
	public Texture2D cartIcon;
	public WhiteFade whiteFade;
	public MainStateMachine main;
	private bool mouseDownOnCart = false;
	private bool mouseDownOnBack = false;
	private int trophyCount = 0;
	public bool bottomLinePremium = false;
	public bool enableBack = true;
	
	/// <summary>
	/// If several valid machines exist, the last one enumerated wins. The medal count is read once
	/// here and is not refreshed afterwards.
	/// </summary>
	public virtual void Start()
	{		
		//Find MainStateMachine that is valid
		//Since it's an integration of editor and game mode, we need to support finding multiple
		foreach(var machine in (MainStateMachine[])FindObjectsOfType(typeof(MainStateMachine)))
			if(machine.valid)
				main = machine;
		
		//Set Trophy Count
		if(main)
			trophyCount = StaticFunctions.GetMedalCount(main);
	}
	
	//Localize after setting scene
	//Localization is done in Awake so it's done before Start,
	// hence before Texture is set -- Start happens after Awake
	public virtual void Awake()
	{
		Localize();
	}
	
 virtual public void  OnGUI  (){
		if(!main)
			main = MainStateMachine.GetMainStateMachine();
			
		float h = Screen.height;
		float w = Screen.width;
		
		// Layout is scaled to an 800-pixel reference width, so at w = 1600 the ratio is 2 and a
		// 128-unit button becomes 256 pixels.
		float ratio = w * 1.0f / 800.0f;
		float cornerSize;
		float buttonSize;
		Vector2 mousePos = new Vector2(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y);
		bool mouseDown = UnityEngine.Input.GetMouseButtonDown(0);
		
		//Draw Border
		cornerSize = w;
		buttonSize = w / 2;
		if(bottomMargin && !bottomLinePremium)
			GUI.DrawTexture(new Rect(0, h - buttonSize+1, cornerSize, buttonSize), bottomMargin);
		if(topMargin)
			GUI.DrawTexture(new Rect(0, -1, cornerSize, 0.8f*buttonSize), topMargin);
		
		//Handle button states
		if(mouseDown)
		{
			// Input.mousePosition has its origin at the bottom-left, so this tests the bottom-left
			// 128*ratio square where the cart is drawn.
			if(!(mousePos.x >= 128*ratio) && !(mousePos.y >= 128*ratio))
				mouseDownOnCart = true;
			
			// The back-button test is the bottom-right square, using the same bottom-up y.
			if( enableBack &&
				!(mousePos.x <= w - 128*ratio) &&
				!(mousePos.y >= 128*ratio))
				mouseDownOnBack = true;
		}
		
		
		//Draw Cart Button
		if(cartIcon && main && !main.isPC)
		{
			//Enabled and button clicked
			if(mouseDownOnCart)
				GUI.DrawTexture(new Rect(0 - 16*ratio, h - 128*ratio - 60*ratio, 128*ratio + 64*ratio, 128*ratio + 64*ratio), cartIcon);
			//Enabled but button released
			else
				GUI.DrawTexture(new Rect(0, h - 128*ratio, 128*ratio, 128*ratio), cartIcon);
		}
		
		
		if(topMargin && main)
		{					
			//Draw Flake Icon
			GUI.DrawTexture(new Rect(3*ratio, 3, 55*ratio, 55*ratio), coinsIcon);
			// Screens narrower than 600 pixels use the smaller text style; wider ones use
			// textStyleBig.
			if(w < 600)
				GUI.Label(new Rect(60*ratio, 0, 125*ratio, 55*ratio), Localization.LocalizeFloat(main.playerScore), textStyle);
			else
				GUI.Label(new Rect(60*ratio, 0, 125*ratio, 55*ratio), Localization.LocalizeFloat(main.playerScore), textStyleBig);
			
			
			//Draw medal icon
			GUI.DrawTexture(new Rect(625*ratio, 0, 55*ratio, 55*ratio), medalIcon);
			if(w < 600)
				GUI.Label(new Rect(650*ratio, 0, 175*ratio, 55*ratio), trophyCount + "/100", textStyle);
			else
				GUI.Label(new Rect(650*ratio, 0, 175*ratio, 55*ratio), trophyCount + "/100", textStyleBig);
		}
		
		//Draw back button
		if(enableBack)
		{
			// The pressed sprite is enlarged and pushed slightly past the right edge so it appears
			// to pop out of the corner.
			if(mouseDownOnBack)
				GUI.DrawTexture(new Rect(1.01f*w - 128*ratio - 40*ratio, 0.98f*h - 128*ratio - 40*ratio, (128*ratio + 64*ratio)*0.8f, (128*ratio + 64*ratio)*0.8f), backButton);
			else
				GUI.DrawTexture(new Rect(1*w - 128*ratio, 0.98f*h - 128*ratio , 128*ratio, 128*ratio), backButton);
		}
		
		
		//Reset Variables
		if(UnityEngine.Input.GetMouseButtonUp(0))
		{
			// Both flags are cleared only on release, so a pressed sprite stays drawn for as long
			// as the button is held.
			mouseDownOnCart = false;
			mouseDownOnBack = false;
		}
	}
	
	public virtual void SetEnableBackButton(bool enableBack)
	{
		this.enableBack = enableBack;
	}
	
	public static PageBorders GetPageBorders()
	{
		return (PageBorders)FindObjectOfType(typeof(PageBorders));
	}
	
	/*
		Private Methods
	 */
	
	private void Localize()
	{
		LocalizeTextures();
		LocalizeGUIStyles();
	}
	
	private void LocalizeTextures()
	{
		// Each texture is replaced by its localized version. cartIcon is not passed through here.
		topMargin = Localization.LocalizeImage(topMargin);
		bottomMargin = Localization.LocalizeImage(bottomMargin);
		medalIcon = Localization.LocalizeImage(medalIcon);
		coinsIcon = Localization.LocalizeImage(coinsIcon);
		backButton = Localization.LocalizeImage(backButton);
	}
	
	private void LocalizeGUIStyles()
	{
		Localization.LocalizeGUIStyle(textStyle, false);
		// The second argument distinguishes the big text style from the normal one.
		Localization.LocalizeGUIStyle(textStyleBig, true);
	}
	
 virtual public void  Main  (){}
}
