/*
 * Downloads one asset-bundle package while showing a progress screen, records it as owned in the
 * main state machine, and then loads its starting level. DownloadAndInstallNewPackage stores the
 * package in the static nextPackageToDownload and switches to the downloads scene. There, Start
 * sets PLATFORM, builds the URL and starts the download. Each OnGUI call draws the screen and
 * starts CheckDownloadingState, which polls the download. On error it retries after two seconds;
 * on success it installs the package, resets the static package state and loads the level.
 * PLATFORM, both package fields and the cached main are static, so they carry across scene loads.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class DownloadsManager : MonoBehaviour
{
	[NonSerialized]
	public const string PACK_PREFIX = "pack";
	
	[NonSerialized]
	public const string ANDROID_PREFIX = "Android";
	
	[NonSerialized]
	public const string IPHONE_PREFIX = "iPhone";
	
	[NonSerialized]
	public const string EXTENSION_SUFIX = "unity3d";
	
	[NonSerialized]
	public const string SHOP_LEVEL_NAME = "Shop";
	
	[NonSerialized]
	public const string DOWNLOADS_LEVEL_NAME = "DownloadsScene";

	[NonSerialized]
	public const string TEST_PACKAGE_NAME = "air_tutorial";
	
	[NonSerialized]
	public const string INITIAL_PACKAGE_NAME = "initial";
	
	[NonSerialized]
	public const string PACK1_NAME = "pack1";
	
	[NonSerialized]
	public const string PACK2_NAME = "pack2";
	
	[NonSerialized]
	public const string PACK3_NAME = "pack3";
	
	[NonSerialized]
	public const string PACK4_NAME = "pack4";
	
	[NonSerialized]
	public const string PACK5_NAME = "pack5";

	[NonSerialized]
	public const string PREMIUM_PACK1_NAME = "Premium_pack1";
	
	[NonSerialized]
	public const string PREMIUM_PACK2_NAME = "Premium_pack2";
	
	[NonSerialized]
	public const string PREMIUM_PACK3_NAME = "Premium_pack3";
	
	[NonSerialized]
	public const string PREMIUM_PACK4_NAME = "Premium_pack4";
	
	[NonSerialized]
	public const string PREMIUM_PACK5_NAME = "Premium_pack5";

	/// <summary>
	/// Marks that no package is pending; CheckDownloadingState compares nextPackageToDownload
	/// against it to decide whether to install.
	/// </summary>
	[NonSerialized]
	public static readonly PackageDescription EMPTY_PACKAGE = new PackageDescription(string.Empty, string.Empty, new string[0], 1);
	
	[NonSerialized]
	public static readonly PackageDescription TEST_PACKAGE = new PackageDescription(TEST_PACKAGE_NAME, "Air_Tutorial", new string[0], 1);
	
	[NonSerialized]
	public static readonly PackageDescription INITIAL_PACKAGE = new PackageDescription(INITIAL_PACKAGE_NAME, "StartingScene", new string[0], 1);
	
	/// <summary>
	/// Every pack descriptor starts at the Shop level with version 1, and InstallDownloadedPackage
	/// matches on package names alone.
	/// </summary>
	[NonSerialized]
	public static readonly PackageDescription PACK1 = new PackageDescription(PACK1_NAME, SHOP_LEVEL_NAME, new string[0], 1);
	
	[NonSerialized]
	public static readonly PackageDescription PACK2 = new PackageDescription(PACK2_NAME, SHOP_LEVEL_NAME, new string[0], 1);
	
	[NonSerialized]
	public static readonly PackageDescription PACK3 = new PackageDescription(PACK3_NAME, SHOP_LEVEL_NAME, new string[0], 1);
	
	[NonSerialized]
	public static readonly PackageDescription PACK4 = new PackageDescription(PACK4_NAME, SHOP_LEVEL_NAME, new string[0], 1);
	
	[NonSerialized]
	public static readonly PackageDescription PACK5 = new PackageDescription(PACK5_NAME, SHOP_LEVEL_NAME, new string[0], 1);

	[NonSerialized]
	public static readonly PackageDescription PREMIUM_PACK1 = new PackageDescription(PREMIUM_PACK1_NAME, SHOP_LEVEL_NAME, new string[0], 1);
	
	[NonSerialized]
	public static readonly PackageDescription PREMIUM_PACK2 = new PackageDescription(PREMIUM_PACK2_NAME, SHOP_LEVEL_NAME, new string[0], 1);
	
	[NonSerialized]
	public static readonly PackageDescription PREMIUM_PACK3 = new PackageDescription(PREMIUM_PACK3_NAME, SHOP_LEVEL_NAME, new string[0], 1);
	
	[NonSerialized]
	public static readonly PackageDescription PREMIUM_PACK4 = new PackageDescription(PREMIUM_PACK4_NAME, SHOP_LEVEL_NAME, new string[0], 1);
	
	[NonSerialized]
	public static readonly PackageDescription PREMIUM_PACK5 = new PackageDescription(PREMIUM_PACK5_NAME, SHOP_LEVEL_NAME, new string[0], 1);
	
	/// <summary>
	/// Set by DownloadAndInstallNewPackage before the downloads scene loads, read by Start, and
	/// reset to EMPTY_PACKAGE after a finished download.
	/// </summary>
	[NonSerialized]
	public static PackageDescription nextPackageToDownload = EMPTY_PACKAGE;

	/// <summary>
	/// Part of every bundle file name; SetPlatform overwrites it when a valid main state machine
	/// exists, otherwise this default stays.
	/// </summary>
	[NonSerialized]
	public static PlatformName PLATFORM = PlatformName.FREMIUM_PHONE_ANDROID;

	/// <summary>
	/// The package being downloaded together with the level to load afterwards; its version is the
	/// cache version given to LoadFromCacheOrDownload.
	/// </summary>
	[NonSerialized]
	public static PackageDescription packageToDownload = EMPTY_PACKAGE;

	public readonly string URL_PATH_STR;

	private string urlStr;

	/// <summary>
	/// Alternates between the two button textures; it starts null.
	/// </summary>
	private Texture2D downloadButtonTexture2D;

	private WWW download;

	private bool isDownloading;
	
	/// <summary>
	/// Cache filled by getMainStateMachine and written through by InstallDownloadedPackage.
	/// </summary>
	[NonSerialized]
	public static MainStateMachine main;

	public Texture2D backGroundTexture2D;

	public Texture2D titleTexture2D;

	public Texture2D golemTexture2D;

	public Texture2D downloadButton1Texture2D;

	public Texture2D downloadButton2Texture2D;

	public Texture2D loadingBar;

	public Texture2D loadingBarFrame;

	/// <summary>
	/// Time.time of the last button texture swap.
	/// </summary>
	private float lastT;

	public DownloadsManager()
	{
		// The base comes from the PACK_SERVER_URL environment variable when it is set;
		// DownloadPack appends the bundle file name to it.
		URL_PATH_STR = Environment.GetEnvironmentVariable("PACK_SERVER_URL") ?? "https://downloads.example/apuzdata/";
	}

	/// <summary>
	/// SetPlatform must run first, because DownloadPack builds the URL from PLATFORM.
	/// </summary>
	public virtual void Start()
	{
		SetPlatform();
		StartCoroutine(DownloadPack(nextPackageToDownload, nextPackageToDownload.GetStartingLevelName()));
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Unity can call OnGUI several times per frame, and each call starts a new check coroutine. A
	/// started coroutine runs at once up to its first yield, so while the download is busy each
	/// call only logs progress.
	/// </summary>
	public virtual void OnGUI()
	{
		PrintGUI();
		StartCoroutine(CheckDownloadingState());
	}

	/// <summary>
	/// Chooses one of four Android names from isPremium and isTablet; for example, premium on a
	/// tablet gives PREMIUM_TABLET_ANDROID. Without a valid main state machine, PLATFORM keeps its
	/// previous value.
	/// </summary>
	public static void SetPlatform()
	{
		var mainStateMachine = getMainStateMachine();
		if (!mainStateMachine)
		{
			return;
		}
		if (mainStateMachine.isPremium)
		{
			if (mainStateMachine.isTablet)
			{
				PLATFORM = PlatformName.PREMIUM_TABLET_ANDROID;
			}
			else
			{
				PLATFORM = PlatformName.PREMIUM_PHONE_ANDROID;
			}
		}
		else
		{
			if (mainStateMachine.isTablet)
			{
				PLATFORM = PlatformName.FREMIUM_TABLET_ANDROID;
			}
			else
			{
				PLATFORM = PlatformName.FREMIUM_PHONE_ANDROID;
			}
		}
	}

	public static string GetNameForPackage(PackageDescription gamePackage)
	{
		// The enum is concatenated by member name, so the default platform with PACK1 gives
		// pack_FREMIUM_PHONE_ANDROID_pack1.unity3d.
		return PACK_PREFIX + "_" + PLATFORM + "_" + gamePackage.GetPackageName() + "." + EXTENSION_SUFIX;
	}

	public static void DownloadAndInstallNewPackage(PackageDescription gamePackage, string levelName)
	{
		// Downloads nothing itself; it copies the package with levelName as its start, and a
		// DownloadsManager's Start in the loaded scene reads it.
		nextPackageToDownload = new PackageDescription(gamePackage.GetPackageName(), levelName, new string[0], gamePackage.GetPackageVersion());
		Application.LoadLevel(DOWNLOADS_LEVEL_NAME);
	}

	public virtual IEnumerator StartToDownloadPack()
	{
		WelretecDebug.Log("Starting to download resource " + urlStr + ", version " + packageToDownload.GetPackageVersion());
		// The version acts as the cache key: a bundle cached under the same URL and version is
		// reused instead of fetched again.
		download = WWW.LoadFromCacheOrDownload(urlStr, packageToDownload.GetPackageVersion());
		yield return download;
	}

	public virtual IEnumerator DownloadPack(PackageDescription gamePackage, string levelToLoadNameStr)
	{
		// urlStr and packageToDownload must both be set before StartToDownloadPack runs, because
		// it reads them and a retry reuses them.
		urlStr = URL_PATH_STR + GetNameForPackage(gamePackage);
		packageToDownload = new PackageDescription(gamePackage.GetPackageName(), levelToLoadNameStr, new string[0], gamePackage.GetPackageVersion());
		// Started by name, the same way the retry in CheckDownloadingState restarts it.
		yield return StartCoroutine("StartToDownloadPack");
	}

	private IEnumerator CheckDownloadingState()
	{
		// download is null before Start, after an error until the retry begins, and after
		// completion, so those checks do nothing.
		if (download != null)
		{
			if (!download.isDone)
			{
				WelretecDebug.Log("Progress: " + 100 * download.progress + "%");
			}
			else
			{
				// Clearing download before the wait makes concurrent checks skip. After two
				// seconds the same URL and version are requested again, with no limit on retries.
				if (download.error != null)
				{
					WelretecDebug.Log("ERROR>>" + download.error);
					download = null;
					yield return new WaitForSeconds(2);
					StartCoroutine("StartToDownloadPack");
					yield break;
				}
				WelretecDebug.Log("is done!");
				var assetBundle = download.assetBundle;
				// Installation uses nextPackageToDownload rather than packageToDownload; when
				// started from Start, both carry the same name.
				if (!RuntimeServices.EqualityOperator(nextPackageToDownload, EMPTY_PACKAGE))
				{
					WelretecDebug.Log("Installing package " + nextPackageToDownload.GetPackageName());
					InstallDownloadedPackage(nextPackageToDownload);
				}
				// Read the level before the reset below, because packageToDownload becomes
				// EMPTY_PACKAGE, whose level is an empty string.
				var levelToLoadNameStr = packageToDownload.GetStartingLevelName();
				packageToDownload = EMPTY_PACKAGE;
				nextPackageToDownload = EMPTY_PACKAGE;
				urlStr = null;
				download = null;
				if (levelToLoadNameStr != null)
				{
					WelretecDebug.Log("Loading level " + levelToLoadNameStr);
					Application.LoadLevelAsync(levelToLoadNameStr);
				}

			}
		}
	}

	/// <summary>
	/// Sets the matching pack's item field to 1 and saves. It returns without saving when no valid
	/// main state machine exists or when the name matches none of the ten packs.
	/// </summary>
	private void InstallDownloadedPackage(PackageDescription gamePackage)
	{
		if (!getMainStateMachine())
		{
			return;
		}
		{
			if (RuntimeServices.EqualityOperator(gamePackage.GetPackageName(), PACK1.GetPackageName()))
			{
				main.itemLevelPack1 = 1;
			}
			else
			{
				if (RuntimeServices.EqualityOperator(gamePackage.GetPackageName(), PACK2.GetPackageName()))
				{
					main.itemLevelPack2 = 1;
				}
				else
				{
					if (RuntimeServices.EqualityOperator(gamePackage.GetPackageName(), PACK3.GetPackageName()))
					{
						main.itemLevelPack3 = 1;
					}
					else
					{
						if (RuntimeServices.EqualityOperator(gamePackage.GetPackageName(), PACK4.GetPackageName()))
						{
							main.itemLevelPack4 = 1;
						}
						else
						{
							if (RuntimeServices.EqualityOperator(gamePackage.GetPackageName(), PACK5.GetPackageName()))
							{
								main.itemLevelPack5 = 1;
							}
							else
							{
								if (RuntimeServices.EqualityOperator(gamePackage.GetPackageName(), PREMIUM_PACK1.GetPackageName()))
								{
									main.itemPremiumPack1 = 1;
								}
								else
								{
									{
										if (RuntimeServices.EqualityOperator(gamePackage.GetPackageName(), PREMIUM_PACK2.GetPackageName()))
										{
											main.itemPremiumPack2 = 1;
										}
										else
										{
											if (RuntimeServices.EqualityOperator(gamePackage.GetPackageName(), PREMIUM_PACK3.GetPackageName()))
											{
												main.itemPremiumPack3 = 1;
											}
											else
											{
												if (RuntimeServices.EqualityOperator(gamePackage.GetPackageName(), PREMIUM_PACK4.GetPackageName()))
												{
													main.itemPremiumPack4 = 1;
												}
												else
												{
													if (!RuntimeServices.EqualityOperator(gamePackage.GetPackageName(), PREMIUM_PACK5.GetPackageName()))
													{
														return;
													}
													main.itemPremiumPack5 = 1;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			// Reached only after one of the ten name matches.
			main.Save();
		}
	}

	/// <summary>
	/// Sizes come from the shorter screen side; e.g. 800x480 gives shortSide 480, button and bar 384,
	/// buttonOffsetSize 345.6.
	/// </summary>
	private void PrintGUI()
	{
		var currTime = Time.time;
		float screenWidth = Screen.width;
		float screenHeight = Screen.height;
		var shortSide = screenWidth;
		if (screenHeight < shortSide)
		{
			shortSide = screenHeight;
		}
		float progress = 0;
		if (download != null)
		{
			progress = download.progress;
		}
		var buttonSize = 0.8f * shortSide;
		var buttonOffsetSize = 0.9f * buttonSize;
		// Swaps the button every 0.4 s of Time.time to make it blink; the first swap turns the
		// null texture into downloadButton1Texture2D.
		if (currTime > lastT + 0.4f)
		{
			if (downloadButtonTexture2D == downloadButton1Texture2D)
			{
				downloadButtonTexture2D = downloadButton2Texture2D;
			}
			else
			{
				downloadButtonTexture2D = downloadButton1Texture2D;
			}
			lastT = currTime;
		}
		// A square as wide as the screen, aligned to the bottom; at 800x480 its top is at -320, so
		// the upper part falls off-screen.
		GUI.DrawTexture(new Rect(screenWidth / 2 - screenWidth / 2, screenHeight - screenWidth, screenWidth, screenWidth), backGroundTexture2D, ScaleMode.StretchToFill);
		GUI.DrawTexture(new Rect(screenWidth / 2 - shortSide / 2, 0, shortSide, shortSide), titleTexture2D);
		GUI.DrawTexture(new Rect(0.8f * screenWidth - buttonOffsetSize / 2, screenHeight - 0.58f * buttonSize, buttonSize, buttonSize), downloadButtonTexture2D);
		// At 800x480, the golem's y is 1.14*480-480, which is 67.2.
		GUI.DrawTexture(new Rect(0.82f * screenWidth - shortSide / 2, 1.14f * screenHeight - shortSide, shortSide, shortSide), golemTexture2D);
		GUI.DrawTexture(new Rect(0.3f * screenWidth - buttonSize / 2, screenHeight - 0.58f * buttonSize, buttonSize, buttonSize), loadingBarFrame);
		// progress runs 0 to 1, so the bar width grows from 0 to buttonSize.
		GUI.DrawTexture(new Rect(0.32f * screenWidth - buttonSize / 2, screenHeight - 0.58f * buttonSize, progress * buttonSize, buttonSize), loadingBar);
	}

	/// <summary>
	/// Unity's bool test is false for destroyed objects, so a destroyed cached instance triggers a
	/// new scan. The scan caches the first object with valid set; if none is valid it returns null
	/// and leaves main unchanged.
	/// </summary>
	public static MainStateMachine getMainStateMachine()
	{
		if (main)
		{
			return main;
		}
		var i = 0;
		var objects = (MainStateMachine[])FindObjectsOfType(typeof(MainStateMachine));
		for (var count = objects.Length; i < count; i++)
		{
			if (objects[i].valid)
			{
				main = objects[i];
				return main;
			}
		}
		return null;
	}
}
