/*
 * Holds GUI styles and coin textures for a profile screen. Start creates a SystemData and resets
 * the click state, while OnGUI and Load do nothing.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using System;

[Serializable]
[ExecuteInEditMode]
public class ProfileMenu : MonoBehaviour {

	// Load Profile
	private GameStateXML gameState;
	private SystemData systemData;

	private string fileLocation = string.Empty;
	private string fileName = "SaveData.xml";
	
	public GUIStyle profileNormal1;
	public GUIStyle profileClick1;
	public GUIStyle profileNormal2;
	public GUIStyle profileClick2;
	public GUIStyle profileNormal3;
	public GUIStyle profileClick3;
	public GUIStyle styleText;
	public GUIStyle styleTextBig;
	public GUIStyle styleTextNames;
	public Texture2D coins1;
	public Texture2D coins2;
	public Texture2D coins3;
		
	public int w = 900;
	public int h = 780;
	
	public int y;
	public int x;
		
	public int a;
	public int b;
	public int c;
	public int d;
	
	private int clicked = -1;

	public virtual void Start() {
		systemData = new SystemData();
		Load ();
		this.clicked = -1;
	}

	public virtual void OnGUI() {
	}

	private void Load() {
	}
	
	private int getCoinsLevel(int amount){
		// Maps a coin amount to a tier: 0 gives 0, 1 to 99 gives 1, 100 to 499 gives 2, and 500 or
		// more gives 3. A negative amount gives 1.
		return (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(amount, null) || amount == 0)?0:(amount >= 100)?(amount >= 500)?3:2:1;
	}
}
