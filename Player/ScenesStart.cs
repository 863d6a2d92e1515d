// The host's scenes for starting the game (JOBS rows 1-2): the splash, StartingScene, the main menu and the two
// in-between screens. Art is blank placeholders named after the Inspector field; flags keep their code defaults.
using System;
using UnityEngine;

internal static partial class Scenes
{
	/// <summary>The first scene: plays the first movie, then loads StartingScene.</summary>
	[Scene("Movie1")]
	static void Movie1Scene(string sceneName)
	{
		Make("Main Camera", typeof(Camera)).tag = "MainCamera";
		Make("Movie1", typeof(Movie1));
	}

	/// <summary>The state machine (made first so its Start marks it valid before the others look for it), the
	/// message system, and the intro movie with its loading bar: Movie.Start activates barG's object, then enables
	/// loadingBar; both name the one LoadingScreenMain (disabled, on an inactive object), so the menu loads once.</summary>
	[Scene("StartingScene")]
	static void StartingScene(string sceneName)
	{
		var main = Make("MainStateMachine", typeof(MainStateMachine)).GetComponent<MainStateMachine>();
		main.targetLevelName = "MainMenu_iOS";
		MessageSystem ms = MessageSys();
		main.messageSystem = ms;

		Make("Main Camera", typeof(Camera)).tag = "MainCamera";
		var movie = Make("Movie", typeof(Movie)).GetComponent<Movie>();
		movie.barG = movie.loadingBar = LoadingBar(MakeInactive("LoadingBar", typeof(LoadingScreenMain)).GetComponent<LoadingScreenMain>());
		movie.loadingBar.enabled = false;
	}

	static LoadingScreenMain LoadingBar(LoadingScreenMain bar)
	{
		bar.backgroundTexture = Tex("LoadingBackground");
		bar.loadingBar = Tex("loadingBar");
		bar.loadingBarFrame = Tex("loadingBarFrame");
		return bar;
	}

	/// <summary>The message system object (kept across scenes by its own Start), with its icons and styles.</summary>
	internal static MessageSystem MessageSys()
	{
		var ms = Make("MessageSystem", typeof(MessageSystem)).GetComponent<MessageSystem>();
		ms.achievementIcon = Tex("achievementIcon"); ms.mapIcon = Tex("mapIcon"); ms.coinIcon = Tex("coinIcon");
		ms.itemIcon = Tex("itemIcon"); ms.itemIcon2 = Tex("itemIcon2"); ms.bkg = Tex("messageBkg");
		ms.buttonsBar = Tex("buttonsBar"); ms.cartIcon = Tex("cartIcon"); ms.buttonRetryIcon = Tex("buttonRetryIcon");
		ms.buttonNextIcon = Tex("buttonNextIcon"); ms.buttonMapIcon = Tex("buttonMapIcon");
		ms.achievementsUnlockedTextures = Tex("achievementsUnlocked"); ms.zonesUnlockedTextures = Tex("zonesUnlocked");
		ms.itemsUnlockedTextures = Tex("itemsUnlocked");
		ms.textStyle = new GUIStyle(); ms.textStyleBig = new GUIStyle();
		return ms;
	}

	/// <summary>A white full-screen fade: fades in when the scene opens; its LoadLevel fades out.</summary>
	internal static WhiteFade Fade()
	{
		var fade = Make("WhiteFade", typeof(WhiteFade)).GetComponent<WhiteFade>();
		fade.white = Tex("white");
		fade.fadeIn = true;
		fade.duration = 1;
		return fade;
	}

	[Scene("MainMenu_iOS")]
	static void MainMenuScene(string sceneName)
	{
		var cam = Make("Main Camera", typeof(Camera), typeof(AudioListener), typeof(AudioListenerController));
		cam.tag = "MainCamera";
		var menu = Make("MainMenu", typeof(MainMenu_iOS)).GetComponent<MainMenu_iOS>();
		menu.cam = cam.GetComponent<Camera>();
		menu.mainMenuAtlas = Tex("mainMenuAtlas");
		menu.currentSkin = Skin("menuStyle", 13);
		foreach (string f in new[] { "buttons", "playButton", "audioOn", "audioOff", "helpButton", "creditsButton", "storeButton",
			"optionsButton", "achievementsButton", "titleImage", "popupBkg", "popupButton", "flagGlow", "qualityTitle",
			"qualityGlow", "backButton", "quitButton" })
			typeof(MainMenu_iOS).GetField(f).SetValue(menu, Tex(f));
		menu.flags = Texs("flag", 8);
		menu.languageTitle = Texs("languageTitle", 8);
		menu.qualityLevels = Texs("qualityLevel", 5);
		menu.textStyle = new GUIStyle(); menu.textStyleBig = new GUIStyle();
		menu.whiteFade = Fade();
	}

	/// <summary>The "loading" screen between menus: loads MainStateMachine.targetLevelName.</summary>
	[Scene("InterludeAndMemoryScreen")]
	static void InterludeScene(string sceneName)
	{
		Make("Main Camera", typeof(Camera)).tag = "MainCamera";
		GuiTex(Make("Interlude", typeof(GUITexture), typeof(InterludeScreen)), 0.5f, 0.5f, "interlude", new Rect(-128, -128, 256, 256));
	}

	/// <summary>Frees memory between the menu and the map, then loads the map.</summary>
	[Scene("MemoryCleaningScreen")]
	static void MemoryCleaningScene(string sceneName)
	{
		Make("Main Camera", typeof(Camera)).tag = "MainCamera";
		GameObject go = Make("MemoryCleaning", typeof(GUITexture), typeof(MemoryCleaningScreen));
		go.GetComponent<MemoryCleaningScreen>().targetScene = "NewMapScreen";
		GuiTex(go, 0.5f, 0.5f, "memoryCleaning", new Rect(-128, -128, 256, 256));
	}
}
