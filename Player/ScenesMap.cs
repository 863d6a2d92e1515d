// The host's scenes for the world map and the level selection (JOBS rows 6-7): NewMapScreen, the
// LevelSelection_<World> scenes, the loading screens and DRMScene. Art is blank placeholders named after the
// Inspector field; flags keep their code defaults.
using System;
using UnityEngine;

internal static partial class Scenes
{
	/// <summary>A scene opened on its own (--scene) has no state machine: make one first, as StartingScene does, valid
	/// at once (its Start would mark it so) for the scripts that look for it in Awake.</summary>
	internal static void EnsureMain()
	{
		if (MainStateMachine.GetMainStateMachine() != null) return;
		var main = Make("MainStateMachine", typeof(MainStateMachine)).GetComponent<MainStateMachine>();
		main.messageSystem = MessageSys();
		main.valid = true;
	}

	/// <summary>EnsureMain, then the scene's main camera (returned).</summary>
	internal static GameObject MainAndCamera()
	{
		EnsureMain();
		GameObject cam = Make("Main Camera", typeof(Camera));
		cam.tag = "MainCamera";
		return cam;
	}

	/// <summary>For a screen that works on the profile from its Awake: with no state machine yet (--scene), makes it
	/// and loads the scene again once the machine has started (made or loaded the profile); false until then. Then
	/// the main camera.</summary>
	internal static bool MainStartedFirst(string sceneName)
	{
		if (MainStateMachine.GetMainStateMachine() == null)
		{
			Make("MainStateMachine", typeof(MainStateMachine)).GetComponent<MainStateMachine>().messageSystem = MessageSys();
			Application.LoadLevel(sceneName);
			return false;
		}
		Make("Main Camera", typeof(Camera)).tag = "MainCamera";
		return true;
	}

	/// <summary>The 17 worlds on the map, in GolemType order (Crystal first, Planet last and drawn larger), laid out
	/// in rows on the 2048x1433 map art (units from its centre, y down).</summary>
	static readonly float[,] mapPos = {
		{ 0, 120 }, { -220, -30 }, { 0, -30 }, { -220, 120 }, { 220, -30 }, { 220, 120 }, { 440, -30 }, { -440, -180 }, { 440, -330 },
		{ -440, -330 }, { -220, -330 }, { 220, -330 }, { -220, -180 }, { 220, -180 }, { -440, -30 }, { 440, -180 }, { 0, -330 } };

	[Scene("NewMapScreen")]
	static void NewMapScreen(string sceneName)
	{
		MainAndCamera();
		GameObject go = Make("WorldMap", typeof(GUITexture), typeof(ShopAPIS), typeof(WorldMap));
		GuiTex(go, 0.5f, 0.5f, "map", new Rect());
		var map = go.GetComponent<WorldMap>();
		map.golems = new Texture2D[17]; map.pos = new Vector3[17]; map.levelOrder = new GolemType[17];
		for (int i = 0; i < 17; i++)
		{
			map.levelOrder[i] = (GolemType)i;
			map.golems[i] = Tex("golems_" + (GolemType)i);
			map.pos[i] = new Vector3(mapPos[i, 0], mapPos[i, 1], 0);
		}
		foreach (string f in new[] { "clouds", "topMargin", "bottomMargin", "medalIcon", "medalSilver", "medalBronze", "coinsIcon",
			"backButton", "cartIcon", "lockIcon", "freemiumIcon", "popupMenuBkg", "questionMark", "menuButton", "coinBkg", "laurel" })
			typeof(WorldMap).GetField(f).SetValue(map, Tex(f));
		map.textStyle = new GUIStyle(); map.textStyleBig = new GUIStyle();
		map.textStyleReduced = new GUIStyle(); map.textStyleBigReduced = new GUIStyle();
		map.whiteFade = Fade();
	}

	/// <summary>LevelSelection_<World> for every world that StaticFunctions.GetLevelSelectionScene names.</summary>
	[SceneMatch]
	static bool LevelSelectionScene(string sceneName)
	{
		for (int t = 0; t < 17; t++)
			if (StaticFunctions.GetLevelSelectionScene((GolemType)t) == sceneName)
			{
				MainAndCamera();
				LevelSelection(Make("LevelSelection", typeof(LevelSelectionHUD)), (GolemType)t, Fade());
				return true;
			}
		return false;
	}

	/// <summary>Sets up the LevelSelectionHUD of go for a world, with its PageBorders (a child) and the WhiteFade. As many
	/// levels as the world has; StaticFunctions' level table (GetNextLevelName) names the level after index i, so level
	/// i is the table's i-1; level 0 is FirstLevel.</summary>
	internal static LevelSelectionHUD LevelSelection(GameObject go, GolemType type, WhiteFade fade)
	{
		var hud = go.GetComponent<LevelSelectionHUD>();
		int n = StaticFunctions.GetNumberOfLevelOf(type, null);
		hud.type = type;
		hud.levels = new GUIStyle[n];
		hud.sceneName = new string[n];
		for (int i = 0; i < n; i++)
		{
			hud.levels[i] = Style("levels" + i);
			hud.sceneName[i] = i > 0 ? StaticFunctions.GetNextLevelName(type, i - 1) : FirstLevel(type);
		}
		hud.isLocked = new bool[n];
		hud.pos = new Vector2[type == GolemType.Crystal ? 7 : 6];
		hud.locked = Style("locked"); hud.demoLocked = Style("demoLocked"); hud.backButton = Style("backButton");
		hud.trophyBronze = Tex("trophyBronze"); hud.trophySilver = Tex("trophySilver"); hud.trophyGold = Tex("trophyGold");
		hud.golemAbility = Tex("golemAbility");
		PageBorders borders = Borders(Child(go, "PageBorders", typeof(PageBorders)));
		hud.pageBorders = borders.transform;
		hud.whiteFade = borders.whiteFade = fade;
		return hud;
	}

	/// <summary>The loading screens StaticFunctions.GetLoadingScreen names, and LoadingScreenPirates: each loads
	/// MainStateMachine.targetLevelName.</summary>
	[SceneMatch]
	static bool LoadingScreenScene(string sceneName)
	{
		bool known = sceneName == "LoadingScreenPirates";
		for (int t = 0; t < 17 && !known; t++)
			known = StaticFunctions.GetLoadingScreen((GolemType)t, 0) == sceneName || StaticFunctions.GetLoadingScreen((GolemType)t, 1) == sceneName;
		if (!known) return false;
		Make("Main Camera", typeof(Camera)).tag = "MainCamera";
		var screen = Make("LoadingScreen", typeof(LoadingScreen)).GetComponent<LoadingScreen>();
		screen.backgroundTexture = Tex("backgroundTexture");
		screen.loadingBar = Tex("loadingBar");
		screen.loadingBarFrame = Tex("loadingBarFrame");
		screen.textKey = "";
		screen.textStyle = new GUIStyle(); screen.textStyleBig = new GUIStyle();
		return true;
	}

	/// <summary>Where a copy that failed the genuine check ends: nothing in it.</summary>
	[Scene("DRMScene")]
	static void DRMScene(string sceneName) { }
}
