// Stand-in for the Tapjoy ad and points plug-in (TapjoyAndroid, TapjoyAndroidManager, TapjoyAd,
// TapjoyAdPlacement): banners, full-screen ads and the offer wall are logged as shown or removed; a points
// balance is kept that awardTapPoints/spendTapPoints change and getTapPoints reports through
// TapjoyAndroidManager.getUpdatePointsEvent.
using System;
using System.Collections.Generic;

public enum TapjoyAd { Size320x50 }

public enum TapjoyAdPlacement { BottomCenter, TopCenter, TopLeft }

public static class TapjoyAndroidManager
{
	public static event Action getDisplayAdResponseEvent;
	public static event Action<int> getUpdatePointsEvent;
	public static event Action<string> earnedTapPointsEvent;
	public static event Action<string> getUpdatePointsFailedEvent;

	internal static void RaiseDisplayAdResponse() { if (getDisplayAdResponseEvent != null) getDisplayAdResponseEvent(); }
	internal static void RaiseUpdatePoints(int points) { if (getUpdatePointsEvent != null) getUpdatePointsEvent(points); }
}

public static class TapjoyAndroid
{
	internal static int Points;
	internal static bool BannerShown;

	static void Record(string what)
	{
		UnityEngine.Debug.Log("Tapjoy: " + what);
	}

	public static void init(string appId, string appKey, bool debug) { Record("init " + appId); }

	public static void setVideoCacheCount(int count) { Record("video cache count " + count); }

	// The banner is ready at once; the response event lets the caller show it.
	public static void getDisplayAd(TapjoyAd size, bool autoRefresh)
	{
		Record("display ad requested " + size);
		TapjoyAndroidManager.RaiseDisplayAdResponse();
	}

	public static void showDisplayAd(TapjoyAdPlacement placement)
	{
		BannerShown = true;
		Record("banner shown at " + placement);
	}

	public static void destroyBanner()
	{
		if (!BannerShown) return;
		BannerShown = false;
		Record("banner removed");
	}

	public static void showFullScreenAd() { Record("full-screen ad shown"); }

	public static void showOffers() { Record("offer wall shown"); }

	public static void getTapPoints()
	{
		Record("points balance " + Points);
		TapjoyAndroidManager.RaiseUpdatePoints(Points);
	}

	public static void awardTapPoints(int points)
	{
		Points += points;
		Record("awarded " + points + " points, balance " + Points);
	}

	// Spending more than the balance is refused and leaves the balance as it is.
	public static void spendTapPoints(int points)
	{
		if (points > Points)
		{
			Record("spending " + points + " points refused, balance " + Points);
			return;
		}
		Points -= points;
		Record("spent " + points + " points, balance " + Points);
	}
}
