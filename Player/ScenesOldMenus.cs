// The host's scenes for the older menus (JOBS row 19): MainMenu_Planet (the title menu with its level selection,
// the golem carousel) and MapScreen (the 3D zone map with its zone buttons, each opening that world's level
// selection; the title menu waits there inactive for Escape or the back button). Art is blank placeholders named after the field.
using System;
using UnityEngine;

internal static partial class Scenes
{
	/// <summary>The carousel's buttons in the order Carousel.CheckButtons gives them their worlds.</summary>
	static readonly GolemType[] carouselOrder = { GolemType.Air, GolemType.Crystal, GolemType.Darkness, GolemType.Earth,
		GolemType.Fire, GolemType.Ice, GolemType.Lava, GolemType.Mist, GolemType.Mud, GolemType.Nature, GolemType.Obsidian,
		GolemType.Plasma, GolemType.Sand, GolemType.Smoke, GolemType.Steam, GolemType.Water };

	[Scene("MainMenu_Planet")]
	static void MainMenuPlanet(string sceneName)
	{
		MainAndCamera();
		GameObject sel = MakeInactive("LevelSelection", typeof(Carousel));
		var carousel = sel.GetComponent<Carousel>();
		int n = carouselOrder.Length;
		carousel.buttons = new GUITexture[n];
		carousel.offTexture = new Texture2D[n];
		for (int i = 0; i < n; i++)
		{
			GameObject b = Child(sel, "Button" + carouselOrder[i], typeof(GUITexture));
			b.transform.position = new Vector3(0.5f, 0.6f, 0);
			b.transform.localScale = new Vector3(0, 0, 1);
			carousel.buttons[i] = b.GetComponent<GUITexture>();
			carousel.buttons[i].texture = Tex("buttons_" + carouselOrder[i]);
			carousel.offTexture[i] = Tex("offTexture_" + carouselOrder[i]);
		}
		TitleMenu(Make("MainMenu", typeof(MainMenu)), sel.transform);
	}

	static MainMenu TitleMenu(GameObject go, Transform levelSelection)
	{
		var menu = go.GetComponent<MainMenu>();
		menu.styleBackground = Style("styleBackground");
		menu.styleNew = Style("styleNew");
		menu.styleExit = Style("styleExit");
		menu.bkg = Tex("bkg");
		menu.levelSelection = levelSelection;
		return menu;
	}

	/// <summary>The zone positions in front of the camera (x, y at depth 10), in GolemType order.</summary>
	static readonly float[,] zonePos = {
		{ 0, -4 }, { -3, -1 }, { 0, -1 }, { -3, -4 }, { 3, -1 }, { 3, -4 }, { 6, -1 }, { -6, 2 }, { 6, 2 },
		{ -6, 4 }, { -3, 4 }, { 3, 4 }, { -3, 2 }, { 3, 2 }, { -6, -1 }, { 0, 2 }, { 0, 4 } };

	[Scene("MapScreen")]
	static void MapScreen(string sceneName)
	{
		GameObject cam = MainAndCamera();
		WhiteFade fade = Fade();
		GameObject mapGo = Make("MainMenuMap", typeof(MainMenuMap));
		var map = mapGo.GetComponent<MainMenuMap>();
		map.cam = cam.transform;
		map.backButton = Style("backButton");
		map.mainMenu = TitleMenu(MakeInactive("MainMenu", typeof(MainMenu)), mapGo.transform).transform;
		GameObject zones = Child(mapGo, "Zones");
		for (int t = 0; t < 17; t++)
		{
			var type = (GolemType)t;
			GameObject levels = MakeInactive("Levels" + type, typeof(LevelSelectionHUD));
			LevelSelection(levels, type, fade);
			var button = Child(zones, "Zone" + type, typeof(MapButton)).GetComponent<MapButton>();
			button.transform.position = new Vector3(zonePos[t, 0], zonePos[t, 1], 10);
			button.type = type;
			button.locked = Tex("locked_" + type);
			button.button = Style("button_" + type);
			button.target = levels.transform;
			button.cam = cam.transform;
		}
	}
}
