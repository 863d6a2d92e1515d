// The host's scene for the profiles (JOBS row 5): ProfileScreen, which no code loads (`--scene ProfileScreen`).
// The screen works on the profile that the state machine (kept across scenes) made or loaded at the start; started
// on its own, the scene first makes that state machine, as StartingScene does, and opens again once it has started.
// Art is blank placeholders named after the field.
using System;
using UnityEngine;

internal static partial class Scenes
{
	[Scene("ProfileScreen")]
	static void ProfileScreenScene(string sceneName)
	{
		if (!MainStartedFirst(sceneName)) return;
		var screen = Make("ProfileScreen", typeof(ProfileScreen)).GetComponent<ProfileScreen>();
		screen.background = Tex("background");
		screen.profile_selected = Tex("profile_selected");
		screen.profile_tex = Tex("profile_tex");
		screen.coinTexture = Tex("coinTexture");
		screen.currentSkin = Skin("profileStyle", 5);
		screen.backButton = Style("backButton");
		screen.whiteFade = Fade();
	}
}
