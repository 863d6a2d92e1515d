// Issue 11 (JOBS row 18): a level pack bought in the shop is downloaded from the pack server (the stand-in in
// stubs/PackServer, on 127.0.0.1 at a free port), installed as owned, saved, and the shop is loaded again; a
// missing file gives the error, and the manager retries until the file is there.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class DownloadTests
{
	/// <summary>Serves a new empty folder on a free port and points the game's download address at it.</summary>
	static string Serve(out HttpListener server)
	{
		string folder = Directory.CreateTempSubdirectory("packs-").FullName;
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		server = PackServer.Start(folder, port);
		WelretecDebug.informationStr = "";
		DownloadsManager.main = null;   // the state machine an earlier test left in the game's static
		Environment.SetEnvironmentVariable("PACK_SERVER_URL", "http://127.0.0.1:" + port + "/");
		return folder;
	}
	static bool RunUntil(Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds / Runtime.Step && !done(); i++) Host.Frame();
		return done();
	}
	/// <summary>What the manager logged (it logs to the WelretecDebug overlay, which keeps the last 300 characters).</summary>
	static bool Shown(string text) { return WelretecDebug.informationStr.Contains(text); }

	[Fact]
	public void ABoughtPackIsDownloadedInstalledAndTheShopLoadedAgain()
	{
		string folder = Serve(out HttpListener server);
		try
		{
			File.WriteAllBytes(Path.Combine(folder, "pack_FREMIUM_PHONE_ANDROID_pack1.unity3d"), new byte[300000]);
			string dir = ShopTests.OpenShop(0);
			ShopAPIS.CompletePurchase("ANDROID_FREE_MOBILE_LEVEL_1_PACK");
			Assert.True(RunUntil(() => Application.loadedLevelName == "DownloadsScene", 2));
			Assert.True(RunUntil(() => Application.loadedLevelName == "Shop", 10));
			Assert.True(Shown("Installing package pack1"));
			Assert.Equal(1, Play.Main.itemLevelPack1);
			Assert.Contains("<itemLevelPack1>1</itemLevelPack1>", Play.Profile(dir));
			Assert.Equal(300000, Directory.GetFiles(Path.Combine(dir, "Cache")).Sum(f => new FileInfo(f).Length));
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void AMissingFileGivesTheErrorAndTheRetryInstallsThePackOnceItIsThere()
	{
		string folder = Serve(out HttpListener server);
		try
		{
			string dir = StartTests.Boot();
			DownloadsManager.DownloadAndInstallNewPackage(DownloadsManager.PACK4, DownloadsManager.SHOP_LEVEL_NAME);
			Assert.True(RunUntil(() => Shown("ERROR>>404 Not Found"), 5));
			WelretecDebug.informationStr = "";
			float failed = Time.time;
			Assert.True(RunUntil(() => Shown("Starting to download resource http://127.0.0.1:"), 3));
			Assert.True(Time.time - failed > 1.9f);   // the retry waits its 2 seconds
			Assert.Equal("DownloadsScene", Application.loadedLevelName);
			Assert.Equal(0, Play.Main.itemLevelPack4);

			File.WriteAllBytes(Path.Combine(folder, "pack_FREMIUM_PHONE_ANDROID_pack4.unity3d"), new byte[10]);
			Assert.True(RunUntil(() => Application.loadedLevelName == "Shop", 10));
			Assert.Equal(1, Play.Main.itemLevelPack4);
			Assert.Contains("<itemLevelPack4>1</itemLevelPack4>", Play.Profile(dir));
		}
		finally { server.Stop(); }
	}
}
