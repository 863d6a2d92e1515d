/*
 * Scrolls a horizontal strip of creature buttons that the mouse can drag and flick. CheckButtons
 * picks a valid MainStateMachine, swaps in the off texture for locked creatures, sizes the buttons
 * to a fifth of the screen width and lays them out from the saved scroll offset. Each Update turns
 * mouse drag into a damped speed, and showImages moves and rescales the buttons. changeCarousel
 * then moves one end button to the other end, so the strip wraps. A press released near where it
 * began counts as a click, and the scroll offset is written back to the state machine for the next
 * CheckButtons.
 */
using UnityEngine;

[System.Serializable]
public partial class Carousel : MonoBehaviour {
	public GUITexture[] buttons;
	public Texture2D[] offTexture;
	public Texture2D[] highlightTexture;
	public LoadingScreen loadingBar;
	public WhiteFade whiteFade;
	
	private float damping = 5;
	private float oldPosX;
	private int[] positions;
	private bool clickButton;
	private float speedX;
	private Vector3 mouseDown;
	private float mouseDownTime;
	private float width;
	private float startOffset = 100;
	private MainStateMachine main=null;
	
	public virtual void Start () {
		CheckButtons();
	}
	
	public virtual void CheckButtons(){
		var i=0;
		// When several state machines are valid, the last one found wins; with none, no button is
		// marked locked and startOffset keeps 100.
		var matches = FindObjectsOfType(typeof(MainStateMachine)) as MainStateMachine[];
		foreach(var m in matches){
			if(m.valid==true){
				main = m;
			}
		}
		if(main){
			startOffset = main.carouselOffset;
			var golemType = new GolemType();
			// The button index picks the creature type in this fixed order; indexes past 15 keep
			// Water, the last type assigned.
			for(i=0;i<buttons.Length;++i){
				switch(i){
				case 0:
				golemType = GolemType.Air;break;
				case 1:
				golemType = GolemType.Crystal;break;
				case 2:
				golemType = GolemType.Darkness;break;
				case 3:
				golemType = GolemType.Earth;break;
				case 4:
				golemType = GolemType.Fire;break;
				case 5:
				golemType = GolemType.Ice;break;
				case 6:
				golemType = GolemType.Lava;break;
				case 7:
				golemType = GolemType.Mist;break;
				case 8:
				golemType = GolemType.Mud;break;
				case 9:
				golemType = GolemType.Nature;break;
				case 10:
				golemType = GolemType.Obsidian;break;
				case 11:
				golemType = GolemType.Plasma;break;
				case 12:
				golemType = GolemType.Sand;break;
				case 13:
				golemType = GolemType.Smoke;break;
				case 14:
				golemType = GolemType.Steam;break;
				case 15:
				golemType = GolemType.Water;break;
				}	
				if(StaticFunctions.IsLevelLocked(golemType,0,main)){
					buttons[i].texture = offTexture[i];
				}
			}
		}
		var i1=0.5f;
		positions = new int[buttons.Length];
		width = Screen.width/5;
		
		for(i=0;i<buttons.Length;++i){
			var r1 = buttons[i].pixelInset;
			r1.height = r1.width = width;
			buttons[i].pixelInset = r1;

			var r2 = buttons[i].pixelInset;
			r2.width = width;
			buttons[i].pixelInset = r2;


			// Offsets alternate outward from zero: i = 0..4 give 0, -w, +w, -2w, +2w.
			positions[i] = (int)(buttons[i].pixelInset.width*Mathf.Floor(i1)*Mathf.Pow(-1,i));
			i1+=0.5f;
		}
		
		// Bubble sort into ascending order; assigning by index then puts button 0 leftmost, with
		// each next button one width to the right.
		for(i=1;i<positions.Length;++i){
			for(var j=0;j<positions.Length-i;++j){
				if(positions[j]>positions[j+1]){
					var temp = positions[j];
					positions[j] = positions[j+1];
					positions[j+1] = temp;
				}
			}
		}
		// Strip length in screen widths, about 3.2 for 16 buttons. A larger saved offset is
		// wrapped into it; e.g. 7 becomes 7 - 3.2*2 = 0.6 and -7 becomes -7 + 3.2*3 = 2.6.
		var totalLength = (width*buttons.Length)/Screen.width;
		if(Mathf.Abs(startOffset)>totalLength){
			startOffset-=totalLength*Mathf.Floor(startOffset/totalLength);
		}
		for(i=0;i<buttons.Length;++i){
			var x01 = positions[i]+Screen.width*startOffset;
			var r01 = buttons[i].pixelInset;
			r01.x = x01;
			buttons[i].pixelInset = r01;
			var y01 = -Screen.height*0.5f;
			
			var r02 = buttons[i].pixelInset;
			r02.y = y01;
			buttons[i].pixelInset = r02;
			// From here on, positions holds button indexes in left-to-right order, which
			// changeCarousel rotates.
			positions[i] = i;
		}

		showImages(0);
		oldPosX = Input.mousePosition.x - Screen.width/2;
		
	}
	
	public virtual void Update () {
		if(Input.GetKey("l")) ToggleCheat();
		if(Input.GetMouseButtonUp(0)){
			clickButton = false;
		}else if (Input.GetMouseButtonDown(0)){
			clickButton = true;
		}
		var posX = Input.mousePosition.x - Screen.width/2;
		if(clickButton){
			// An oldPosX of zero means there is no previous sample, so the first frame of a press
			// adds no speed. Moves over one pixel add a tenth of the mouse delta, so dragging
			// right adds positive speed.
			if(oldPosX!=0){
				if(Mathf.Abs(oldPosX-posX)>1) speedX -= 0.1f*(oldPosX-posX);
			}
		}else{
			oldPosX=0;
		}
		if(!clickButton) posX=0;
		
		if(Input.GetMouseButtonDown(0)){
			oldPosX=posX;	
			mouseDown = Input.mousePosition;
			mouseDownTime = Time.time;
		}
		if(Input.GetMouseButtonUp(0)){
			// A release within a fifth of the screen width of the press point counts as a click,
			// not a drag.
			if((mouseDown-Input.mousePosition).magnitude < Screen.width/5){
				//clicked, not dragged
				checkButtonUnderMouse();
			}
		}
		
		// Speed decays in proportion to itself; at 60 fps about 5/60, or 8%, is lost each frame.
		speedX -= speedX*damping*Time.deltaTime;
		
		showImages(speedX);
		
		oldPosX = posX;
		changeCarousel();
	}
	
	/// <summary>
	/// Opens the level selection of the creature whose button is under the mouse (a button inset is
	/// relative to its screen anchor); a locked creature does nothing.
	/// </summary>
	private void checkButtonUnderMouse(){
		// Same order as the button types in CheckButtons.
		GolemType[] types = {GolemType.Air, GolemType.Crystal, GolemType.Darkness, GolemType.Earth, GolemType.Fire, GolemType.Ice, GolemType.Lava, GolemType.Mist,
			GolemType.Mud, GolemType.Nature, GolemType.Obsidian, GolemType.Plasma, GolemType.Sand, GolemType.Smoke, GolemType.Steam, GolemType.Water};
		for(var i=0;i<buttons.Length;++i){
			var r = buttons[i].pixelInset;
			// Converts the mouse from pixels into the button's inset space by subtracting its
			// viewport anchor scaled to pixels.
			var mx = Input.mousePosition.x - buttons[i].transform.position.x*Screen.width;
			var my = Input.mousePosition.y - buttons[i].transform.position.y*Screen.height;
			if(mx>=r.xMin && mx<=r.xMax && my>=r.yMin && my<=r.yMax){
				if(!StaticFunctions.IsLevelLocked(types[i],0,main))
					WELRETECApplication.LoadLevel(StaticFunctions.GetLevelSelectionScene(types[i]));
				// Stops at the first button hit, even when its creature is locked.
				return;
			}
		}
	}
	
	
	
	
	/// <summary>
	/// Switches the counts between zero and a preset depending on nCrystal, then reloads the map;
	/// GetKey is true on every frame the key is held.
	/// </summary>
	private void ToggleCheat(){
		Debug.Log("Cheat");
		if(main){
			if(main.nCrystal>=10){
				main.nCrystal = 0;
				main.nAir = 0;
				main.nDarkness = 0;
				main.nEarth = 0;
				main.nFire = 0;
				main.nWater = 0;
			}else{
				main.nCrystal = 10;
				main.nAir = 2;
				main.nDarkness = 2;
				main.nEarth = 2;
				main.nFire = 2;
				main.nWater = 2;
			}
			WELRETECApplication.LoadLevel("MapScreen");
		}
	}
	
	private void showImages(float val){
		// startOffset accumulates the scroll in screen widths and is mirrored to the state
		// machine.
		startOffset+=val/Screen.width;
		if(main){
			main.carouselOffset = startOffset;
		}
		for(var i=0;i<buttons.Length;++i){
			var x1 = buttons[i].pixelInset.x+val;
			var r1 = buttons[i].pixelInset;
			r1.x = x1;
			buttons[i].pixelInset = r1;
			
			var posx = buttons[i].pixelInset.x+width;
			// Buttons entirely outside half a screen width on either side of the anchor are
			// deactivated.
			if(buttons[i].pixelInset.x > Screen.width/2 || posx < -Screen.width/2){
				buttons[i].gameObject.active=false;
			}else{
				buttons[i].gameObject.active=true;
			}
			
			// c is the button centre in half-screen units. The factor 1+0.5cos(c·π/2) gives full
			// width at c = 0 and two thirds of the width at c = ±1. Placement uses the unscaled
			// width.
			var c = (buttons[i].pixelInset.x+width/2)/(Screen.width/2);
			var f = (1+0.5f*Mathf.Cos(c*Mathf.PI/2));
			var w1 = width*f/1.5f;
			var r2 = buttons[i].pixelInset;
			r2.width = w1;
			buttons[i].pixelInset = r2;
			var h1 = width*f/1.5f;
			var r3 = buttons[i].pixelInset;
			r3.height = h1;
			buttons[i].pixelInset = r3;
		}
	}
	
	private void changeCarousel(){
		// If the leftmost button has moved right of the left edge, the last index rotates to the
		// front and is placed one width left of the new second button; the else branch mirrors
		// this at the right edge. At most one button moves per frame.
		if(buttons[positions[0]].pixelInset.x>Screen.width/-2)	{
			var temp = positions[positions.Length-1];
			for(var i=positions.Length-2;i>=0;i--){
				positions[i+1] = positions[i];
			}
			positions[0] = temp;
			var x2 = buttons[positions[1]].pixelInset.x-width;
			var r4 = buttons[positions[0]].pixelInset;
			r4.x = x2;
			buttons[positions[0]].pixelInset = r4;
		}else if(buttons[positions[positions.Length-1]].pixelInset.x<Screen.width/2){
			var temp2 = positions[0];
			for(var i=1;i<positions.Length;i++){
				positions[i-1] = positions[i];
			}
			positions[positions.Length-1] = temp2;
			var x3 = buttons[positions[positions.Length-2]].pixelInset.x+width;
			var r5 = buttons[positions[positions.Length-1]].pixelInset;
			r5.x = x3;
			buttons[positions[positions.Length-1]].pixelInset = r5;
		}
	}
	

}
