/*
 * Shows a golem encyclopedia screen. A staggered row of element icons slides in; pressing and
 * releasing one opens a growing popup with the golem's name, its description and a portrait. From
 * a single basic element, a second row lets the user pick a partner element. That plays a fusion
 * transition (portraits slide together under a white flash) and then reopens the popup for the
 * fused golem. selectedElements, golempediaState and the lastPopup timer are shared by OnGUI,
 * RenderFusionGolems and FindPortrait. Start can preselect a golem from the valid
 * MainStateMachine, and Back leaves through an interlude scene.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class Golempedia : MonoBehaviour {
	
	public Texture2D[] golems;
	
	public Texture2D bkg;
	
	public GUIStyle textStyle;
	
	public GUIStyle textStyleBig;
	
	public HelpElement[] type;
	
	/// <summary>
	/// Slot 0 is the first element and slot 1 the fusion partner. None in slot 1 means a single
	/// golem, and both slots set means a fusion.
	/// </summary>
	public HelpElement[] selectedElements = new HelpElement[2];
	
	public Texture2D[] portraits;
	
	public GolemType[] portraitElement;
	
	public Texture2D selectedPortrait;
	
	public Texture2D selectedPortrait1;
	
	public Texture2D selectedPortrait2;
	
	public Texture2D glow;
	
	public Texture2D whiteFlash;
	
	public Texture2D plus;
	
	public Texture2D closeButton;
	
	public Texture2D mainMenuAtlas;
	
	public MainStateMachine main;
	
	public GolempediaState golempediaState = GolempediaState.Idle;
	
	public PageBorders pageBorder;
	
	/// <summary>
	/// Set on mouse press. The matching last-index field is updated on release, and -1 means
	/// nothing has been chosen yet.
	/// </summary>
	private int selectedIndex = -1;
	
	private int lastSelectedIndex = -1;
	
	private int selectedFusionIndex = -1;
	
	private int lastSelectedFusionIndex = -1;
	
	/// <summary>
	/// Counts preselected or picked elements. Escape clears it before it can trigger Back, and a
	/// value of 2 from Start delays the popup timer by one second.
	/// </summary>
	private int nSelected;
	
	private float startTime;
	
	/// <summary>
	/// Time base for the popup grow-in and for the fusion sequence. FindPortrait and the click
	/// handlers reset it.
	/// </summary>
	private float lastPopup;
	
	private bool mouseDownOnBack;
	
	private bool isLoading;
	
	private bool closeIsPressed;
	
	/// <summary>
	/// Sub-rectangle of mainMenuAtlas drawn as the popup's close button.
	/// </summary>
	[System.NonSerialized]
	private static Rect R_X_1ST_BIG_TCOORDS = new Rect(0.5317383f, 0.4741211f, 0.171875f, 0.17138672f);
	
	public WhiteFade whiteFade;
	
	/// <summary>
	/// Makes the background a square 2.2 screen heights wide, centred on its anchor. For example, h
	/// = 768 gives 1689.6 px with x = y = -844.8.
	/// </summary>
	public virtual void Start() {
		float ratio = Screen.height * 2.2f;
		Rect inset = this.guiTexture.pixelInset;
		inset.width = ratio;
		inset.height = ratio;
		inset.x = -ratio / 2;
		inset.y = -ratio / 2;
		this.guiTexture.pixelInset = inset;
		this.startTime = Time.time;
		this.lastPopup = Time.time;
		var i = 0;
		// If several machines are valid, the last one in the returned array wins.
		var machines = (MainStateMachine[])Object.FindObjectsOfType(typeof(MainStateMachine));
		for (var _len = machines.Length; i < _len; i++) {
			if (machines[i].valid) {
				this.main = machines[i];
			}
		}
		// Maps the help golem type to one or two elements. Crystal and Planet fill only slot 0 but
		// still set nSelected to 2.
		if (this.main) {
			var type = this.main.helpGolemType;
			if (type == GolemType.Crystal) {
				this.selectedElements[0] = HelpElement.Crystal;
				this.selectedElements[1] = HelpElement.None;
				this.nSelected = 2;
			} else if (type == GolemType.Earth) {
				this.selectedElements[0] = HelpElement.Earth;
				this.selectedElements[1] = HelpElement.None;
				this.nSelected = 1;
			} else if (type == GolemType.Water) {
				this.selectedElements[0] = HelpElement.Water;
				this.selectedElements[1] = HelpElement.None;
				this.nSelected = 1;
			} else if (type == GolemType.Air) {
				this.selectedElements[0] = HelpElement.Air;
				this.selectedElements[1] = HelpElement.None;
				this.nSelected = 1;
			} else if (type == GolemType.Fire) {
				this.selectedElements[0] = HelpElement.Fire;
				this.selectedElements[1] = HelpElement.None;
				this.nSelected = 1;
			} else if (type == GolemType.Darkness) {
				this.selectedElements[0] = HelpElement.Darkness;
				this.selectedElements[1] = HelpElement.None;
				this.nSelected = 1;
			} else if (type == GolemType.Nature) {
				this.selectedElements[0] = HelpElement.Earth;
				this.selectedElements[1] = HelpElement.Water;
				this.nSelected = 2;
			} else if (type == GolemType.Mud) {
				this.selectedElements[0] = HelpElement.Darkness;
				this.selectedElements[1] = HelpElement.Water;
				this.nSelected = 2;
			} else if (type == GolemType.Lava) {
				this.selectedElements[0] = HelpElement.Earth;
				this.selectedElements[1] = HelpElement.Fire;
				this.nSelected = 2;
			} else if (type == GolemType.Ice) {
				this.selectedElements[0] = HelpElement.Air;
				this.selectedElements[1] = HelpElement.Water;
				this.nSelected = 2;
			} else if (type == GolemType.Plasma) {
				this.selectedElements[0] = HelpElement.Fire;
				this.selectedElements[1] = HelpElement.Darkness;
				this.nSelected = 2;
			} else if (type == GolemType.Mist) {
				this.selectedElements[0] = HelpElement.Air;
				this.selectedElements[1] = HelpElement.Darkness;
				this.nSelected = 2;
			} else if (type == GolemType.Obsidian) {
				this.selectedElements[0] = HelpElement.Earth;
				this.selectedElements[1] = HelpElement.Darkness;
				this.nSelected = 2;
			} else if (type == GolemType.Smoke) {
				this.selectedElements[0] = HelpElement.Fire;
				this.selectedElements[1] = HelpElement.Air;
				this.nSelected = 2;
			} else if (type == GolemType.Steam) {
				this.selectedElements[0] = HelpElement.Fire;
				this.selectedElements[1] = HelpElement.Water;
				this.nSelected = 2;
			} else if (type == GolemType.Sand) {
				this.selectedElements[0] = HelpElement.Earth;
				this.selectedElements[1] = HelpElement.Air;
				this.nSelected = 2;
			} else if (type == GolemType.Planet) {
				this.selectedElements[0] = HelpElement.Planet;
				this.selectedElements[1] = HelpElement.None;
				this.nSelected = 2;
			}
		}
		if (this.nSelected > 0) {
			this.FindPortrait();
			if (this.nSelected == 2) {
				// Overrides the timer FindPortrait just set. A preselected fusion therefore
				// flashes one second later, ending at lastPopup + 2.
				this.lastPopup = Time.time + 1;
			}
		}
		// Opens the popup directly, or the fusion sequence when both slots are set. The page's
		// back button stays disabled while a popup is showing.
		if (this.selectedElements[0] != HelpElement.None) {
			if (this.selectedElements[1] == HelpElement.None) {
				this.golempediaState = GolempediaState.GolemSelected;
			} else {
				this.golempediaState = GolempediaState.Fusion;
			}
			this.pageBorder.SetEnableBackButton(false);
		}
		this.Localize();
	}

	
	/// <summary>
	/// Runs before Start, so pageBorder is already found when Start disables its back button.
	/// </summary>
	public virtual void Awake() {
		this.golempediaState = GolempediaState.Idle;
		this.pageBorder = (PageBorders)Object.FindObjectOfType(typeof(PageBorders));
	}

	
	public virtual void Update() {
		// The first press only resets nSelected. Back is called once nSelected is already 0.
		if (Input.GetKeyDown(KeyCode.Menu) || Input.GetKeyDown(KeyCode.Escape)) {
			if (this.nSelected > 0) {
				this.nSelected = 0;
			} else {
				this.Back();
			}
		}
	}

	
	public virtual void OnGUI() {
		var t = Time.time;
		var w = Screen.width;
		var h = Screen.height;
		var _len = this.golems.Length;
		var mPress = Input.GetMouseButtonDown(0);
		var mUp = Input.GetMouseButtonUp(0);
		float startAnim;
		var animR = 0.0f;
		Rect rt;
		// Each icon takes a sixth of the screen width, and icon i sits at x = size × i.
		var size = Screen.width / 6;
		for (var i = 0; i < _len; i++) {
			// Staggers the intro. Icon i ramps from 0 to 1 over about 0.22 s, starting (0.75i + 1)
			// × 0.26 s after startTime. For example, icon 0 starts at 0.26 s and icon 2 at 0.65 s.
			animR = 4.5f*(t-startTime-((i*0.75f+1)*0.26f));
			if (animR > 1) {
				animR = 1;
			} else if (animR < 0) {
				animR = 0;
			}
			startAnim = w*0.15f*animR;
			if (i == this.selectedIndex) {
				startAnim *= 1.25f;
			}
			var size2 = i != this.selectedIndex ? size*0.95f : size;
			rt = new Rect(size*i, w*0.17f/2-size/2, size2, size2);
			// A glow is drawn behind any icon whose element is in either selection slot.
			if ((this.selectedElements[0] == this.type[i] || this.selectedElements[1] == this.type[i])) {
				GUI.DrawTexture(rt, this.glow);
			}
			GUI.DrawTexture(rt, this.golems[i]);
			GUI.color = new Color(1, 1, 1, 1);
			// Press records the icon. A release over the same icon selects it as a single golem
			// and opens the popup. Only the first release on a newly chosen icon sets nSelected to
			// 1.
			if (StaticFunctions.IsMouseOverCirc(rt)) {
				if (mPress) {
					this.selectedIndex = i;
				} else if (mUp && this.selectedIndex == i && this.lastSelectedIndex == this.selectedIndex) {
					this.lastPopup = t;
					this.lastSelectedIndex = this.selectedIndex;
					this.selectedElements[0] = this.type[i];
					this.selectedElements[1] = HelpElement.None;
					this.FindPortrait();
					this.golempediaState = GolempediaState.GolemSelected;
					this.pageBorder.SetEnableBackButton(false);
				} else if (mUp && this.selectedIndex == i && this.lastSelectedIndex != this.selectedIndex) {
					this.lastPopup = t;
					this.selectedElements[0] = this.type[i];
					this.selectedElements[1] = HelpElement.None;
					this.lastSelectedIndex = this.selectedIndex;
					this.FindPortrait();
					this.nSelected = 1;
					this.golempediaState = GolempediaState.GolemSelected;
					this.pageBorder.SetEnableBackButton(false);
				}
			}
		}
		if (this.golempediaState == GolempediaState.GolemSelected) {
			// During the first two seconds the popup follows startTime, opening from 1 s. After
			// that it grows from lastPopup at rate 2.5, so it is full size in 0.4 s. For example,
			// 0.2 s after a click it is 0.3w wide.
			if (t > startTime+2) {
				animR = 2.5f*(t-this.lastPopup);
			} else {
				animR = 4.5f*(t-startTime-1);
			}
			if (animR > 1) {
				animR = 1;
			} else if (animR < 0) {
				animR = 0;
			}
			startAnim = w*0.6f*animR;
			// The popup stays centred on (0.65w, 0.6h) with a 4:5 width-to-height shape while it
			// scales.
			rt = new Rect(w*0.65f - startAnim/2, h*0.6f - startAnim/2*1.25f, startAnim, startAnim*1.25f);
			GUI.DrawTexture(rt, this.bkg);
			// The close button is only active once the popup is fully open. Releasing over it
			// after a press clears both slots and re-enables Back. Holding it enlarges it by 1.3,
			// and the rect is then rebuilt with the new size.
			if ((animR == 1)) {
				var sMax = 0.1f*w;
				var rtC = new Rect(w*0.94f - sMax/2, h*0.6f - startAnim/2*0.65f - 0.5f *sMax, sMax, sMax);
				if (StaticFunctions.IsMouseOverCirc(rtC)) {
					if (mPress) {
						this.closeIsPressed = true;
					}
					if (this.closeIsPressed && mUp == true) {
						this.selectedElements[0] = HelpElement.None;
						this.selectedElements[1] = HelpElement.None;
						this.golempediaState = GolempediaState.Idle;
						this.pageBorder.SetEnableBackButton(true);
					} else if (this.closeIsPressed) {
						sMax *= 1.3f;
					}
				}
				rtC = new Rect(w*0.94f - sMax/2, h*0.6f - startAnim/2*0.65f - 0.5f *sMax, sMax, sMax);
				GUI.DrawTextureWithTexCoords(rtC, this.mainMenuAtlas, R_X_1ST_BIG_TCOORDS);
			}
			if ((animR == 1)) {
				this.RenderFusionGolems(rt, mPress, mUp, t);
				rt = new Rect(w*0.65f - startAnim/2, h*0.6f - startAnim*0.23f - startAnim*0.1f, 0.95f*startAnim, startAnim*0.15f);
				GUI.color = new Color(0.1f, 0.25f, 0.75f, 1);
				// Screens narrower than 600 px use the smaller text style for the name and
				// description.
				if (Screen.width < 600) {
					GUI.Label(rt, StaticFunctions.GetGolemName(StaticFunctions.GetGolemTypeFromHelpElements(this.selectedElements[0], this.selectedElements[1])), this.textStyle);
				} else {
					GUI.Label(rt, StaticFunctions.GetGolemName(StaticFunctions.GetGolemTypeFromHelpElements(this.selectedElements[0], this.selectedElements[1])), this.textStyleBig);
				}
				rt = new Rect(w*0.67f - startAnim/2, h*0.6f - startAnim*0.2f, 0.95f*startAnim, startAnim*0.4f);
				GUI.color = new Color(0.1f, 0.1f, 0.3f, 1);
				if (Screen.width < 600) {
					GUI.Label(rt, StaticFunctions.GetGolemDesc(StaticFunctions.GetGolemTypeFromHelpElements(this.selectedElements[0], this.selectedElements[1])), this.textStyle);
				} else {
					GUI.Label(rt, StaticFunctions.GetGolemDesc(StaticFunctions.GetGolemTypeFromHelpElements(this.selectedElements[0], this.selectedElements[1])), this.textStyleBig);
				}
			}
			GUI.color = new Color(1, 1, 1, 1);
			startAnim = w*0.45f;
			// The portrait rises from the bottom edge as the popup grows. A single golem uses
			// selectedPortrait1, and a fusion uses selectedPortrait.
			rt = new Rect(-w*0.04f, h - startAnim*animR, startAnim, startAnim);
			if (this.selectedPortrait1 != null && this.selectedElements[1] == HelpElement.None) {
				GUI.DrawTexture(rt, this.selectedPortrait1);
			} else if (this.selectedPortrait != null && this.selectedElements[1] != HelpElement.None) {
				GUI.DrawTexture(rt, this.selectedPortrait);
			}
		} else if (this.golempediaState == GolempediaState.Fusion) {
			startAnim = w*0.45f;
			var animR2 = t-this.lastPopup-0.5f;
			var animR3 = t-this.lastPopup-1.0f;
			// animR2 slides each portrait 0.175w inward between lastPopup + 0.5 and + 1.0. animR3
			// runs from 0 to 1 over + 1 to + 2, and the portraits disappear once it reaches 0.5.
			if (animR2 > 0.5f) {
				animR2 = 0.5f;
			} else if (animR2 < 0) {
				animR2 = 0;
			}
			if (animR3 > 1.0f) {
				animR3 = 1.0f;
			} else if (animR3 < 0) {
				animR3 = 0;
			}
			if (animR3 < 0.5f) {
				rt = new Rect(-w*0.04f + ((w*0.175f*animR2)/0.5f), h - startAnim*animR, startAnim, startAnim);
				if (this.selectedPortrait1 != null) {
					GUI.DrawTexture(rt, this.selectedPortrait1);
				}
				rt = new Rect(w + w*0.04f - startAnim - ((w*0.175f*animR2)/0.5f), h - startAnim*animR, startAnim, startAnim);
				if (this.selectedPortrait2 != null) {
					GUI.DrawTexture(rt, this.selectedPortrait2);
				}
			}
			// The alpha (1 − cos 2πx) / 2 rises from 0 to full at x = 0.5 (lastPopup + 1.5 s),
			// which hides the portrait swap. It returns to 0 at + 2 s, when the state switches and
			// the popup regrows.
			GUI.color = new Color(1,1,1,(1 - Mathf.Cos(2 * animR3 * Mathf.PI)) * 0.5f);
			GUI.DrawTexture(new Rect(0,0,w,h), this.whiteFlash);
			if (t > this.lastPopup + 2) {
				this.lastPopup = t;
				this.golempediaState = GolempediaState.GolemSelected;
			}
		}
		if (this.pageBorder.enableBack) {
			// Scales to an 800 px reference width. For example, w = 1600 gives s = 2 and a 384 px
			// square starting 316 px from the right edge and 336 px from the bottom.
			var s = w*1.0f/800.0f;
			rt = new Rect(w -118 *s-40*s,h - 128 *s-40*s, 128 *s + 64*s, 128 *s + 64*s);
			if (StaticFunctions.IsMouseOverCirc(rt)) {
				if (mPress) {
					this.mouseDownOnBack = true;
				} else if (mUp && this.mouseDownOnBack) {
					this.Back();
				}
			}
		}
		// Clearing the press flags on any release stops a press that started elsewhere from
		// completing later.
		if (mUp) {
			this.mouseDownOnBack = false;
			this.closeIsPressed = false;
		}
	}

	
	/// <summary>
	/// Offers fusion partners only for a single basic element; Crystal, Planet or an existing
	/// fusion returns early. A plus sign is drawn left of centre at (0.5w, 0.6h + 0.1w). Each
	/// remaining element (not None, Crystal or the chosen one) is drawn to its right. centerX
	/// counts only the drawn icons, so skipped types leave no gaps. Press and release work as in
	/// the main row, and choosing a partner starts the Fusion state.
	/// </summary>
	public virtual void RenderFusionGolems(Rect rtContainer, bool click, bool mouseUp, float t) {
		var rt = new Rect();
		var finalY = Screen.height*0.6f + 0.1f*Screen.width;
		var finalX = Screen.width/2;
		var centerX = 0;
		var _len = this.golems.Length;
		var size = rtContainer.width/6;
		if (this.selectedElements[0] == HelpElement.Crystal
			|| this.selectedElements[1] != HelpElement.None
			|| this.selectedElements[0] == HelpElement.Planet) {
			return;
		}
		rt = new Rect(finalX - size, finalY - size*0.7f/2, size*0.7f, size*0.7f);
		GUI.DrawTexture(rt, this.plus);
		for (var i = 0; i < _len; i++) {
			if (this.type[i] != HelpElement.None
				&& this.type[i] != HelpElement.Crystal
				&& this.type[i] != this.selectedElements[0]) {
				var size2 = i != this.selectedFusionIndex ? size*0.95f : size;
				rt = new Rect(finalX + size*centerX, finalY - size2/2, size2, size2);
				if ((this.selectedElements[1] == this.type[i])) {
					GUI.DrawTexture(rt, this.glow);
				}
				GUI.DrawTexture(rt, this.golems[i]);
				GUI.color = new Color(1, 1, 1, 1);
				if (StaticFunctions.IsMouseOverCirc(rt)) {
					if (click) {
						this.selectedFusionIndex = i;
					} else if (mouseUp && this.lastSelectedFusionIndex == this.selectedFusionIndex) {
						this.lastPopup = t;
						// Releasing on the partner that is already selected only restarts the
						// popup timer.
						if (this.selectedElements[1] == this.type[i]) {
						} else {
							this.lastSelectedFusionIndex = this.selectedFusionIndex;
							this.selectedElements[1] = this.type[i];
							this.FindPortrait();
							this.golempediaState = GolempediaState.Fusion;
						}
					} else if (mouseUp && this.lastSelectedFusionIndex != this.selectedFusionIndex) {
						this.lastPopup = t;
						this.selectedElements[1] = this.type[i];
						this.lastSelectedFusionIndex = this.selectedFusionIndex;
						this.FindPortrait();
						this.nSelected = 1;
						this.golempediaState = GolempediaState.Fusion;
						this.selectedFusionIndex = -1;
					}
				}
				centerX+=1;
			}
		}
	}

	
	/// <summary>
	/// isLoading stops repeated presses from loading the level twice. The target level is stored on
	/// the state machine before the interlude scene loads, and an empty previous level name leads
	/// to the main menu.
	/// </summary>
	public virtual void Back() {
		if (!this.isLoading) {
			this.isLoading = true;
			if (this.main.previousLevelName == string.Empty) {
				this.main.targetLevelName = "MainMenu_iOS";
				Application.LoadLevel("InterludeAndMemoryScreen");
			} else {
				this.main.targetLevelName = this.main.previousLevelName;
				Application.LoadLevel("InterludeAndMemoryScreen");
			}
		}
	}

	
	/// <summary>
	/// Resolves the basic golem for each slot and their fusion, then picks portraits by matching
	/// portraitElement. A fusion match fills selectedPortrait, the first element fills
	/// selectedPortrait1, and the partner fills selectedPortrait2. Crystal and Planet use fixed
	/// portrait indices 15 and 16, and Planet skips the search.
	/// </summary>
	public virtual void FindPortrait() {
		var g = new GolemType();
		var g2 = new GolemType();
		var fusion = new GolemType();
		if (this.selectedElements[0] != HelpElement.None) {
			g = StaticFunctions.GetBasicGolemFromHelpElements(this.selectedElements[0]);
		}
		if (this.selectedElements[1] != HelpElement.None) {
			g2 = StaticFunctions.GetBasicGolemFromHelpElements(this.selectedElements[1]);
		}
		if (this.selectedElements[0] != HelpElement.None && this.selectedElements[1] != HelpElement.None) {
			fusion = StaticFunctions.GetGolemTypeFromHelpElements(this.selectedElements[0], this.selectedElements[1]);
		}
		if (this.selectedElements[0] == HelpElement.Crystal) {
			this.selectedPortrait1 = this.portraits[15];
		}
		if (this.selectedElements[0] == HelpElement.Planet) {
			this.selectedPortrait1 = this.portraits[16];
		} else {
			for (var i = 0; i < this.portraitElement.Length; i++) {
				if (this.portraitElement[i] == fusion) {
					this.selectedPortrait = this.portraits[i];
				} else if (this.portraitElement[i] == g) {
					this.selectedPortrait1 = this.portraits[i];
				} else if (this.portraitElement[i] == g2) {
					this.selectedPortrait2 = this.portraits[i];
				}
			}
		}
		// Restarts the popup timer whenever the first element's golem differs from the fusion
		// value.
		if (g != fusion) {
			this.lastPopup = Time.time;
		}
	}

	
	private void Localize() {
		this.LocalizeTextures();
		this.LocalizeGUIStyles();
	}

	
	/// <summary>
	/// Replaces the background, each portrait in place, and the three selected portraits with their
	/// localized textures.
	/// </summary>
	private void LocalizeTextures() {
		var i = 0;
		this.bkg = Localization.LocalizeImage(this.bkg);
		i = 0;
		for (; i < this.portraits.Length; i++) {
			this.portraits[i] = Localization.LocalizeImage(this.portraits[i]);
		}
		this.selectedPortrait = Localization.LocalizeImage(this.selectedPortrait);
		this.selectedPortrait1 = Localization.LocalizeImage(this.selectedPortrait1);
		this.selectedPortrait2 = Localization.LocalizeImage(this.selectedPortrait2);
	}

	
	private void LocalizeGUIStyles() {
		Localization.LocalizeGUIStyle(this.textStyle, false);
		Localization.LocalizeGUIStyle(this.textStyleBig, true);
	}
}
