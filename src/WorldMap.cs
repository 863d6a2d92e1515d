/*
 * Runs a world-selection map screen drawn with immediate-mode GUI: a pannable, zoomable backdrop
 * on the attached GUITexture, one icon per world, and a popup for playing or unlocking the chosen
 * world. The arrays golems, pos and levelOrder are read in parallel by the same world index, and
 * offset and scale together place every icon, the backdrop and the clouds. menuMode selects
 * between the map (0), the popup (1) and the new-world reveal (2). A press sets flags or
 * targetIndex, and the matching release, handled once per frame through firstLoop, acts on them
 * and then clears them all. Purchases go out through RequestBuy and come back through
 * NotifyPurchase.
 */
using UnityEngine;

[ExecuteInEditMode]
[System.Serializable]
public class WorldMap : MonoBehaviour {
	/// <summary>
	/// Gain on mouse axis motion while dragging; UpdateBackdrop multiplies it by the frame time and
	/// 2 before adding it to the pan velocity v.
	/// </summary>
	public float mouseScale = 9;
	public int testIndex = 0;
	/// <summary>
	/// Icon per world, indexed like pos and levelOrder; the map loop runs over golems.Length, so
	/// pos and levelOrder need at least as many entries.
	/// </summary>
	public Texture2D[] golems;
	/// <summary>
	/// Icon centres in backdrop units relative to the map centre; screen position is the screen
	/// centre plus offset plus pos times scale times Screen.width/800, with y added in GUI space
	/// (downward).
	/// </summary>
	public Vector3[] pos;
	/// <summary>
	/// World type for each map index; GetNextNewWorld searches it to turn a type into an index, and
	/// locks, medals and scenes are all looked up through it.
	/// </summary>
	public GolemType[] levelOrder;
	public Texture2D clouds;
	public Texture2D topMargin;
	public Texture2D bottomMargin;
	public MainStateMachine main;
	public Texture2D medalIcon;
	public Texture2D medalSilver;
	public Texture2D medalBronze;
	public Texture2D coinsIcon;
	public GUIStyle textStyle;
	public GUIStyle textStyleBig;
	public GUIStyle textStyleReduced;
	public GUIStyle textStyleBigReduced;
	public Texture2D backButton;
	public Texture2D cartIcon;
	public Texture2D lockIcon;
	public Texture2D freemiumIcon;
	public Texture2D popupMenuBkg;
	public Texture2D questionMark;
	public Texture2D menuButton;
	public Texture2D coinBkg;
	public WhiteFade whiteFade;
	public Texture2D laurel;
	/// <summary>
	/// Zoom factor applied to the backdrop and icon positions, kept in [0.5, 1] by UpdateBackdrop.
	/// </summary>
	private float scale = 0.65f;
	/// <summary>
	/// Pixel shift of the map centre from the screen centre; x moves content right, and positive y
	/// moves it up because drawing subtracts it from GUI y. ClipOffset bounds it.
	/// </summary>
	private Vector2 offset = new Vector2(-10, -50);
	private Vector2 targetOffset = new Vector2(-10, -50);
	/// <summary>
	/// Map index pressed on in the current press, -1 for none; while set, dragging is suppressed,
	/// the icon grows 1.5 times, and a release near it opens the popup.
	/// </summary>
	public int targetIndex = -1;
	/// <summary>
	/// Medal total read once in Start; it is not refreshed while the map is open.
	/// </summary>
	private int trophyCount;
	/// <summary>
	/// Press flags for the cart, back, popup button and help icon; each is set on a press, acted on
	/// by the following release and cleared with the others.
	/// </summary>
	private bool mouseDownOnCart = false;
	private bool mouseDownOnBack = false;
	private bool mouseDownOnButton = false;
	private bool mouseDownOnHelp = false;
	/// <summary>
	/// Set when a press lands on the popup close button, which is drawn enlarged while this is
	/// true.
	/// </summary>
	private bool mouseClose = false;
	/// <summary>
	/// Pan velocity in pixels per frame, decayed in UpdateBackdrop.
	/// </summary>
	private Vector2 v = new Vector2(0, 0);
	/// <summary>
	/// True until the first frame of a two-finger touch has stored touchDist, so a pinch starts
	/// from zero change.
	/// </summary>
	private bool newMultiTouch = true;
	private float touchDist;
	/// <summary>
	/// Time the popup was opened from the map; the popup release handler requires a later time, so
	/// the release that opened it is not taken as a popup click.
	/// </summary>
	private float lastClickedOnMap;
	/// <summary>
	/// Reset in Update each frame and cleared by the release handler, so a release is handled once
	/// although OnGUI runs several times per frame.
	/// </summary>
	private bool firstLoop = true;
	
	
	/// <summary>
	/// Coin price shown on the premium unlock button and used to enable it; the actual charge comes
	/// from GetItemCost.
	/// </summary>
	private float UNLOCK_COST = 500;
	
	/// <summary>
	/// levelOrder index of the world being revealed in mode 2, or -1 when none remains.
	/// </summary>
	private int newWorldIndex = -1;
	/// <summary>
	/// Time of the last GetNextNewWorld call; mode 2 holds each revealed world for 2 s from here.
	/// </summary>
	private float lastWorldUpdate;
	
	public int menuMode;
	/// <summary>
	/// levelOrder index shown in the popup; SetMenuMode(0) sets it to -1, so popup code may only
	/// run in mode 1 after it has been assigned.
	/// </summary>
	public int selectedIndex;
	/// <summary>
	/// ShopAPIS on the same GameObject, found in Awake; it may be null, and every use checks it.
	/// </summary>
	private ShopAPIS shop;
	
 	public void Start () {
		// Start runs after Awake, so shop is already cached; main must be set here before
		// GetMedalCount and GetNextNewWorld read it.
		main = MainStateMachine.GetMainStateMachine();
		
		Debug.Log(main);
		
		trophyCount = StaticFunctions.GetMedalCount(main);
		
		// Consumes the first pending new-world flag; the reveal then pulls the rest one at a time.
		GetNextNewWorld();
		
		// Any new world's index (0 or more) starts the new-world reveal (mode 2).
		if (newWorldIndex >= 0) {
			SetMenuMode(2);
		}
		
		TapjoyPlugin.requestAd(true, true);
		TapjoyPlugin.requestTapPoints();
		
		Localize();
	}
	
	public void Awake () {
		// Looks only on this GameObject; the result is null when no ShopAPIS is attached there.
		shop = this.GetComponent(typeof(ShopAPIS)) as ShopAPIS;
		if(shop) {
			Debug.Log ("Hay tienda");
		}else{
				Debug.Log ("NO Hay tienda");		
		}
	
	}
	
	public void OnDestroy () {
		// Releases the ad requested in Start when the map goes away.
		TapjoyPlugin.destroyAd();
	}
	
	/// <summary>
	/// Takes the first true entry of main.newWorlds, clears it and turns it into a levelOrder index
	/// in newWorldIndex, so each call consumes at most one flag. The flag position is cast to
	/// GolemType, and Crystal doubles as "nothing found": a flag whose position casts to Crystal is
	/// cleared but gives -1, as does a type absent from levelOrder. Example: flags {false, true,
	/// true} give type (GolemType)1, clear only the second flag, and leave the third for the next
	/// call.
	/// </summary>
	public void GetNextNewWorld () {
		lastWorldUpdate = Time.time;
		
		int index = -1;
		
		GolemType type = GolemType.Crystal;
		
		for (int i = 0; i < main.newWorlds.Length; i++) {
			if (main.newWorlds[i]) { 
				type = (GolemType)i;
				main.newWorlds[i] = false;
				break;
			}
		}
		
		if (type != GolemType.Crystal) {
			for (int i = 0; i < levelOrder.Length; i++) {
				if (levelOrder[i] == type) {
					index = i;
					break;
				}
			}
		}
		
		newWorldIndex = index;
	}
	
	/// <summary>
	/// Sizes and centres the GUITexture backdrop from scale and offset, then updates pan velocity,
	/// offset and zoom for the next frame. The backdrop is 2048×1433 units scaled by scale and
	/// Screen.width/800; at 1600 px wide and scale 0.65 that is 2662.4×1862.9 px. Because scale
	/// changes at the end, the inset and ClipOffset use the scale from before this call.
	/// </summary>
	public void UpdateBackdrop () {
		float deviceWidth = Screen.width;
		float scaleWidth = deviceWidth * 1.0f / 800.0f;
		
		float width = 2048 * scale * scaleWidth;
		float height = 1433 * scale * scaleWidth;
		
		float dt = Time.deltaTime;
		
		float wheelAxis;
		
		// pixelInset is a struct value, so each field is written by reading the Rect, changing it
		// and assigning the whole Rect back.
		Rect inset = guiTexture.pixelInset;
		inset.width = width;
		guiTexture.pixelInset = inset;
		
		inset = guiTexture.pixelInset;
		inset.height = height;
		guiTexture.pixelInset = inset;
		
		inset = guiTexture.pixelInset;
		// Centring the inset on offset makes the texture move with the icons, which use the same
		// offset.
		inset.x = -width/2 + offset.x;
		guiTexture.pixelInset = inset;
		
		inset = guiTexture.pixelInset;
		inset.y = -height/2 + offset.y;
		guiTexture.pixelInset = inset;
		
		// Drag screen
		// If inside the Limits of the map
		if (Input.GetMouseButton (0) || Input.GetMouseButton (1) || Input.touchCount > 0) {
			// Dragging adds to the velocity only when no icon or corner is pressed and not on the
			// press frame itself, so a tap does not jerk the map.
			if (targetIndex < 0 && !mouseDownOnCart && !mouseDownOnBack && !Input.GetMouseButtonDown(0)) {
				v += new Vector2( Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y")) * mouseScale * dt * 2;
			}
		}
		// Damping removes 2·dt of the velocity each frame, about 3.2% at 60 fps, so the map glides
		// to a stop after release.
		v -= v*dt*2;
		offset += v;
		// Clipping after the move keeps the map edge from entering the screen.
		ClipOffset();
		
		// Them, Mouse Scroll Wheel
		wheelAxis = Input.GetAxis("Mouse ScrollWheel");
		
		// iPhone
		if (Input.touchCount > 1) {
			Vector2 pos1 = Input.touches[0].position;
			Vector2 pos2 = Input.touches[1].position;
			
			float currentDist = (pos1 - pos2).magnitude;
			
			// The first frame of a pinch only records the finger distance; later frames replace
			// the wheel axis with the change in distance, scaled by dt and 0.25.
			if (newMultiTouch) {
				touchDist = currentDist;
				newMultiTouch = false;
			}
			else { 
				wheelAxis = (currentDist - touchDist)*dt*0.25f;
				touchDist = currentDist; 
			}
		}
		else { newMultiTouch = true; }
		
		
		
		// Example: scale 0.65 and a wheel axis of 0.4 give 0.75; results outside [0.5, 1] are
		// clamped.
		float targetScale = scale + wheelAxis*0.25f;
		
		if (targetScale > 1.0f) {
			targetScale = 1.0f;
		}
		else if (targetScale < 0.5f) {
			targetScale = 0.5f;
		}
		

		// Modify scale
		scale = targetScale;
	}
	
	/// <summary>
	/// Limits offset so the backdrop covers the window: each axis is kept within ±(map size −
	/// window size)/2. Example: an 800×480 window at scale 0.5 gives a 1024×716.5 map, so offset.x
	/// stays in [−112, 112] and offset.y in [−118.25, 118.25]. When the map is smaller than the
	/// window the upper bound is negative and the first branch pins offset to it.
	/// </summary>
	public void ClipOffset () {
		// Width of the window
		float windowWidth = Screen.width;
		float windowHeight = Screen.height;
		
		float deviceWidth = Screen.width;
		float scaleWidth = deviceWidth * 1.0f / 800.0f;
		
		float width = 2048 * scale * scaleWidth;
		float height = 1433 * scale * scaleWidth;
		
		// Clip Screen
		
		if (offset.x > ((width/2) - (windowWidth/2))) {
			offset.x = ((width/2) - (windowWidth/2));
		}
		else if (offset.x < ((windowWidth/2) - (width/2))) {
			offset.x = ((windowWidth/2) - (width/2));
		}
		
		if (offset.y > ((height/2) - (windowHeight/2))) {
			offset.y = ((height/2) - (windowHeight/2));
		}
		else if (offset.y < ((windowHeight/2) - (height/2))) {
			offset.y = ((windowHeight/2) - (height/2));
		}
		
	}
	
	/// <summary>
	/// Draws the icon of world i with its medal, laurel and lock overlays if the world is not
	/// locked, and draws nothing for negative i. The base size is 96 px at 800 wide, and the
	/// position uses the same formula as the click tests in OnGUI. Example: 800×480, offset (0,0),
	/// scale 0.5 and pos (200,100) draw at x 500, y 290 in GUI space.
	/// </summary>
	public void ShowButton (int i) {
		if (i >= 0) {
			// Height of the window
			float deviceHeight = Screen.height;
			
			// Width of the window
			float deviceWidth = Screen.width;
			float scaleWidth = deviceWidth * 1.0f / 800.0f;
			
			
			// Insets
			float size = 128 * scaleWidth;
			
			bool showCoinLockIcon = false;
			
			float x;
			float y;
			
			size = 128 * scaleWidth * 0.75f;
			
			if (!StaticFunctions.IsLevelLocked(levelOrder[i], 0, main)) {
				
				x = deviceWidth/2 + offset.x + pos[i].x*scale*scaleWidth;
				y = deviceHeight/2 - offset.y + pos[i].y*scale*scaleWidth;
				
				// Coin lock
				showCoinLockIcon = StaticFunctions.IsLevelCoinLocked(levelOrder[i], main);
				if (showCoinLockIcon) {
					GUI.color = new Color (1, 1, 1, 1.0f);
				}
				else {
					GUI.color = new Color (1, 1, 1, 1);
				}
				
				
				// Index 16 is drawn three times as large, undone before the lock icon; index 0
				// pulses between 1.0 and 1.2 times while main.nCrystal is below 1.
				if (i == 16) size *= 3;
				else if (i == 0 && main.nCrystal < 1) size *= (1.1f + 0.1f*Mathf.Sin(Time.time*5));
				
				// The press highlight multiplies with the pulses applied below.
				if (i == targetIndex) size *= 1.5f;
				
				
				// If it's a new world available we pulsate it substantially
				if (menuMode == 2) {
					// During the reveal the icon swings between 1 and 2 times its size, at ten
					// radians per second.
					size *= (1.5f + 0.5f*Mathf.Sin(Time.time*10));
				}
				
				
				else if (menuMode == 0 && levelOrder[i] != GolemType.Crystal && StaticFunctions.GetTotalTrophyCountForType(levelOrder[i], main) == 0) {
					// On the map, worlds other than Crystal with no trophy yet breathe by ±2%.
					size *= (1 + 0.02f*Mathf.Sin(Time.time*10));
				}
				
				TrophyType level_medal = StaticFunctions.GetMedalForEnvironmentComplete(levelOrder[i], main);	
				// The laurel is twice the icon size and drawn first, so the icon covers its
				// middle.
				if (level_medal == TrophyType.Gold)
					GUI.DrawTexture (new Rect (x - size/2.05f * 2, y - size/2 * 2, size*2, size*2), laurel);
				
				GUI.DrawTexture (new Rect (x - size/2, y - size/2, size, size), golems[i]);
				
				
				switch (level_medal) {
					
					case TrophyType.Gold:
						// A gold Planet world shows only the laurel, with no medal.
						if (levelOrder[i] != GolemType.Planet)
							GUI.DrawTexture (new Rect (x - size/2 * 0.3f, y - size/2 * 0.1f, size, size), medalIcon);
						break;
					case TrophyType.Silver:
						GUI.DrawTexture (new Rect (x - size/2 * 0.3f, y - size/2 * 0.1f, size, size), medalSilver);
						break;
					case TrophyType.Bronze:
						GUI.DrawTexture (new Rect (x - size/2 * 0.3f, y - size/2 * 0.1f, size, size), medalBronze);
						break;
				}
				
				if (i == 16) size /= 3;
				
				// Show lock icon (Give to world selection)
				if (showCoinLockIcon) {
					GUI.color = new Color(1, 1, 1, 1);
					// Premium players see the lock icon, others the freemium icon, in the icon's
					// lower-right quarter.
					if (main.isPremium) {
						GUI.DrawTexture(new Rect(x + size/4, y + size/4, size/2, size/2), lockIcon);
					}
					else {
						GUI.DrawTexture(new Rect(x + size/4, y + size/4, size/2, size/2), freemiumIcon);
					}
				}
			}
		}
		
		// GUI.color is global GUI state; resetting it keeps the tint from leaking into later
		// draws.
		GUI.color = new Color (1, 1, 1, 1);
	}
	
 	public void Update () {
		// Menu or Escape closes the popup or, on the map, leaves the screen; it does nothing
		// during the reveal.
		if (Input.GetKeyDown(KeyCode.Menu) || Input.GetKeyDown(KeyCode.Escape)) {
			if (menuMode == 1) { SetMenuMode(0); }
			else if (menuMode == 0) { Back(); }
		}
		
		// Rearms the once-per-frame release handler in OnGUI.
		firstLoop = true;
	}
	
	// GUI
	public void OnGUI () {
		
		// Applies a finished store purchase before anything is drawn, which may also switch back
		// to the map.
		CheckIfPendingItem();
		
		// Height of the window
		float deviceHeight = Screen.height;
		
		// Width of the window
		float deviceWidth = Screen.width;
		float scaleWidth = deviceWidth * 1.0f / 800.0f;
		
		
		bool isMouseInsideMap = false;
		
				
		// Insets
		float size = 128 * scaleWidth;
		
		float width;
		float height;
		
		Vector2 mousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		bool mouseDown = Input.GetMouseButtonDown(0);
		
		float x;
		float y;
		
		
		float targetX;
		float targetY;
		
		float distance;
		
		
		// Move to completed level position
		if (menuMode == 2) {
			// The target offset puts the new world at the screen centre: x = W/2 + (−pos.x·s) +
			// pos.x·s and y = H/2 − pos.y·s + pos.y·s, with s = scale·Screen.width/800. With no
			// world left it heads to the starting offset (−10, −50).
			if (newWorldIndex >= 0) {
				targetX = -pos[newWorldIndex].x*scale*scaleWidth;
				targetY = pos[newWorldIndex].y*scale*scaleWidth;
			}
			else {
				targetX = -10;
				targetY = -50;
			}
			
			// The velocities start at zero on every call, so each call moves a fraction of the
			// remaining distance instead of building momentum across calls.
			float velocityX = 0;
			float velocityY = 0;
			
			offset.x = Mathf.SmoothDamp(offset.x, targetX, ref velocityX, 0.2f);
			offset.y = Mathf.SmoothDamp(offset.y, targetY, ref velocityY, 0.2f);
			
			ClipOffset();
			
			if (newWorldIndex >= 0) {
				ShowButton(newWorldIndex);
				
				// Each revealed world is held for 2 s before the next flag is consumed; after the
				// last one the map returns to mode 0 a quarter second later.
				if (Time.time > lastWorldUpdate + 2.0f) {
					GetNextNewWorld();
					if (newWorldIndex < 0) lastWorldUpdate = Time.time;
				}
			}
			else {
				if (Time.time > lastWorldUpdate + 0.25f) SetMenuMode(0);
			}
			
			// Runs during the reveal so the backdrop inset follows the moving offset.
			UpdateBackdrop();
		}
		
		// Update clouds
		if (menuMode == 0) UpdateBackdrop();
		
		// Show map icons.
		if (menuMode == 0) {
			
			// Only mode 0 draws every icon; mode 2 shows just the revealed world.
			for (int i = 0; i < golems.Length; i++) {
				
				// Insets
				size = 128 * scaleWidth * 0.75f;
				
				if (!StaticFunctions.IsLevelLocked(levelOrder[i], 0, main)) {
					
					x = deviceWidth/2 + offset.x + pos[i].x*scale*scaleWidth;
					y = deviceHeight/2 - offset.y + pos[i].y*scale*scaleWidth;
					
					// Mouse coordinates have y up while icon positions have y down, so the icon's
					// y is flipped with deviceHeight − y before taking the distance.
					distance = (new Vector2(mousePos.x - x, mousePos.y - (deviceHeight - y))).magnitude;
					
					ShowButton(i);
					
					if (mouseDown) {
						// A press selects a world within half the icon size, 48 px at 800 wide. A
						// release then opens it within 64 px (the release test below), a bit more forgiving.
						if (distance < size/2) {
							targetIndex = i;
							isMouseInsideMap = true;
						}
					}
				}
			}
			
			// A press that hits no icon clears the target, which re-enables dragging in
			// UpdateBackdrop.
			if (Input.GetMouseButtonDown (0)) {
				if (!isMouseInsideMap) {
					targetIndex = -1;
				}
			}
		}
		
		
		
		// Clouds
		
		// Height
		size = 2048 * scale * scaleWidth * 1.5f;
		// Width
		width = 2048 * scale * scaleWidth * 0.667f * 1.5f;
		
		// The clouds are 1.5 times as wide as the map and shift by 1.25 times offset, so they move
		// faster than the map when panning.
		GUI.DrawTexture (new Rect (deviceWidth/2 + (offset.x*1.25f) - size/2, deviceHeight/2 - (offset.y*1.25f) - width/2, size, width), clouds);
		
		// Margines
		size = deviceWidth;
		height = deviceWidth/2;
		// Each margin is half the screen width tall and overlaps its screen edge by one pixel.
		GUI.DrawTexture (new Rect (0, deviceHeight - height + 1, size, height), bottomMargin);
		GUI.DrawTexture (new Rect (0, -1, size, height), topMargin);
		
		
		// Click on corners
		if (mouseDown) {
			
			// mousePos uses Input coordinates with y up, so y below 128·scaleWidth is the bottom
			// strip, where the cart (left) and back button (right) are drawn.
			if (menuMode == 0) {
				// Top left
				if (mousePos.x < 128 * scaleWidth && mousePos.y < 128 * scaleWidth) {
					// On PC the cart cannot be pressed.
					if(!main.isPC) mouseDownOnCart = true;
				}
			
				// Top right
				else if (mousePos.x > deviceWidth - 128 * scaleWidth && mousePos.y < 128 * scaleWidth) {
					mouseDownOnBack = true;
				}
				
				if (!main.isPC) {
					if (mouseDownOnCart) {
						GUI.DrawTexture (new Rect (0 - 16.85f*0.23f*scaleWidth, deviceHeight - 128 * scaleWidth * 1.08f, 128 * scaleWidth + 64*scaleWidth, 128 * scaleWidth + 64*scaleWidth), cartIcon);
					}
					else {
						GUI.DrawTexture (new Rect (0 - 16.85f*0.23f*scaleWidth, deviceHeight - 128 * scaleWidth * 1.08f, 128 * scaleWidth, 128 * scaleWidth), cartIcon);
					}
				}
			}
		}
		
		// Show corners
		if (mouseDownOnCart) {
			// The cart is drawn enlarged while pressed.
			GUI.DrawTexture (new Rect (0*scaleWidth + 16*scaleWidth*1.49f, deviceHeight - 128 * scaleWidth - 40*scaleWidth*2.12f, 128 * scaleWidth + 64*scaleWidth, 128 * scaleWidth + 64*scaleWidth), cartIcon);
		}
		else {
			GUI.DrawTexture (new Rect (0 - 16.85f*0.23f*scaleWidth, deviceHeight - 128 * scaleWidth * 1.08f, 128 * scaleWidth, 128 * scaleWidth), cartIcon);
		}
		
		// Player Score Label
		GUI.DrawTexture (new Rect (0 * scaleWidth, 0, 55 * scaleWidth, 55 * scaleWidth), coinsIcon);
		if (deviceWidth < 600) GUI.Label (new Rect (60 * scaleWidth, 0, 125 * scaleWidth, 55 * scaleWidth), Localization.LocalizeFloat(main.playerScore), textStyle);
		else GUI.Label (new Rect (60 * scaleWidth, 0, 125 * scaleWidth, 55 * scaleWidth), Localization.LocalizeFloat(main.playerScore), textStyleBig);
		
		// Player Medals Label
		GUI.DrawTexture (new Rect (645 * scaleWidth, 0, 55 * scaleWidth, 55 * scaleWidth), medalIcon);
		// The medal total is shown out of a fixed 100.
		if (deviceWidth < 600) GUI.Label (new Rect (660 * scaleWidth, 0, 175 * scaleWidth, 55 * scaleWidth), "" + trophyCount + "/100", textStyle);
		else GUI.Label (new Rect (660 * scaleWidth, 0, 175 * scaleWidth, 55 * scaleWidth), "" + trophyCount + "/100", textStyleBig);
		
		if (menuMode == 1) {
			// Premium players get a different shop item for the same world; the item names and
			// describes the world while it is coin-locked.
			ShopItem item = StaticFunctions.GetShopItemForLevel (levelOrder[selectedIndex]);
			
			if (main.isPremium) item = StaticFunctions.GetPremiumShopItemForLevel (levelOrder[selectedIndex]);
			
			// Fade
			PYXGUI.DrawFade();
			
			size = deviceWidth * 0.85f;
			
			// The popup background is a square sizeF of the screen width wide, centred
			// horizontally at xF and vertically at yF of the screen height.
			float xF = 0.5f;
			float yF = 0.45f;
			float sizeF = 0.9f;
			
			
			// Popup menu background
			GUI.DrawTexture(new Rect((xF - 0.5f*sizeF)*deviceWidth, yF*deviceHeight - 0.5f*sizeF*deviceWidth, sizeF*deviceWidth, sizeF*deviceWidth), popupMenuBkg);
			
			// Golem Image
			GUI.DrawTexture (new Rect (deviceWidth/2 - size*0.58f, deviceHeight/2 - size*0.35f + size*0.02f, size*0.25f, size*0.25f), golems[selectedIndex]);
			
			// Question Mark
			if (mouseDownOnHelp) {
				GUI.DrawTexture (new Rect (deviceWidth/2 - size*0.38f - size*0.18f, deviceHeight/2 - size*0.07f - size*0.05f, size*0.2f, size*0.2f), questionMark);
			}
			else {
				GUI.DrawTexture (new Rect (deviceWidth/2 - size*0.53f, deviceHeight/2 - size*0.1f, size*0.15f, size*0.15f), questionMark);
			}
			
			if (mouseDown) {
				// This help hit test must match the one checked on release below, or the
				// press and the release disagree.
				if (WELRETECInput.IsMouseInRectangle(0.11f, 0.46f, 0.15f, 1, deviceWidth, deviceHeight)) {
					mouseDownOnHelp = true;
				}
			}
			
			
			string levelName = StaticFunctions.GetLevelName (levelOrder[selectedIndex]);
			int medal_count = (int)StaticFunctions.GetTotalTrophyCountForType(levelOrder[selectedIndex], main);
			int medal_total = StaticFunctions.GetNumberOfLevelOf(levelOrder[selectedIndex], main);
			
			// The x, y and z components hold the counts drawn under the gold, silver and bronze
			// icons.
			Vector3 medal_counts = StaticFunctions.GetTrophyCounts(levelOrder[selectedIndex], main);
			
			string info = StaticFunctions.GetGolemDesc(levelOrder[selectedIndex]);
			
			
			// An unlocked world shows medals and its description; a coin-locked one shows the shop
			// item's name and description instead.
			if (!StaticFunctions.IsLevelCoinLocked(levelOrder[selectedIndex], main)) {
				GUI.color = new Color(1,1,1,1);
				
				size = deviceWidth * 0.4f;
				
				// Medals
				GUI.DrawTexture(new Rect(deviceWidth/2 - size*0.13f - size*0.3f, deviceHeight/2 - size*0.15f, size*0.3f, size*0.3f), medalIcon);
				GUI.DrawTexture(new Rect(deviceWidth/2 - size*0.13f, deviceHeight/2 - size*0.15f, size*0.3f, size*0.3f), medalSilver);
				GUI.DrawTexture(new Rect(deviceWidth/2 - size*0.13f + size*0.3f, deviceHeight/2 - size*0.15f, size*0.3f, size*0.3f), medalBronze);
				
				// Medals count
				GUI.color = new Color (0, 0, 0, 1);
				
				GUIStyle ss = textStyleBig;
				if (deviceWidth < 600) ss = textStyle;
				
				GUI.Label(new Rect(deviceWidth/2 + size*0.03f - size*0.3f, deviceHeight/2 - size*0.1f, size*0.25f, size*0.15f), "" + medal_counts.x, ss);
				GUI.Label(new Rect(deviceWidth/2 + size*0.03f, deviceHeight/2 - size*0.1f, size*0.25f, size*0.15f), "" + medal_counts.y, ss);
				GUI.Label(new Rect(deviceWidth/2 + size*0.03f + size*0.3f, deviceHeight/2 - size*0.1f, size*0.25f, size*0.15f), "" + medal_counts.z, ss);
				GUI.Label(new Rect(deviceWidth/2 + size*0.03f + size*0.6f, deviceHeight/2 - size*0.1f, size*0.25f, size*0.15f), "(" + medal_count + "/" + medal_total + ")", ss);
			
			
				GUI.color = new Color(0, 0.25f, 0.5f, 1);
				GUI.Label(new Rect(deviceWidth/2 - size*0.12f - size*0.6f, deviceHeight/2 - size*0.5f, size*1.77f, size*0.35f), info, ss);
				
				size = deviceWidth * 0.67f;
				
			}
			else {
				levelName = StaticFunctions.GetItemName (item);
				Rect itemDescRect = new Rect (deviceWidth/2 - size*0.33f, deviceHeight/2 - size*0.24f, size*0.82f, size*0.26f);
				string itemDesc = StaticFunctions.GetItemDesc (item);
				
				// Display Level Name, and medal count
				GUI.color = new Color(0, 0.25f, 0.5f, 1);
				
				if (deviceWidth < 600) GUI.Label(itemDescRect, itemDesc, textStyle);
				else GUI.Label(itemDescRect, itemDesc, textStyleBig);
				
				size = deviceWidth * 0.67f;
			}
			
			
			// Main Label Name and medals
			GUI.color = new Color(0, 0, 0, 1);
			
			// size is set to 0.67 screen widths for the name, the action button and its hit tests,
			// whichever branch ran above.
			size = deviceWidth * 0.67f;
			Rect nameRect = new Rect(deviceWidth/2 - size*0.38f, deviceHeight/2 - size*0.4f, size*0.82f, size*0.1f);
			if (deviceWidth < 600) GUI.Label(nameRect, levelName, textStyle);
			else GUI.Label(nameRect, levelName, textStyleBig);
			
			// Buttons
			if (StaticFunctions.IsLevelCoinLocked(levelOrder[selectedIndex], main)) {
				// The button is dimmed exactly when a press on it would be refused: a premium
				// player short of UNLOCK_COST coins on a coin-locked world.
				if (main.playerScore >= UNLOCK_COST || !main.isPremium) {
					GUI.color = new Color (1, 1, 1, 1);
				}
				else {
					GUI.color = new Color (0.5f, 0.5f, 0.5f, 0.75f);
				}
			}
			else {
				GUI.color = new Color (1, 1, 1, 1);
			}
			
			if (mouseDownOnButton) {
				GUI.DrawTexture (new Rect(deviceWidth/2 - size*0.1f - size*0.085f - size*0.25f, deviceHeight/2 + size*0.04f + size*0.02f - size*0.015f, size*0.9f, size*0.7f), menuButton);
			}
			else {
				GUI.DrawTexture (new Rect(deviceWidth/2 - size*0.12f - size*0.25f, deviceHeight/2 + size*0.04f + size*0.02f, size*0.8f, size*0.6f), menuButton);
			}
			
			GUI.color = new Color(0, 0.25f, 0.5f, 1);
			
			if (!StaticFunctions.IsLevelCoinLocked(levelOrder[selectedIndex], main)) {
				if (deviceWidth < 600) GUI.Label(new Rect(deviceWidth/2 - size*0.12f - size*0.15f, deviceHeight/2 + size*0.05f + size*0.02f, size*0.6f, size*0.165f), TextManager.GetText("map_popul_play"), textStyle);
				else GUI.Label(new Rect(deviceWidth/2 - size*0.12f - size*0.15f, deviceHeight/2 + size*0.05f + size*0.02f, size*0.6f, size*0.165f), TextManager.GetText("map_popul_play"), textStyleBig);
				
			}
			else {
				if (deviceWidth < 600) {
					if (main.isPremium) {
						
						GUI.color = new Color(1,1,1,1);
						GUI.DrawTexture(new Rect(deviceWidth/2 + size*0.35f - size*0.12f, deviceHeight/2 + size*0.115f - size*0.01f, size*0.17f, size*0.1f), coinBkg);
						GUI.DrawTexture(new Rect(deviceWidth/2 + size*0.33f, deviceHeight/2 + size*0.01f, size*0.15f, size*0.15f), coinsIcon);
						
						if (main.playerScore >= UNLOCK_COST) {
							GUI.color = new Color(0, 0.25f, 0.5f, 1);
							
							string unlock = TextManager.GetText("shop_unlock");
							
							GUI.Label(new Rect(deviceWidth/2 - size*0.35f, deviceHeight/2 + size*0.05f, 0.6f*size, size*0.2f), unlock, textStyle);
							
							GUI.color = new Color(0, 0, 0, 1);
						}
						else {
							GUI.color = new Color(1, 0, 0, 1);
							
							string cant = TextManager.GetText("shop_buy_not_coins");
							Rect cantRect = new Rect(deviceWidth/2 - size*0.35f, deviceHeight/2 + size*0.05f, 0.6f*size, size*0.2f);
							
							
							GUI.Label(cantRect, cant, textStyle);
						}
						
						// Value
						GUI.Label(new Rect(deviceWidth/2 + size*0.33f - size*0.085f, deviceHeight/2 + size*0.075f + size*0.02f, size*0.15f, size*0.12f), "" + UNLOCK_COST, textStyle);
					}
					else {
						GUI.Label(new Rect(deviceWidth/2 - size*0.15f - size*0.055f, deviceHeight/2 + size*0.05f + size*0.02f, size*0.43f, size*0.165f), TextManager.GetText("shop_buy"), textStyle);
						GUI.color = new Color(0, 0, 0, 1);
					}
				}
				else {
					if (main.isPremium) {
						
						GUI.color = new Color(1,1,1,1);
						GUI.DrawTexture(new Rect(deviceWidth/2 + size*0.35f - size*0.12f, deviceHeight/2 + size*0.115f - size*0.01f, size*0.17f, size*0.1f), coinBkg);
						GUI.DrawTexture(new Rect(deviceWidth/2 + size*0.33f, deviceHeight/2 + size*0.01f, size*0.15f, size*0.15f), coinsIcon);
						
						if (main.playerScore >= UNLOCK_COST) {
							GUI.color = new Color(0, 0.25f, 0.5f, 1);
							
							string unlock = TextManager.GetText("shop_unlock");
							
							GUI.Label(new Rect(deviceWidth/2 - size*0.35f, deviceHeight/2 + size*0.05f, 0.6f*size, size*0.2f), unlock, textStyleBig);
							
							GUI.color = new Color(0, 0, 0, 1);
						}
						else {
							GUI.color = new Color(1, 0, 0, 1);
							
							string cant = TextManager.GetText("shop_buy_not_coins");
							Rect cantRect = new Rect(deviceWidth/2 - size*0.35f, deviceHeight/2 + size*0.05f, 0.6f*size, size*0.2f);
							
							
							GUI.Label(cantRect, cant, textStyleBig);
						}
						
						// Value
						GUI.Label(new Rect(deviceWidth/2 + size*0.33f - size*0.085f, deviceHeight/2 + size*0.075f + size*0.02f, size*0.15f, size*0.12f), "" + UNLOCK_COST, textStyleBig);
					}
					else {
						GUI.Label(new Rect(deviceWidth/2 - size*0.15f - size*0.055f, deviceHeight/2 + size*0.05f + size*0.02f, size*0.43f, size*0.165f), TextManager.GetText("shop_buy"), textStyleBig);
						GUI.color = new Color(0, 0, 0, 1);
					}
				}
			}
			
			
			GUI.color = new Color (1, 1, 1, 1.0f);
			// Close Button
			x = xF + 0.475f*sizeF;
			y = yF - 0.23f*sizeF*deviceWidth/deviceHeight;
			
			float closeSize = 0.15f;
			
			float closeScale = closeSize;
			
			// Closing happens on a release while mouseClose is clear. The pass that handles a
			// release clears mouseClose at its end, and OnGUI runs more than once per frame with
			// GetMouseButtonUp still true, so a later pass in that frame performs the close.
			if (WELRETECInput.IsMouseInRectangle(x, y, closeSize, 1.0f, deviceWidth, deviceHeight)) {
				float factor;
				factor = 1.5f;
				
				if (mouseDown) mouseClose = true;
				
				if (mouseClose) {
					closeScale = factor * closeSize;
				}
				else {
					if (Input.GetMouseButtonUp(0)) SetMenuMode(0);
				}
				
			}
			
			PYXGUI.DrawCenteredTexture(x, y, closeScale, 1.0f, deviceWidth, deviceHeight, Localization.GetTextureByLanguageAndDevice("btClose0", true));
			
			// Press bounds in GUI space; at 800×480, size 536 gives x from 290.1 to 611.7 and y
			// from 272.2 downward by 321.6.
			float buttonX = deviceWidth/2 - size*0.12f - size*0.085f; 
			float buttonY = deviceHeight/2 + size*0.04f + size*0.02f;
			float buttonW = size*0.6f;
			float buttonH = size*0.6f;
			
			// The press test flips mouse y into GUI space. The release test below instead
			// flips the button bounds into Input space; both describe the same rectangle.
			if (mouseDown && !(mousePos.x <= buttonX) && !(mousePos.x >= (buttonX + buttonW)) && !((deviceHeight - mousePos.y) >= (buttonY + buttonH)) && !((deviceHeight - mousePos.y) <= (buttonY))) {
				// Same condition as the dimming above, so a dimmed button ignores presses.
				if (!StaticFunctions.IsLevelCoinLocked(levelOrder[selectedIndex], main) || main.playerScore >= UNLOCK_COST || !main.isPremium) {
					mouseDownOnButton = true;
				}
			}
		}
		
		
		
		// Corners
		if (menuMode == 0) {
			if (mouseDownOnBack) {
				// The back button is drawn larger while pressed.
				GUI.DrawTexture (new Rect(1.01f*deviceWidth - 128 * scaleWidth - 40*scaleWidth, 0.98f*deviceHeight - 128*scaleWidth - 40*scaleWidth, (128 * scaleWidth + 64*scaleWidth)*0.8f, (128 * scaleWidth + 64*scaleWidth)*0.8f), backButton);
			}
			else {
				GUI.DrawTexture (new Rect(1.0f*deviceWidth - 128 * scaleWidth, 0.98f*deviceHeight - 128*scaleWidth, 128 * scaleWidth, 128 * scaleWidth), backButton);
			}
		}
		
		// Release handling runs once per frame and acts only on what the matching press flagged.
		if (Input.GetMouseButtonUp(0) && firstLoop) {
			firstLoop = false;
			
			// Time.time must exceed lastClickedOnMap, so in the frame the popup opens the release
			// falls through to the corner and map branches instead.
			if (menuMode == 1 && Time.time > lastClickedOnMap) {
				// Buy or play
				if (mouseDownOnButton && mousePos.x > deviceWidth/2 - size*0.12f - size*0.085f && mousePos.x < deviceWidth/2 - size*0.12f - size*0.085f + size*0.6f && mousePos.y < deviceHeight - (deviceHeight/2 + size*0.04f + size*0.02f) && mousePos.y > deviceHeight - (deviceHeight/2 + size*0.04f + size*0.02f + size*0.6f)) {
					if (StaticFunctions.IsLevelCoinLocked(levelOrder[selectedIndex], main)) {
						// Coins
						int index = (int)levelOrder[selectedIndex];
						ShopItem nItem =  StaticFunctions.GetShopItemForLevel((GolemType)index);
						
						if(main.isPremium) {
							// Premium
							nItem =  StaticFunctions.GetPremiumShopItemForLevel((GolemType)index);
							int cost = StaticFunctions.GetItemCost (nItem);
							
							// The charge uses the item's own cost, which may differ from
							// UNLOCK_COST; with too few coins nothing changes and the popup stays
							// open.
							if (main.playerScore >= cost) {
								FlurryPlugin.playerBuyWithGameMoney(cost, nItem.ToString());
								
								main.unlockedWorlds[index] = levelOrder[selectedIndex];
								main.playerScore -= cost;	
								main.AddItem (nItem);
								
								// Saving after both the unlock and the coin deduction persists
								// them together.
								main.Save();
								SetMenuMode(0);
							}
						}
						else {
							// Freemium
							FlurryPlugin.playerBuyWithRealMoney(StaticFunctions.GetShopItemForLevel(levelOrder[selectedIndex]).ToString());
							// The real-money purchase completes later, through CheckIfPendingItem
							// or, in test mode, at once via NotifyPurchase.
							RequestBuy(nItem);
							SetMenuMode(0);
						}
					}
					else {
						// Unlocked worlds go straight to their level selection scene.
						WELRETECApplication.LoadLevel (StaticFunctions.GetLevelSelectionScene(levelOrder[selectedIndex]));
					}
				}
				else if (mouseDownOnHelp && WELRETECInput.IsMouseInRectangle(0.11f, 0.46f, 0.15f, 1, deviceWidth, deviceHeight)) {
					// Stores the world and the return scene in main, then goes through the
					// interlude scene with Golempedia as target.
					main.helpGolemType = levelOrder[selectedIndex];
					main.previousLevelName = Application.loadedLevelName;
					main.targetLevelName = "Golempedia";
					whiteFade.LoadLevel("InterludeAndMemoryScreen");
				}
			}
			// Top right
			else if (mouseDownOnBack && !(mousePos.x <= deviceWidth - 128 * scaleWidth) && !(mousePos.y >= 128 * scaleWidth)) {
				
				// Back to last level
				Back();
			}
			// Top left
			else if (mouseDownOnCart && !(mousePos.x >= 128 * scaleWidth) && !(mousePos.y >= 128 * scaleWidth)) {
				// Opening the shop records this scene as previousLevelName.
				main.previousLevelName = Application.loadedLevelName;
				main.targetLevelName = "Shop";
				whiteFade.LoadLevel("InterludeAndMemoryScreen");
			}
			else {
				if (targetIndex >= 0) {
					
					x = deviceWidth/2 + offset.x + pos[targetIndex].x*scale*scaleWidth;
					y = deviceHeight/2 - offset.y + pos[targetIndex].y*scale*scaleWidth;
					
					distance = (new Vector2(mousePos.x - x, mousePos.y - (deviceHeight - y))).magnitude;
					
					// The release must land within 64 px (at 800 wide) of the pressed icon; a
					// release elsewhere after dragging opens nothing.
					if (distance < (128*scaleWidth)/2) {
						lastClickedOnMap = Time.time;
						
						SetMenuMode(1);
						
						selectedIndex = targetIndex;
					}
				}
			}
			
			// All press state is cleared after every release, whichever branch ran.
			targetIndex = -1;
			mouseDownOnCart = false;
			mouseDownOnBack = false;
			mouseDownOnButton = false;
			mouseDownOnHelp = false;
			mouseClose = false;
		}
	}
	
	/// <summary>
	/// Only mode 0 clears selections; modes 1 and 2 keep selectedIndex and targetIndex as they are.
	/// </summary>
	public void SetMenuMode (int mode) {
		// 0 = map
		// 1 = select world and go
		// 2 = show new worlds
		
		menuMode = mode;
		
		// Go to map
		if (menuMode == 0) {
			selectedIndex = -1;
			targetIndex = -1;
		}
	}
	
	public void Back () {
		// Back always targets the main menu via the interlude scene; previousLevelName is left as
		// it is.
		main.targetLevelName = "MainMenu_iOS";
		whiteFade.LoadLevel("InterludeAndMemoryScreen");
	}
	
	private void Localize () {
		LocalizeGUIStyles();
	}
	
	/// <summary>
	/// Only textStyle and textStyleBig are localized; the second argument is true for the big
	/// style.
	/// </summary>
	private void LocalizeGUIStyles () {
		Localization.LocalizeGUIStyle(textStyle, false);
		Localization.LocalizeGUIStyle(textStyleBig, true);
	}
	
	// Starts the Store to buy an item
	public void RequestBuy(ShopItem item) {
		// Without main nothing happens. The product ID depends on the item and the tablet and
		// premium flags.
		if (main) {
			string cache = ShopHUD.ShopItem2ProductID(item, main.isTablet, main.isPremium, false);
			// In test mode the purchase is granted at once, without the store.
			if (main.isTest) {
				Debug.Log("---->selectedItem:" + item + ":" + cache);
				NotifyPurchase(cache, true);
			}
			else {
				if (shop) shop.buyItem(cache);
			}
		}
	}
	
	// Check if there is a pending item
	private void CheckIfPendingItem () {
		// Polled on every OnGUI pass; a pending item is granted through NotifyPurchase.
		if (shop && shop.isPendingItem()) {
			string itemStr = shop.getLastBought();
			
			NotifyPurchase(itemStr, true);
		}
	}
	
	/// <summary>
	/// Maps the product ID back to a ShopItem, adds it to main, saves and returns to the map.
	/// </summary>
	public void NotifyPurchase (string itemStr, bool success) {
		if (!main) return;
		
		ShopItem item = ShopHUD.productID2ShopItem(itemStr);
		
		main.AddItem(item);
		
		main.Save();
		
		SetMenuMode(0);
	}
}
