/*
 * Draws an immediate-mode options menu on a 2048x1536 virtual canvas scaled to the screen, with
 * the layout chosen in Awake from the device type. Choices live in the selected* fields, which are
 * copied from the active profile in Awake. Accept writes back only the fields that belong to the
 * current screen and saves the profile; Cancel either quits or, on a desktop sub-screen, returns
 * to the main screen after reloading that screen's fields. Desktop has a main screen leading to
 * video and audio sub-screens, handheld shows music and SFX on/off buttons plus languages, and
 * console shows only languages. Picking a flag reloads the language and every displayed string at
 * once.
 */
using UnityEngine;
using Boo.Lang;


[System.Serializable]
public class OptionsScreen : MonoBehaviour
{
	/// <summary>
	/// Every Rect here is in this canvas space, and OnGUI scales it to the real screen, so x 1024
	/// always lands at the horizontal middle.
	/// </summary>
	private const float originalHeight = 1536; 
	private const float originalWidth = 2048; 
	
	public GUISkin currentSkin;

	public Texture2D backgroundTexture;
	public Texture2D options_atlas;
	
	private static Rect R_ON_BUTTON;
	private static Rect R_OFF_BUTTON_LABEL;
	
	// Label Misc Rectangles
	private static Rect R_MUSIC_LABEL 				= new Rect (250, 6, 1536, 480);
	private static Rect R_SFX_LABEL   				= new Rect (250, 370, 1536, 480);
	private static Rect R_LANG_LABEL 	 			= new Rect (250, 646, 1536, 480);

	private static Rect R_VIDEO_OPT_LABEL 	 		= new Rect (424, 298, 1200, 150);
	private static Rect R_SOUND_OPT_LABEL 	 		= new Rect (424, 575, 1200, 150);
	private static Rect R_SCR_RES_LABEL   	 		= new Rect (250, 196, 1536, 480);
	private static Rect R_CURRENT_SCR_RES_LABEL   	= new Rect (250, 296, 1536, 480);
	private static Rect R_SCR_RES_LIST_BUTTON	 	= new Rect (1490, 496, 64, 64);
	private static Rect R_SCR_RES_LIST_ITEM     	= new Rect (250, 496, 1536, 78);
	
	private static Rect R_GRAPHICS_DETAIL_LABEL  	= new Rect (250, 540, 1536, 480);
	
	//Boton de aceptar y cancelar
	private static Rect R_ACCEPT_BUTTON   			= new Rect (458, 1150, 480, 110);
	private static Rect R_CANCEL_BUTTON   			= new Rect (1150, 1150, 480, 110);
	
	// TCoordinate for background 
	private static Rect R_OPTIONS_BACKGROUND_TCOORDS        = new Rect(0.0f, 0.125488281f, 1.0f, 0.75f);
	
	// Contour Tcoords & Rectangles	
	private static Rect R_BASE_GENERAL_SETTINGS 			= new Rect (100, 32, 1854, 1426);
	
	// Contour Tcoords & Rectangles	
	private static Rect R_BASE_GENERAL_SETTINGS_CUT_TCOORDS = new Rect (0.0f, 0.499023438f,  0.6123047f, 0.50097656f);
	
	//SLIDER_CONTOUR
	private static Rect R_CONTOUR_GRAPH_DETAIL 				= new Rect (500, 600, 1024, 748);
	private static Rect R_CONTOUR_VOLUMEN_MUSIC 			= new Rect (500, 56, 1024, 748);
	private static Rect R_CONTOUR_VOLUMEN_SFX   			= new Rect (500, 430, 1024, 748);
	/// <summary>
	/// Atlas region for the five-notch slider base, shared by the graphics-detail, music and SFX
	/// sliders.
	/// </summary>
	private static Rect R_CONTOUR_VOLUMEN_1ST_TCOORDS 		= new Rect (0.0f, 0.248535156f, 0.25f, 0.25f);

	/// <summary>
	/// Horizontal step between slider notches in canvas units: notch i sits at contour x + 204*i.
	/// The music slider's notch 3 starts at 500 + 612 = 1112, and its knob image sits 36 further
	/// right at 1148.
	/// </summary>
	private static int  SLIDER_SIZE_5						= 204;
	private static Rect R_STICK_VOLUME_1ST_TCOORDS 			= new Rect (0.0f, 0.185546875f, 0.0625f, 0.0625f);
	
	// Flags Rect
	private static Rect R_FLAGS            = new Rect((float) 224,  (float)(926),  1536, 256);
	
	// Hover TC
	private static Rect R_HOVER_FLAG_TCOORDS = new Rect(0f, 0f, 0.125f, 0.125f);
	
	// Options label style
	private GUIStyle optionsLabelStyle;
	
	// Buttons Styles
	private GUIStyle messageButtonsStyle;
	private GUIStyle dropdownLabelButtonsStyle;
	private GUIStyle dropdownItemButtonsStyle;
	private GUIStyle OnOffButtonsStyle;
	private GUIStyle flagButtonsStyle;
	
	/// <summary>
	/// Chooses which renderer OnGUI calls and what Accept and Cancel touch; it is set from the
	/// device in Awake and moved between desktop screens by buttons and Cancel.
	/// </summary>
	private OPTIONS_STATE_MACHINE currentState;
	
	private bool dropdown_scr_res;
	
	private static Resolution[] resolutions;
	/// <summary>
	/// Pending choices edited by the screens; they reach the profile only in Accept.
	/// </summary>
	private Resolution selectedResolution;
	private GRAPHICS_DETAIL selectedGraphDetail;
	private SystemLanguage selectedLanguage;
	/// <summary>
	/// Volumes run 0 to 4: the desktop slider offers five notches, and the handheld buttons set
	/// only 0 or 4.
	/// </summary>
	private int selectedMusicVolume;
	private int selectedSFXVolume;
	
	// Displayable strings
	private string musicText;
	private string sfxText;
	private string languageText;
	private string videoText;
	private string soundText;
	private string screenResText;
	private string graphicsDetailText;
	private string OnText;
	private string OffText;
	private string acceptText;
	private string cancelText;
	private string videoOptionText;
	private string audioOptionText;
	
	public virtual void Awake ()
	{
		DeviceType pDeviceType = SystemInfo.deviceType;
		
		// Unknown device types leave currentState at its default, STATE_IDLE (0).
		switch (pDeviceType) {
			case DeviceType.Desktop:
					currentState = OPTIONS_STATE_MACHINE.STATE_DESKTOP;
					break;
		
			case DeviceType.Handheld:
					currentState = OPTIONS_STATE_MACHINE.STATE_HANDHELD;
					break;
				
			case DeviceType.Console:
					currentState = OPTIONS_STATE_MACHINE.STATE_CONSOLE;
					break;
		}
		
		// Get GUI.customStyles references
		messageButtonsStyle 		= currentSkin.customStyles[4];
		// Styles are taken by position in the skin's custom style list, so currentSkin needs at
		// least ten entries, and reordering them changes the look of these controls.
		optionsLabelStyle   		= currentSkin.customStyles[5];
		dropdownLabelButtonsStyle   = currentSkin.customStyles[6];
		OnOffButtonsStyle 			= currentSkin.customStyles[7];
		dropdownItemButtonsStyle 	= currentSkin.customStyles[8];
		flagButtonsStyle 			= currentSkin.customStyles[9];
		
		// Selections start as the saved profile values, which are what Cancel restores them to.
		PlayerData profile = ProfileManager.activePlayerData;
		selectedResolution = profile.scrResolution;
		selectedGraphDetail = profile.graphicsDetailLevel;
		selectedLanguage = profile.language;
		selectedMusicVolume = profile.musicVolume;
		selectedSFXVolume = profile.sfxVolume;
		
		// Update Labels
		TextManager.LoadLanguage (selectedLanguage);
		// Must run after LoadLanguage so that each cached label is looked up in the profile's
		// language.
		InitializeStrings ();
		
		resolutions = Screen.resolutions;
	}
	
	public void OnGUI ()
	{	
		// Save original values
		GUISkin backSkin = GUI.skin;
		Matrix4x4 backMatrix = GUI.matrix;
		
		// The skin and matrix set from here on are restored at the end of OnGUI. The matrix scales
		// each axis separately, so a 1920x1080 screen gets 0.9375 by 0.703125 and the canvas
		// stretches rather than letterboxes.
		GUI.skin = currentSkin;
		
		// Mobile resolution
    	GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width/originalWidth, Screen.height/originalHeight, 1f));
    	
    	// Resolution ratio
    	float temp_stretched_width = originalHeight/Screen.height * Screen.width;
    	
        // Background
        GUI.DrawTextureWithTexCoords(new Rect(
			0.0f, 
			0.0f, 
			originalWidth,  
			originalHeight), 
			this.backgroundTexture, R_OPTIONS_BACKGROUND_TCOORDS, true);

        // Side columns base
        GUI.DrawTextureWithTexCoords( R_BASE_GENERAL_SETTINGS, this.options_atlas, R_BASE_GENERAL_SETTINGS_CUT_TCOORDS, true);            
        
        // No case handles STATE_IDLE, so on an unrecognised device only the background and the
        // Accept and Cancel buttons are drawn.
        switch (currentState) { 

        case (OPTIONS_STATE_MACHINE.STATE_HANDHELD):
            	RenderMainOptionsForHandHeld();
				break;

        case (OPTIONS_STATE_MACHINE.STATE_DESKTOP):
				RenderMainOptionsForDesktop ();
				break;

		case (OPTIONS_STATE_MACHINE.STATE_CONSOLE):
				RenderMainOptionsForConsole ();
				break;
        
        case (OPTIONS_STATE_MACHINE.STATE_DESKTOP_VIDEO):
				RenderVideoOptionsForDesktop ();				
				break;
				
        case (OPTIONS_STATE_MACHINE.STATE_DESKTOP_AUDIO):
				RenderSoundOptionsForDesktop ();
				break;
		}
      	
	    //Render Accept and Cancel Buttons
		if (GUI.Button (R_ACCEPT_BUTTON, acceptText)) {
			Accept ();
      	}
      	
		if (GUI.Button (R_CANCEL_BUTTON, cancelText)) {
			Cancel ();
		}
		
		// Restore original values
		GUI.matrix = backMatrix;
		GUI.skin = backSkin;
	}
	
	private void Accept ()
	{
		// Copies only the fields the current screen can edit and leaves currentState unchanged, so
		// saving from a desktop sub-screen keeps it open. SaveActiveProfile runs in every state,
		// even one that copies nothing.
		PlayerData profile = ProfileManager.activePlayerData;

		switch (currentState) {
			case (OPTIONS_STATE_MACHINE.STATE_CONSOLE):
			case (OPTIONS_STATE_MACHINE.STATE_DESKTOP):
				  profile.language = selectedLanguage;
				  break;
				
			case (OPTIONS_STATE_MACHINE.STATE_DESKTOP_VIDEO):
				  profile.scrResolution       = selectedResolution;
				  profile.graphicsDetailLevel = selectedGraphDetail;
				  break;
				
			case (OPTIONS_STATE_MACHINE.STATE_DESKTOP_AUDIO):
				  profile.musicVolume = selectedMusicVolume;
				  profile.sfxVolume   = selectedSFXVolume;
				  break;

			case (OPTIONS_STATE_MACHINE.STATE_HANDHELD):
				  profile.musicVolume = selectedMusicVolume;
				  profile.sfxVolume   = selectedSFXVolume;
				  profile.language    = selectedLanguage;
				  break;
		}
		
		ProfileManager.SaveActiveProfile ();
	}
	
	private void Cancel ()
	{
        // Cancel on a main screen quits (in the editor it does nothing); on a desktop sub-screen it
        // returns to the desktop main screen below.
        if (currentState != OPTIONS_STATE_MACHINE.STATE_DESKTOP_VIDEO && currentState != OPTIONS_STATE_MACHINE.STATE_DESKTOP_AUDIO)
            Application.Quit();
		PlayerData profile = ProfileManager.activePlayerData;
		
		switch (currentState) {
			case (OPTIONS_STATE_MACHINE.STATE_HANDHELD):
				  break;
				
			case (OPTIONS_STATE_MACHINE.STATE_DESKTOP):
				  break;
				
			case (OPTIONS_STATE_MACHINE.STATE_CONSOLE):
				  break;
				
			// Going back to the desktop main screen drops unsaved video edits by reloading them
			// from the profile.
			case (OPTIONS_STATE_MACHINE.STATE_DESKTOP_VIDEO):
				  currentState = OPTIONS_STATE_MACHINE.STATE_DESKTOP;
				  selectedResolution = profile.scrResolution;
				  selectedGraphDetail = profile.graphicsDetailLevel;
				  break;
			
			case (OPTIONS_STATE_MACHINE.STATE_DESKTOP_AUDIO):
				  currentState = OPTIONS_STATE_MACHINE.STATE_DESKTOP;
				  selectedMusicVolume = profile.musicVolume;
				  selectedSFXVolume = profile.sfxVolume;
				  break;
			
			default:
				  selectedLanguage = profile.language;
				  selectedMusicVolume = profile.musicVolume;
				  selectedSFXVolume = profile.sfxVolume;
				  break;
		}
	}
	
	/// <summary>
	/// Only switches state; the chosen sub-screen is drawn from the next OnGUI call, and language
	/// is edited here directly.
	/// </summary>
	private void RenderMainOptionsForDesktop ()
	{
		if (GUI.Button (R_VIDEO_OPT_LABEL, videoOptionText)) {
			currentState = OPTIONS_STATE_MACHINE.STATE_DESKTOP_VIDEO;
		}
		
		if (GUI.Button (R_SOUND_OPT_LABEL, audioOptionText)) {
			currentState = OPTIONS_STATE_MACHINE.STATE_DESKTOP_AUDIO;
		}
		
		RenderLanguageSelection ();
	}
	
	private void RenderMainOptionsForHandHeld ()
	{
		// On sits 440 and Off 850 right of the label's x, both 360 below its y. For music at (250,
		// 6) that puts On at (690, 366) and Off at (1100, 366); for SFX both are at y 730.
		int topToNextOffset			= 360;
		int buttonHeight  			= 80;
		int buttonWidth				= 250;	//Width of a button
		int buttonLeftOffset		= 440;	//Offset from the Label left  position for the On  button
		int buttonRightOffset		= 850;	//Offset from the Label right position for the Off button
		
		GUI.Label (R_MUSIC_LABEL, musicText, optionsLabelStyle);
		
		GUI.Label (R_SFX_LABEL, sfxText, optionsLabelStyle);
		
		//On/Off Button
		//Music Options
		GUI.enabled = !(selectedMusicVolume == 4);
		// The button matching the current value is greyed out, so On is disabled at volume 4 and
		// Off at 0; a middle value such as 2 leaves both clickable.
		if (GUI.Button (new Rect (R_MUSIC_LABEL.x + buttonLeftOffset, R_MUSIC_LABEL.y + topToNextOffset, buttonWidth, buttonHeight), OnText, OnOffButtonsStyle))
			selectedMusicVolume = 4;
		GUI.enabled = !(selectedMusicVolume == 0);
		if (GUI.Button (new Rect (R_MUSIC_LABEL.x + buttonRightOffset, R_MUSIC_LABEL.y + topToNextOffset, buttonWidth, buttonHeight), OffText, OnOffButtonsStyle))
			selectedMusicVolume = 0;
			
		//Sound Options
		GUI.enabled = !(selectedSFXVolume == 4);
		if (GUI.Button (new Rect (R_SFX_LABEL.x + buttonLeftOffset,   R_SFX_LABEL.y   + topToNextOffset, buttonWidth, buttonHeight), OnText, OnOffButtonsStyle))
			selectedSFXVolume = 4;
		GUI.enabled = !(selectedSFXVolume == 0);
		if (GUI.Button (new Rect (R_SFX_LABEL.x + buttonRightOffset, R_SFX_LABEL.y + topToNextOffset, buttonWidth, buttonHeight), OffText, OnOffButtonsStyle))
			selectedSFXVolume = 0;
		
		// Reset before drawing the flags; otherwise, with SFX at 0, the language buttons and
		// Accept/Cancel would also be disabled.
		GUI.enabled = true;
			
		//Language
		RenderLanguageSelection ();
	}
	
	private void RenderMainOptionsForConsole ()
	{
		RenderLanguageSelection ();
	}
	
	private void RenderVideoOptionsForDesktop ()
	{
		// Screen resolution label
		GUI.Label (R_SCR_RES_LABEL, screenResText, optionsLabelStyle);
		
		// Current screen resolution
		GUI.Label (R_CURRENT_SCR_RES_LABEL, 	 selectedResolution .width + " x " + selectedResolution .height, dropdownLabelButtonsStyle);
		
		if (GUI.Button (R_SCR_RES_LIST_BUTTON, "+", optionsLabelStyle))
			dropdown_scr_res = !dropdown_scr_res;
		
		if (dropdown_scr_res) {
			for (int i = 0; i < resolutions.Length; i++) {
				// Row i is placed one row below the template's y: with height 78 and y 496, row 0
				// is at 574 and row 2 at 730.
				if (GUI.Button (new Rect(R_SCR_RES_LIST_ITEM.x, (R_SCR_RES_LIST_ITEM.height * i) + R_SCR_RES_LIST_ITEM.y + R_SCR_RES_LIST_ITEM.height, R_SCR_RES_LIST_ITEM.width, R_SCR_RES_LIST_ITEM.height), resolutions[i].width + " x " + resolutions[i].height,dropdownItemButtonsStyle))
				{
					// Only the pending choice changes and the list closes; the profile takes the
					// new value on Accept.
					selectedResolution 	= resolutions[i];
					dropdown_scr_res 	= false;
				}
			}
		}
			
		// Graphics translation label
		GUI.Label (R_GRAPHICS_DETAIL_LABEL, graphicsDetailText, optionsLabelStyle);

		//Base of the slider
		GUI.DrawTextureWithTexCoords(R_CONTOUR_GRAPH_DETAIL, options_atlas, R_CONTOUR_VOLUMEN_1ST_TCOORDS);
		
		int sliderOptions = 5;

		//Sliders
		for (int i = 0; i < sliderOptions; i++) {
			// The current level shows the 200x200 knob image, offset 36 right and 260 down. Every
			// other notch is an unlabelled button 319 down, so picking one moves the knob on the
			// next pass.
			if ((int)selectedGraphDetail == i) 
				GUI.DrawTextureWithTexCoords( new Rect( R_CONTOUR_GRAPH_DETAIL.x + (i * SLIDER_SIZE_5) + 36, R_CONTOUR_GRAPH_DETAIL.y + 260, 200, 200), options_atlas, R_STICK_VOLUME_1ST_TCOORDS);
			else {
				// (int)(1024 / 5) truncates 204.8 to 204, which matches SLIDER_SIZE_5, so
				// neighbouring buttons touch without overlapping.
				int button_size = (int) (R_CONTOUR_GRAPH_DETAIL.width/5);
				if (GUI.Button(new Rect (R_CONTOUR_GRAPH_DETAIL.x + (i * SLIDER_SIZE_5) + 0, R_CONTOUR_GRAPH_DETAIL.y + 319, button_size, button_size),string.Empty))
					selectedGraphDetail = (GRAPHICS_DETAIL) i;
			}
		}
	}
	
	private void RenderSoundOptionsForDesktop ()
	{
		// Music
		GUI.Label (R_MUSIC_LABEL, 	musicText, 	optionsLabelStyle);
		
		GUI.DrawTextureWithTexCoords(R_CONTOUR_VOLUMEN_MUSIC, options_atlas, R_CONTOUR_VOLUMEN_1ST_TCOORDS);
		
		int sliderPositionVerticalOffset = 260;
		
		for (int i = 0; i < 5; i++) {
			if (selectedMusicVolume == i) 
				GUI.DrawTextureWithTexCoords( new Rect( R_CONTOUR_VOLUMEN_MUSIC.x + (i * SLIDER_SIZE_5) + 36, R_CONTOUR_VOLUMEN_MUSIC.y + sliderPositionVerticalOffset, 200, 200), options_atlas, R_STICK_VOLUME_1ST_TCOORDS);
			else {
				// Width comes from the graphics-detail contour, which is as wide (1024) as the
				// music and SFX ones, so these buttons are also 204.
				int button_size = (int) (R_CONTOUR_GRAPH_DETAIL.width/5);
				if (GUI.Button(new Rect (R_CONTOUR_VOLUMEN_MUSIC.x + (i * SLIDER_SIZE_5) + 0, R_CONTOUR_VOLUMEN_MUSIC.y + 319, button_size, button_size),string.Empty))
					selectedMusicVolume = i;
			}
		}
		
		// Sfx
		GUI.Label (R_SFX_LABEL, 	sfxText,	optionsLabelStyle);
		
		GUI.DrawTextureWithTexCoords(R_CONTOUR_VOLUMEN_SFX, options_atlas, R_CONTOUR_VOLUMEN_1ST_TCOORDS);
		
		for (int i = 0; i < 5; i++) {
			if (selectedSFXVolume == i) 
				GUI.DrawTextureWithTexCoords( new Rect( R_CONTOUR_VOLUMEN_SFX.x + (i * SLIDER_SIZE_5) + 36, R_CONTOUR_VOLUMEN_SFX.y + sliderPositionVerticalOffset, 200, 200), options_atlas, R_STICK_VOLUME_1ST_TCOORDS);
			else {
				int button_size = (int) (R_CONTOUR_GRAPH_DETAIL.width/5);
				if (GUI.Button(new Rect (R_CONTOUR_VOLUMEN_SFX.x + (i * SLIDER_SIZE_5) + 0, R_CONTOUR_VOLUMEN_SFX.y + 319, button_size, button_size),string.Empty))
					selectedSFXVolume = i;
			}
		}
	}
	
	private void RenderLanguageSelection ()
	{
		GUI.Label (R_LANG_LABEL, languageText, optionsLabelStyle);
		
		float tex_width 	= options_atlas.width;
		// Scales a 256-pixel cell on a 2048 atlas to the loaded texture: a 1024-wide atlas gives
		// 128. The size below is therefore 0.125 either way.
		float flag_size		= 256f * options_atlas.width/2048;
		
		SystemLanguage[] availableLanguages = TextManager.GetAvailableLanguages(APVersion.QUAVETRO_ES);
		
		// Centres the flags in six 256-wide slots using integer division. Four languages give
		// offset 1, so the first flag is drawn at 224 + 256 = 480; five languages give 0.
		int flagPosOffset			= ((6 - availableLanguages.Length)/2);
		int sizeOfAllFlagsSquared	= 768;
		
		for (int i = 0; i < availableLanguages.Length; i++) {
			int   x_pos = (int)((i + flagPosOffset) * flag_size);
			int   n_pos = (i + flagPosOffset) * 256; 
			Rect  R     = new Rect(R_FLAGS.x + n_pos, R_FLAGS.y, 256, 256);	
			// The atlas column is one cell left of the screen slot: on a 2048 atlas, slot 1 reads
			// u 0 and slot 2 reads 0.125. v is the same row for every flag, 0.5 on that atlas.
			float u_pos = ((x_pos - flag_size) / tex_width);
			float v_pos = (tex_width - sizeOfAllFlagsSquared - flag_size) / tex_width;
			float size  = flag_size / tex_width;
			GUI.DrawTextureWithTexCoords(R, options_atlas, new Rect(u_pos, v_pos, size, size));
        
			// The selected flag gets the highlight overlay instead of a button, so clicking it
			// again does nothing.
			if ((selectedLanguage == availableLanguages[i]))
				GUI.DrawTextureWithTexCoords(R, options_atlas, R_HOVER_FLAG_TCOORDS);
			else {
				if (GUI.Button(R, string.Empty, flagButtonsStyle))
				{
					selectedLanguage = availableLanguages[i];
					// Labels switch language at once, while the profile keeps its old language
					// until Accept.
					TextManager.LoadLanguage(selectedLanguage);
					InitializeStrings();
				}
			}
		}		
	}
	
	private void RenderBackButton ()
	{
		// Go back button
		GUIStyle back_gui_style = currentSkin.customStyles[2];
	    Texture2D back_button   = back_gui_style.normal.background;      
        // The button is square and sized by its style's background texture height: a 128-pixel
        // texture gives a 128x128 button at (1812, 1284).
        int       button_height = back_button.height;
        Rect 	  back_r        = new  Rect (1812, 1284, button_height, button_height);
      
		if (GUI.Button(back_r, string.Empty, back_gui_style)) {
			Debug.Log("Back pressed");
		}
	}
	
	/// <summary>
	/// Caches each label from TextManager in the currently loaded language. OnGUI draws these
	/// cached strings, so this must be called after each LoadLanguage.
	/// </summary>
	private void InitializeStrings ()
	{
		musicText = TextManager.GetText("music_lbl");
		sfxText = TextManager.GetText("sfx_lbl");
		languageText = TextManager.GetText("lang_lbl");
		videoText = TextManager.GetText("video_btn");
		soundText = TextManager.GetText("sound_btn");
		screenResText = TextManager.GetText("scrres_lbl");
		graphicsDetailText = TextManager.GetText("gradetail_lbl");
		OnText = TextManager.GetText("on_btn");
		OffText = TextManager.GetText("off_btn");
		acceptText = TextManager.GetText("accept_btn");
		cancelText = TextManager.GetText("cancel_btn");
		videoOptionText = TextManager.GetText("video_option_btn");
		audioOptionText = TextManager.GetText("sound_option_btn");
	}
}
