// The host's scenes for the menu screens (JOBS rows 13, 15-17): Achievements, Golempedia, HelpScreen and
// CreditsScreen, each reached from the main menu through InterludeAndMemoryScreen. Started on its own (`--scene`),
// a scene makes the state machine first, as StartingScene does. Art is blank placeholders named after the field.
using System;
using UnityEngine;

internal static partial class Scenes
{
	/// <summary>Achievement pages in the order the pages show them: worlds, masteries and hearts, coins and
	/// the feats found in levels (with the credits coins).</summary>
	static readonly int[][] achievementPages = { Range(0, 17), Range(17, 18), Range(35, 16) };
	static int[] Range(int start, int count)
	{
		var a = new int[count];
		for (int i = 0; i < count; i++) a[i] = start + i;
		return a;
	}

	/// <summary>The coins and medals bar with the back button (drawn bottom-right).</summary>
	static PageBorders ScreenBorders() { return Borders(Make("PageBorders", typeof(PageBorders))); }
	/// <summary>The art of the PageBorders on go.</summary>
	static PageBorders Borders(GameObject go)
	{
		var b = go.GetComponent<PageBorders>();
		foreach (string f in new[] { "topMargin", "bottomMargin", "medalIcon", "coinsIcon", "backButton", "cartIcon" })
			typeof(PageBorders).GetField(f).SetValue(b, Tex(f));
		b.textStyle = new GUIStyle(); b.textStyleBig = new GUIStyle();
		return b;
	}

	/// <summary>The achievement pages (the first one active), each icon named after its Achievement; the
	/// locked icon is the same name with "locked_" before it, as AchievementPage looks it up.</summary>
	[Scene("Achievements")]
	static void AchievementsScene(string sceneName)
	{
		MainAndCamera();
		var handler = Make("AchievementHandler", typeof(AchievementHandler)).GetComponent<AchievementHandler>();
		handler.backButton = Tex("backButton"); handler.leftArrow = Tex("leftArrow"); handler.rightArrow = Tex("rightArrow");
		handler.textStyle = new GUIStyle(); handler.textStyleBig = new GUIStyle();
		handler.whiteFade = Fade();
		handler.pages = new Transform[achievementPages.Length];
		for (int p = 0; p < achievementPages.Length; p++)
		{
			GameObject go = p == 0 ? Make("AchievementPage" + p) : MakeInactive("AchievementPage" + p);
			var page = Add<AchievementPage>(go);
			int[] index = achievementPages[p];
			page.index = index;
			page.icons = new Texture2D[index.Length];
			page.pos = new Vector2[index.Length];
			for (int i = 0; i < index.Length; i++)
			{
				page.icons[i] = Tex(((Achievement)index[i]).ToString());
				page.pos[i] = new Vector2(80 + 80 * (i % 9), 0);
			}
			foreach (string f in new[] { "bkg", "textBkg", "tittleTexture", "glowTexture", "textFrameTexture" })
				typeof(AchievementPage).GetField(f).SetValue(page, Tex(f));
			page.tittleTexture = Tex("achievementsTitle" + p);
			page.textStyle = new GUIStyle(); page.textStyleBig = new GUIStyle();
			handler.pages[p] = go.transform;
		}
		ScreenBorders().whiteFade = handler.whiteFade;
	}

	/// <summary>The six element golems in a row (Crystal first), 17 portraits (Crystal and Planet in the last
	/// two slots, where Golempedia.FindPortrait takes them), the background GUITexture and the page borders.</summary>
	[Scene("Golempedia")]
	static void GolempediaScene(string sceneName)
	{
		MainAndCamera();
		GameObject go = Make("Golempedia", typeof(GUITexture), typeof(Golempedia));
		GuiTex(go, 0.5f, 0.5f, "golempediaBackground", new Rect());
		var g = go.GetComponent<Golempedia>();
		g.type = new[] { HelpElement.Crystal, HelpElement.Air, HelpElement.Darkness, HelpElement.Earth, HelpElement.Fire, HelpElement.Water };
		g.golems = new Texture2D[g.type.Length];
		for (int i = 0; i < g.type.Length; i++) g.golems[i] = Tex("golem" + g.type[i]);
		g.portraitElement = new GolemType[17];
		g.portraits = new Texture2D[17];
		for (int i = 0; i < 15; i++) g.portraitElement[i] = (GolemType)(i + 1);
		g.portraitElement[15] = GolemType.Crystal;
		g.portraitElement[16] = GolemType.Planet;
		for (int i = 0; i < 17; i++) g.portraits[i] = Tex("portrait" + g.portraitElement[i]);
		foreach (string f in new[] { "bkg", "glow", "whiteFlash", "plus", "closeButton", "mainMenuAtlas" })
			typeof(Golempedia).GetField(f).SetValue(g, Tex(f));
		g.textStyle = new GUIStyle(); g.textStyleBig = new GUIStyle();
		g.whiteFade = Fade();
		ScreenBorders().whiteFade = g.whiteFade;
	}

	[Scene("HelpScreen")]
	static void HelpScreenScene(string sceneName)
	{
		MainAndCamera();
		var help = Make("HelpScreen", typeof(HelpScreen)).GetComponent<HelpScreen>();
		help.pageTextures = Texs("helpPage", 5);
		help.leftArrowTexture = Tex("leftArrowTexture"); help.rightArrowTexture = Tex("rightArrowTexture");
		help.backArrowTexture = Tex("backArrowTexture");
		help.textStyle = new GUIStyle(); help.textStyleBig = new GUIStyle();
		help.whiteFade = Fade();
	}

	[Scene("CreditsScreen")]
	static void CreditsScene(string sceneName)
	{
		MainAndCamera();
		var credits = Make("Credits", typeof(Credits)).GetComponent<Credits>();
		foreach (string f in new[] { "brineNiaTexture", "bkg", "title", "art", "programming", "design", "management", "music",
			"marketing", "velsatro", "golem1", "golem2", "golem3", "golem4", "golem5", "golem6", "coinsTexture",
			"apprenticeTexture", "speechBubble", "backArrowTexture", "getCoinsTexture" })
			typeof(Credits).GetField(f).SetValue(credits, Tex(f));
		credits.textStyle = new GUIStyle(); credits.textStyleBig = new GUIStyle();
		credits.whiteFade = Fade();
		credits.velocity = 0.05f;   // the scene's scrolling speed (screen widths a second): the credits run about a minute
	}
}
