// The host's level-pack download scene (JOBS row 18): DownloadsManager with its art (blank placeholders named
// after the field), and the WelretecDebug overlay that shows what the manager logs (progress, errors). It fetches
// the pack from the download address (the environment variable PACK_SERVER_URL points it at this machine).
using System;
using UnityEngine;

internal static partial class Scenes
{
	[Scene("DownloadsScene")]
	static void DownloadsScene(string sceneName)
	{
		MainAndCamera();
		Make("WelretecDebug", typeof(WelretecDebug));
		var dm = Make("DownloadsManager", typeof(DownloadsManager)).GetComponent<DownloadsManager>();
		foreach (string f in new[] { "backGroundTexture2D", "titleTexture2D", "golemTexture2D", "downloadButton1Texture2D",
			"downloadButton2Texture2D", "loadingBar", "loadingBarFrame" })
			typeof(DownloadsManager).GetField(f).SetValue(dm, Tex(f));
	}
}
