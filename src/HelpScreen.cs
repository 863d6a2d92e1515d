using UnityEngine;

[System.Serializable]
public class HelpScreen : MonoBehaviour {
	
	/**** INPUT FIELDS ****/
	
	//All sizes are in percentages
	private float buttonsOffsetX = 0.12f;
	private float buttonsOffsetY = 0.35f;
	private float buttonsSizeX = 0.15f;
	private float buttonsSizeYFactor = 1; //A siz eY is actually equal to buttonsSizeX, but this factor accounts for images that aren't square
	private float backOffsetX = 0.9f;
	private float backOffsetY = 0.82f;
	private float backSizeX = 0.15f;
	private float backSizeYFactor = 1;
	private float selectedButtonFactor = 1.5f; //When selected, multiply sizeX by this number
	public Texture2D[] pageTextures; //Different pages in the help screen
	private int currentIndex; //Current index of textures (currently viewed image)
	public Texture2D leftArrowTexture; //Arrow pointing left
	public Texture2D rightArrowTexture; //Arrow pointing right
	public Texture2D backArrowTexture; //Arrow pointing back
	public bool isLeftButtonPressed; //Left button clicked
	public bool isRightButtonPressed; //Right button clicked
	public bool isBackButtonPressed; //Back button clicked
	public WhiteFade whiteFade; //Fade-in/out controller
	public MainStateMachine main; //Global stuff
	private int pageIndex = 1; //Current page in the help screen
	private bool isLoading=false; //Currently fading to the level selection screen
	
	public GUIStyle textStyle;
	public GUIStyle textStyleBig;
	
	public virtual void Awake () {
		TapjoyPlugin.requestFeaturedApp();
				
	}
	
	// Use this for initialization
	public virtual void Start () {
		main = MainStateMachine.GetMainStateMachine();
		
		Localize();
	}
	
	// Update is called once per frame
	public virtual void Update () {
	}
	
	public virtual void OnGUI() {
		var isMouseDown = Input.GetMouseButtonDown(0);
		var isMouseUp = Input.GetMouseButtonUp(0);
		
		//Actual width and height
		float w = Screen.width;
		float h = Screen.height;
		
		//But MAINTAIN PIXEL RATIO
		
		float newW = w;
		float newH = h;
		
		if(pageTextures.Length>0 && pageTextures[0] != null) {
			newW = pageTextures[0].width;
			newH = pageTextures[0].height;
		}
		
		// Draws the page at full screen height, with its width scaled by the first page's aspect
		// ratio and centred horizontally. For a 1024x768 page on a 1920x1080 screen the width is
		// 1440 and x is 240. Indexes pageTextures without a length check, so the array must not be
		// empty.
		GUI.DrawTexture(new Rect(w/2 -(newW/newH*h)/2, 0, newW/newH*h, h), pageTextures[currentIndex]);
		
		GUIStyle style = textStyleBig;
		
		if(w<600)
			style = textStyle;
		
		//Page x/y
		GUI.Label(new Rect(0.91f*w, 0.05f*h, 0.2f*w, 0.2f*w), ""+(currentIndex+1)+"/"+pageTextures.Length, style);
		
		float sizeX = buttonsSizeX;
		// Pulses the arrow size between 0.9 and 1.1 times, about 0.8 cycles per second.
		float scale = 1 + 0.1f*Mathf.Sin(Time.time*5);
		
		//Left
		if(currentIndex>0) {
			if(isLeftButtonPressed)
				sizeX = buttonsSizeX*selectedButtonFactor;
			PYXGUI.DrawCenteredTexture(buttonsOffsetX, buttonsOffsetY, sizeX*scale, buttonsSizeYFactor, Screen.width, Screen.height, leftArrowTexture);
		}
		
		//Right
		sizeX = buttonsSizeX;
		// The right arrow is shown only while a later page exists, i.e. currentIndex is at most
		// Length-2.
		if(currentIndex<=(pageTextures.Length-2)) {
			if(isRightButtonPressed)
				sizeX = buttonsSizeX*selectedButtonFactor;
			PYXGUI.DrawCenteredTexture(1-buttonsOffsetX, buttonsOffsetY, sizeX*scale, buttonsSizeYFactor, Screen.width, Screen.height, rightArrowTexture);
		}
		
		//Back
		sizeX = backSizeX;
		if(isBackButtonPressed)
			sizeX = buttonsSizeX*selectedButtonFactor;
		
		PYXGUI.DrawCenteredTexture(backOffsetX, backOffsetY, sizeX, backSizeYFactor, Screen.width, Screen.height, backArrowTexture);
		
		//Mouse input stuff
		if(isMouseDown) {
			// Hit tests use the unscaled button size, so the hit area stays the same when the
			// arrow is drawn enlarged or pulsing.
			if(WELRETECInput.IsMouseInRectangle(buttonsOffsetX, buttonsOffsetY, buttonsSizeX, buttonsSizeYFactor, Screen.width, Screen.height)) {
				isLeftButtonPressed = true;
			} else if(WELRETECInput.IsMouseInRectangle(1-buttonsOffsetX, buttonsOffsetY, buttonsSizeX, buttonsSizeYFactor, Screen.width, Screen.height)) {
					isRightButtonPressed = true;
			} else if(WELRETECInput.IsMouseInRectangle(backOffsetX, backOffsetY, backSizeX, backSizeYFactor, Screen.width, Screen.height)) {
						isBackButtonPressed = true;
			}
		}
		
		// A press only counts if it was started on a button; all pressed flags are cleared on
		// every mouse-up, even when no action follows.
		if(isMouseUp) {
			if(isLeftButtonPressed) {
				PressLeft(true);
			}
			
			if(isRightButtonPressed) {
				// PressLeft(false) moves to the next page and has its own bound check as well.
				if(currentIndex!=pageTextures.Length-1)
					PressLeft(false);
			}
			
			if(isBackButtonPressed) {
				Back();
			}
			
			isLeftButtonPressed = false;
			isRightButtonPressed = false;
			isBackButtonPressed = false;
		}
	}
	
	/// <summary>
	/// isLeft true goes back one page and false goes forward one; the index is clamped to the range
	/// 0 to Length-1.
	/// </summary>
	private void PressLeft(bool isLeft) {
		if(isLeft && currentIndex>0)
			currentIndex--;
		else
		if(!isLeft && currentIndex<pageTextures.Length-1)
			currentIndex++;
	}
	
	public virtual void Back() {
		// Does nothing without a MainStateMachine or while a level is loading, so repeated clicks
		// cannot start a second load.
		if(main && !Application.isLoadingLevel) {
			// The fade loads the interlude scene, which is then expected to continue to
			// targetLevelName.
			main.targetLevelName = "MainMenu_iOS";
			whiteFade.LoadLevel("InterludeAndMemoryScreen");
		}
	}
	
	private void Localize() {
		LocalizeTextures();
		LocalizeGUIStyles();
	}
	
	private void LocalizeTextures() {
		// Replaces each page texture in place with its localized version; this runs in Start,
		// before the first OnGUI.
		for(var i = 0; i<pageTextures.Length; i++) {
			pageTextures[i] = Localization.LocalizeImage(pageTextures[i]);
		}
	}
	
	private void LocalizeGUIStyles() {
		Localization.LocalizeGUIStyle(textStyle, false);
		Localization.LocalizeGUIStyle(textStyleBig, true);
	}
}
