// Stand-in for the billing bridge (ShopAPIS), a component beside ShopHUD and WorldMap: it takes purchase
// requests and answers unpaid. Nothing is ever pending unless a test completes a purchase itself.
using System.Collections.Generic;

public class ShopAPIS : UnityEngine.MonoBehaviour
{
	internal static readonly List<string> Requests = new List<string>();
	static string pending;

	// For tests only: the store reports that this item was paid for.
	internal static void CompletePurchase(string item) { pending = item; }

	public void buyItem(string item) { buyItem(item, false, false); }

	public void buyItem(string item, bool isTablet, bool isPremium)
	{
		Requests.Add(item);
		UnityEngine.Debug.Log("ShopAPIS: purchase requested " + item + " (not paid)");
	}

	public bool isPendingItem() { return pending != null; }

	// The completed purchase, reported once.
	public string getLastBought()
	{
		string item = pending;
		pending = null;
		return item;
	}
}
