// The host's scene for the desktop options screen (JOBS row 4): OptionsScreen, which no code loads
// (`--scene OptionsScreen`). The screen works on the active profile; started on its own, the scene first makes the
// state machine (which makes or loads the profile at its start, as in StartingScene) and opens again once it has
// started. Art is blank placeholders named after the field; the skin has the custom styles the screen indexes (2, 4-9).
using System;
using UnityEngine;

internal static partial class Scenes
{
	[Scene("OptionsScreen")]
	static void OptionsScreenScene(string sceneName)
	{
		if (!MainStartedFirst(sceneName)) return;
		var screen = Make("OptionsScreen", typeof(OptionsScreen)).GetComponent<OptionsScreen>();
		screen.currentSkin = Skin("optionsStyle", 10);
		screen.backgroundTexture = Tex("backgroundTexture");
		screen.options_atlas = Tex("options_atlas");
		screen.options_atlas.width = screen.options_atlas.height = 2048;
	}
}
