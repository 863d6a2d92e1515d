// Issue 4 (JOBS rows 3, 4): the main menu's options (language, sound, quality), kept with the profile, and the
// desktop options screen (`--scene OptionsScreen`).
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test boots its own data folder, so state from one test does not carry into the next.
/// </summary>
public class OptionsTests
{
	/// <summary>
	/// These are the drawn texture names of the main menu's Options, Quality and Language buttons,
	/// which Host.Click accepts as targets.
	/// </summary>
	const string Options = "mainMenuAtlas(0,0.327,0.176,0.176)", Quality = "mainMenuAtlas(0.177,0.47,0.176,0.176)",
		Language = "mainMenuAtlas(0.783,0.647,0.176,0.176)";
	/// <summary>
	/// The sound button's texture changes with the switch, so this reads audioOn to pick the one
	/// drawn now; after muting, the second name is the one shown.
	/// </summary>
	static string Sound { get { return Play.Main.audioOn ? "mainMenuAtlas(0.177,0.115,0.176,0.176)" : "mainMenuAtlas(0.354,0.292,0.176,0.176)"; } }

	/// <summary>
	/// Passing target as the assert message names the button that could not be clicked. The 0.6 s
	/// wait runs frames so the next screen is drawn before the next step.
	/// </summary>
	static void Press(string target) { Assert.True(Host.Click(target), target); Host.Wait(0.6f); }
	/// <summary>A texture "title" in that language's folder (the art is not in the game's files).</summary>
	static Texture2D Localized(string lang)
	{
		string path = "textures/localization/" + lang + "/common/title";
		// The texture is created only once per path, so later calls return the same object; the
		// Assert.Same checks rely on that.
		if (!Resources.prefabs.ContainsKey(path)) Resources.prefabs[path] = new Texture2D("title");
		return (Texture2D)Resources.prefabs[path];
	}
	/// <summary>
	/// This reads the profile file back from disk, so asserts check what was written, not the
	/// in-memory state.
	/// </summary>
	static PlayerData Saved() { return (PlayerData)GameStateXML.LoadXML("Profile1_SaveData.xml"); }

	[Fact]
	public void LanguageChoiceChangesTextsTexturesAndNumbersAndIsKept()
	{
		string dir = StartTests.Boot();
		Press(Options); Press(Language);
		Assert.True(Play.Shows("button Spanish"));
		// Before any choice the game reads from the English folder.
		Assert.Same(Localized("en"), Localization.GetTextureByLanguageAndDevice("title", true));
		Assert.Equal("1.50", Localization.LocalizeFloat(1.5f));
		// Two decimals are kept even when the second is not zero, so 1.05 stays "1.05".
		Assert.Equal("1.05", Localization.LocalizeFloat(1.05f));
		Press("Spanish");
		Assert.True(Play.Shows("label Español"));
		Assert.True(Play.Shows("button Inglés"));
		Assert.Equal("Calidad", TextManager.GetText("m_quality"));
		Assert.Same(Localized("es"), Localization.GetTextureByLanguageAndDevice("title", true));
		Assert.Equal("1,50", Localization.LocalizeFloat(1.5f));
		Assert.Equal(SystemLanguage.Spanish, Saved().language);

		Press("Español latinoamericano");   // no table of its own: English texts, its own texture folder and numbers
		Assert.Equal("Quality", TextManager.GetText("m_quality"));
		Assert.Same(Localized("lat_es"), Localization.GetTextureByLanguageAndDevice("title", true));
		Assert.Equal("1,50", Localization.LocalizeFloat(1.5f));
		Press("Spanish");

		// Restarting on the same folder makes the language come only from the saved profile.
		StartTests.Boot(dir);
		Press(Options); Press(Quality);
		Assert.True(Play.Shows("label Calidad"));
		Assert.Equal(SystemLanguage.Spanish, Play.Main.language);
	}

	[Fact]
	public void SoundSwitchMutesAtOnceAndInTheNextScene()
	{
		StartTests.Boot();
		Press(Options);
		Press(Sound);
		Assert.False(Play.Main.audioOn);
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Play.Shows("texture mainMenuAtlas(0.354,0.292,0.176,0.176)"));
		Application.LoadLevel("MainMenu_iOS");   // its AudioListenerController reads the switch
		Host.Wait(1);
		Assert.Equal(0f, AudioListener.volume);
		Press(Options);
		Press(Sound);
		Assert.Equal(1f, AudioListener.volume);
	}

	[Fact]
	public void TwoQualityStarsSetLevelOneAndAreKept()
	{
		string dir = StartTests.Boot();
		Press(Options); Press(Quality);
		// The lines keep draw order, so ElementAt(1) is the second star.
		string star = Host.Screen().Where(l => l.StartsWith("texture mainMenuAtlas(0,0.052")).ElementAt(1);
		string[] r = star.Split(' ');
		// Fields 2 and 3 of a drawn line are the x and y that follow the name. Clicking 40 to the
		// right and 40 down lands inside the star: with x 100 and y 200 the click is "140 240".
		Press((float.Parse(r[2]) + 40) + " " + (float.Parse(r[3]) + 40));
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Assert.Equal(1, Saved().defaultQuality);
		Assert.Equal(2, Host.Screen().Count(l => l.StartsWith("texture mainMenuAtlas(0,0.052")));

		StartTests.Boot(dir);
		Assert.Equal(1, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void OptionsScreenAcceptStoresTheChoicesAndCancelQuits()
	{
		Play.Start("OptionsScreen");
		Host.Wait(1);
		Assert.True(Play.Shows("texture options_atlas(0,0.5,0.125,0.125)"));   // the first flag, in 0..1 coordinates
		Press("Video options");
		Assert.True(Play.Shows("label 1024 x 768"));
		Press("+"); Press("1280 x 720");
		Press("556 510");   // the third detail level
		Press("Accept");
		PlayerData saved = Saved();
		Assert.Equal(1280, saved.scrResolution.width);
		Assert.Equal(GRAPHICS_DETAIL.DETAIL_LEVEL_3, saved.graphicsDetailLevel);
		Assert.Equal(SystemLanguage.English, saved.language);

		Press("Cancel");   // leaves the video screen for the main one
		Assert.False(Host.Stopped);
		Assert.True(Play.Shows("button Video options"));
		Press("Cancel");   // the main screen quits
		Assert.True(Host.Stopped);
	}

	[Fact]
	public void OptionsScreenLanguageAndVolumesAreStoredOnAccept()
	{
		Play.Start("OptionsScreen");
		Host.Wait(1);
		Press("432 527");   // the second flag: Spanish
		Assert.True(Play.Shows("label Idioma"));
		Press("Aceptar");
		Assert.Equal(SystemLanguage.Spanish, Saved().language);
		Press("Opciones de sonido");
		Press("505 238");   // music, third step
		Press("Aceptar");
		// The third music step is stored as 2, counting from 0.
		Assert.Equal(2, Saved().musicVolume);
		// The sfx volume was not touched, so 7 is the value the screen already held.
		Assert.Equal(7, Saved().sfxVolume);
	}
}
