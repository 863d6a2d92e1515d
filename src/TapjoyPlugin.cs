/*
 * Wraps the native Android Tapjoy calls in static helpers that hold back ads by purchase state and
 * keep a local copy of the player's tap points. initSession must run first: it picks one id and
 * key from the main, Welretec or test set by the free, tablet and test flags, and records whether
 * the build is paid. requestAd stores a placement and asks for a banner, and adReady later shows
 * it at that stored placement. Points come in through SetTapjoyCoins and are spent through
 * ConsolidateTapjoyCoins.
 */
using UnityEngine;
public class TapjoyPlugin : MonoBehaviour
{
	private const string APP_ID = "TAPJOY_APP_ID";
	private const string APP_KEY = "TAPJOY_APP_KEY";
	private const string APP_ID_FREE = "TAPJOY_APP_ID_FREE";
	private const string APP_KEY_FREE = "TAPJOY_APP_KEY_FREE";
	/// <summary>
	/// The HD constants hold the same text as the phone ones, so in the main set iamTablet does not
	/// change the chosen id or key.
	/// </summary>
	private const string APP_ID_HD = "TAPJOY_APP_ID";
	private const string APP_KEY_HD = "TAPJOY_APP_KEY";
	private const string APP_ID_FREE_HD = "TAPJOY_APP_ID_FREE";
	private const string APP_KEY_FREE_HD = "TAPJOY_APP_KEY_FREE";
	private const string WELRETEC_APP_ID = "TAPJOY_WELRETEC_APP_ID";
	private const string WELRETEC_APP_KEY = "TAPJOY_WELRETEC_APP_KEY";
	/// <summary>
	/// The free Welretec values repeat the paid ones, so only iamTablet changes what
	/// getWelretecAppId and getWelretecAppKey return.
	/// </summary>
	private const string WELRETEC_APP_ID_FREE = "TAPJOY_WELRETEC_APP_ID";
	private const string WELRETEC_APP_KEY_FREE = "TAPJOY_WELRETEC_APP_KEY";
	private const string WELRETEC_APP_ID_HD = "TAPJOY_WELRETEC_APP_ID_HD";
	private const string WELRETEC_APP_KEY_HD = "TAPJOY_WELRETEC_APP_KEY_HD";
	private const string WELRETEC_APP_ID_FREE_HD = "TAPJOY_WELRETEC_APP_ID_HD";
	private const string WELRETEC_APP_KEY_FREE_HD = "TAPJOY_WELRETEC_APP_KEY_HD";
	private const string TEST_APP_ID = "TAPJOY_TEST_APP_ID";
	private const string TEST_APP_KEY = "TAPJOY_TEST_APP_KEY";
	/// <summary>
	/// Every test id holds the same text, and so does every test key, so neither flag changes the
	/// test credentials.
	/// </summary>
	private const string TEST_APP_ID_FREE = "TAPJOY_TEST_APP_ID";
	private const string TEST_APP_KEY_FREE = "TAPJOY_TEST_APP_KEY";
	private const string TEST_APP_ID_HD = "TAPJOY_TEST_APP_ID";
	private const string TEST_APP_KEY_HD = "TAPJOY_TEST_APP_KEY";
	private const string TEST_APP_ID_FREE_HD = "TAPJOY_TEST_APP_ID";
	private const string TEST_APP_KEY_FREE_HD = "TAPJOY_TEST_APP_KEY";
	/// <summary>
	/// Set only after a successful pass through initSession, so later calls return early.
	/// </summary>
	private static bool isInitialized = false;
	private static int tapjoyCoins = 0;
	/// <summary>
	/// Once true it stays true, since nothing in this class clears it.
	/// </summary>
	private static bool tapjoyCoinsUpdated = false;
	/// <summary>
	/// Taken from !isFree in initSession; while true, every ad request returns before reaching the
	/// native layer.
	/// </summary>
	private static bool isPremium = false;
	private static bool isAdsFree = false;
	/// <summary>
	/// Counts every featured-app request, including those made by premium or ads-free players.
	/// </summary>
	private static int featuredAdsRequested = 0;
	/// <summary>
	/// Written by both requestAd overloads and read by the parameterless adReady.
	/// </summary>
	public static TapjoyAdPlacement placement;
	public static int GetTapjoyCoins()
	{
		return TapjoyPlugin.tapjoyCoins;
	}
	public static void ConsolidateTapjoyCoins(int qty)
	{
		// Only asks the native side to spend; tapjoyCoins keeps its old value until SetTapjoyCoins
		// delivers a new total.
		TapjoyPlugin.spendMoney(qty);
	}
	public static bool IsTapjoyCoinsUpdated()
	{
		return TapjoyPlugin.tapjoyCoinsUpdated;
	}
	public static void SetTapjoyCoins(int qty)
	{
		TapjoyPlugin.tapjoyCoins = qty;
		// A zero total stores the value but leaves the updated flag as it was.
		if (qty != 0)
		{
			TapjoyPlugin.tapjoyCoinsUpdated = true;
		}
	}
	public static void requestTapPoints()
	{
		TapjoyAndroid.getTapPoints();
	}
	public static void requestAd()
	{
		UnityEngine.Debug.Log("requestAD");
		if (TapjoyPlugin.isPremium)
		{
			return;
		}
		if (TapjoyPlugin.isAdsFree)
		{
			return;
		}
		UnityEngine.Debug.Log("ask for AD");
		// The placement is stored before the request so that adReady, called later without
		// arguments, shows the banner here.
		TapjoyPlugin.placement = TapjoyAdPlacement.TopCenter;
		TapjoyAndroid.getDisplayAd(TapjoyAd.Size320x50, true);
	}
	public static void requestAd(bool onTop, bool center)
	{
		UnityEngine.Debug.Log("requestAD");
		if (TapjoyPlugin.isPremium)
		{
			return;
		}
		if (TapjoyPlugin.isAdsFree)
		{
			return;
		}
		UnityEngine.Debug.Log("ask for AD");
		UnityEngine.Debug.Log("Tapjoy resquest AD");
		// onTop false gives BottomCenter whatever center is; onTop true gives TopCenter when
		// center is true and TopLeft otherwise.
		TapjoyPlugin.placement = ((!onTop) ? TapjoyAdPlacement.BottomCenter : ((!center) ? TapjoyAdPlacement.TopLeft : TapjoyAdPlacement.TopCenter));
		TapjoyAndroid.getDisplayAd(TapjoyAd.Size320x50, true);
	}
	public static void destroyAd()
	{
		UnityEngine.Debug.Log("Tapjoy destroy AD");
		TapjoyAndroid.destroyBanner();
	}
	public static void showOffers()
	{
		// The banner is removed before the offer wall opens.
		TapjoyAndroid.destroyBanner();
		TapjoyAndroid.showOffers();
	}
	public static void requestFeaturedApp()
	{
		// The counter rises before the premium and ads-free checks, so skipped calls still count
		// toward the next full-screen ad.
		TapjoyPlugin.featuredAdsRequested++;
		UnityEngine.Debug.Log("requestAD " + TapjoyPlugin.featuredAdsRequested + " mod 5 = " + (TapjoyPlugin.featuredAdsRequested % 5 != 0));
		if (TapjoyPlugin.isPremium)
		{
			return;
		}
		if (TapjoyPlugin.isAdsFree)
		{
			return;
		}
		// Only every fifth call gets past this: calls 1 to 4 return, call 5 shows the ad, then
		// call 10, and so on.
		if (TapjoyPlugin.featuredAdsRequested % 5 != 0)
		{
			return;
		}
		UnityEngine.Debug.Log("ask for FeaturedApp");
		TapjoyAndroid.destroyBanner();
		TapjoyAndroid.showFullScreenAd();
	}
	private static void spendMoney(int qty)
	{
		TapjoyAndroid.spendTapPoints(qty);
	}
	public static void initSession(bool isFree, bool iamTablet, bool autoRefreshAds, bool isTest, bool isQuavetroApp)
	{
		if (TapjoyPlugin.isPremium)
		{
			return;
		}
		if (TapjoyPlugin.isInitialized)
		{
			return;
		}
		// Set before the native init, so a paid build stops later ad requests as well as further
		// calls here.
		TapjoyPlugin.isPremium = !isFree;
		string appId = string.Empty;
		string appKey = string.Empty;
		// The test flag picks test credentials in both branches, so isQuavetroApp only matters when
		// isTest is false.
		if (isQuavetroApp)
		{
			appId = ((!isTest) ? TapjoyPlugin.getWelretecAppId(isFree, iamTablet) : TapjoyPlugin.getTestAppId(isFree, iamTablet));
			appKey = ((!isTest) ? TapjoyPlugin.getWelretecAppKey(isFree, iamTablet) : TapjoyPlugin.getTestAppKey(isFree, iamTablet));
		}
		else
		{
			appId = ((!isTest) ? TapjoyPlugin.getAppId(isFree, iamTablet) : TapjoyPlugin.getTestAppId(isFree, iamTablet));
			appKey = ((!isTest) ? TapjoyPlugin.getAppKey(isFree, iamTablet) : TapjoyPlugin.getTestAppKey(isFree, iamTablet));
		}
		TapjoyAndroid.init(appId, appKey, true);
		// Runs after init because it configures the session that init starts.
		TapjoyAndroid.setVideoCacheCount(1);
		// Set last, so an early return above leaves the session open for another attempt.
		TapjoyPlugin.isInitialized = true;
	}
	private static string getAppId(bool isFree, bool iamTablet)
	{
		string result;
		if (isFree)
		{
			if (iamTablet)
			{
				result = TapjoyPlugin.APP_ID_FREE_HD;
			}
			else
			{
				result = TapjoyPlugin.APP_ID_FREE;
			}
		}
		else
		{
			if (iamTablet)
			{
				result = TapjoyPlugin.APP_ID_HD;
			}
			else
			{
				result = TapjoyPlugin.APP_ID;
			}
		}
		return result;
	}
	private static string getAppKey(bool isFree, bool iamTablet)
	{
		string result;
		if (isFree)
		{
			if (iamTablet)
			{
				result = TapjoyPlugin.APP_KEY_FREE_HD;
			}
			else
			{
				result = TapjoyPlugin.APP_KEY_FREE;
			}
		}
		else
		{
			if (iamTablet)
			{
				result = TapjoyPlugin.APP_KEY_HD;
			}
			else
			{
				result = TapjoyPlugin.APP_KEY;
			}
		}
		return result;
	}
	private static string getWelretecAppId(bool isFree, bool iamTablet)
	{
		string result;
		if (isFree)
		{
			if (iamTablet)
			{
				result = TapjoyPlugin.WELRETEC_APP_ID_FREE_HD;
			}
			else
			{
				result = TapjoyPlugin.WELRETEC_APP_ID_FREE;
			}
		}
		else
		{
			if (iamTablet)
			{
				result = TapjoyPlugin.WELRETEC_APP_ID_HD;
			}
			else
			{
				result = TapjoyPlugin.WELRETEC_APP_ID;
			}
		}
		return result;
	}
	private static string getWelretecAppKey(bool isFree, bool iamTablet)
	{
		string result;
		if (isFree)
		{
			if (iamTablet)
			{
				result = TapjoyPlugin.WELRETEC_APP_KEY_FREE_HD;
			}
			else
			{
				result = TapjoyPlugin.WELRETEC_APP_KEY_FREE;
			}
		}
		else
		{
			if (iamTablet)
			{
				result = TapjoyPlugin.WELRETEC_APP_KEY_HD;
			}
			else
			{
				result = TapjoyPlugin.WELRETEC_APP_KEY;
			}
		}
		return result;
	}
	private static string getTestAppId(bool isFree, bool iamTablet)
	{
		string result;
		if (isFree)
		{
			if (iamTablet)
			{
				result = TapjoyPlugin.TEST_APP_ID_FREE_HD;
			}
			else
			{
				result = TapjoyPlugin.TEST_APP_ID_FREE;
			}
		}
		else
		{
			if (iamTablet)
			{
				result = TapjoyPlugin.TEST_APP_ID_HD;
			}
			else
			{
				result = TapjoyPlugin.TEST_APP_ID;
			}
		}
		return result;
	}
	private static string getTestAppKey(bool isFree, bool iamTablet)
	{
		string result;
		if (isFree)
		{
			if (iamTablet)
			{
				result = TapjoyPlugin.TEST_APP_KEY_FREE_HD;
			}
			else
			{
				result = TapjoyPlugin.TEST_APP_KEY_FREE;
			}
		}
		else
		{
			if (iamTablet)
			{
				result = TapjoyPlugin.TEST_APP_KEY_HD;
			}
			else
			{
				result = TapjoyPlugin.TEST_APP_KEY;
			}
		}
		return result;
	}
	public static void adReady()
	{
		// Called once the banner has loaded; it shows at the placement the last requestAd stored.
		TapjoyAndroid.showDisplayAd(TapjoyPlugin.placement);
	}
	public static void adReady(TapjoyAdPlacement placement)
	{
		TapjoyAndroid.showDisplayAd(placement);
	}
	public static void PlayerBuyAdsFree()
	{
		// Blocks only later requests; a banner already on screen stays until destroyAd or
		// showOffers removes it.
		TapjoyPlugin.isAdsFree = true;
	}
}
