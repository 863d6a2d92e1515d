// Issue 9 (JOBS rows 14 and 6): the shop's coin purchases and their refusal, real-money items through billing
// (granted only when a purchase completes, once; also the world map's buy), the social reward once, Tapjoy points
// credited, and the rule that a level pack is offered while one of the worlds it gives has no trophy.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
	/// <summary>
	/// The screen point clicked to press the popup's button, both to confirm a purchase and to
	/// dismiss the not-enough-coins popup.
	/// </summary>
	const string PopupButton = "560 500";

	/// <summary>Boots to the main menu on a fresh profile, sets its coins, and opens the shop from the menu.</summary>
	internal static string OpenShop(int coins)
	{
		string dir = StartTests.Boot();
		// Coins are set after boot but before the shop opens, because opening the shop also adds
		// any Tapjoy points.
		Play.Main.playerScore = coins;
		Host.Click(StartTests.Shop);
		Host.Wait(4);
		Assert.Equal("Shop", Application.loadedLevelName);
		return dir;
	}
	/// <summary>
	/// The HUD is looked up on each access, so it is always the object in the scene that is
	/// currently loaded.
	/// </summary>
	static ShopHUD Hud { get { return (ShopHUD)Object.FindObjectOfType(typeof(ShopHUD)); } }

	[Fact]
	public void ExtraTimeIsBoughtForItsPriceThenRefusedWithTooFewCoinsOrAtTheCap()
	{
		string dir = OpenShop(150);
		Host.Click("leftCarousel0"); Host.Wait(1); Host.Click(PopupButton); Host.Wait(1);
		// 150 coins less a price of 100 leaves 50, and the item and the new coin total are both
		// saved to the profile.
		Assert.Equal(50, Play.Main.playerScore);
		Assert.Equal(1, Play.Main.itemExtraTime);
		Assert.Contains("<itemExtraTime>1</itemExtraTime>", Play.Profile(dir));
		Assert.Contains("<playerScore>50</playerScore>", Play.Profile(dir));

		Host.Click("leftCarousel0"); Host.Wait(1);
		Assert.Equal(3, Hud.menuMode);   // "not enough coins"
		Host.Click(PopupButton); Host.Wait(1);
		// Dismissing the refusal returns the HUD to mode 0 with nothing charged.
		Assert.Equal(0, Hud.menuMode);
		Assert.Equal(50, Play.Main.playerScore);
		Assert.Equal(1, Play.Main.itemExtraTime);

		// Coins are no obstacle here; with itemExtraTime at 10 the tap leaves both values
		// unchanged.
		Play.Main.playerScore = 5000; Play.Main.itemExtraTime = 10;
		Host.Click("leftCarousel0"); Host.Wait(1); Host.Click(PopupButton); Host.Wait(1);
		Assert.Equal(5000, Play.Main.playerScore);
		Assert.Equal(10, Play.Main.itemExtraTime);
	}

	[Fact]
	public void ACoinBagGoesToBillingAndIsGrantedOnlyWhenThePurchaseCompletesOnce()
	{
		string dir = OpenShop(0);
		// Earlier requests are cleared so the assert sees only the product id from this tap.
		ShopAPIS.Requests.Clear();
		Host.Click("coinBags1"); Host.Wait(1); Host.Click(PopupButton); Host.Wait(2);
		Assert.Equal(new[] { "ANDROID_FREE_MOBILE_1000_PACK" }, ShopAPIS.Requests);
		// Starting a billing request grants nothing until the purchase completes.
		Assert.Equal(0, Play.Main.playerScore);

		ShopAPIS.CompletePurchase("ANDROID_FREE_MOBILE_1000_PACK");
		Host.Wait(2);
		Assert.Equal(1000, Play.Main.playerScore);
		Assert.Equal(2, Hud.menuMode);   // the "bought" popup
		Assert.Contains("<playerScore>1000</playerScore>", Play.Profile(dir));
	}

	[Fact]
	public void FacebookGives50CoinsOnceWithoutSpendingTheTapjoyPoints()
	{
		string dir = OpenShop(10);
		// Points are set so the test can check that the social reward does not spend them.
		TapjoyAndroid.Points = 200;
		for (int i = 0; i < 2; i++)
		{
			Host.Click("coinBags5"); Host.Wait(1);
			Host.Click("facebookButtonTexture"); Host.Wait(1);
		}
		Assert.Equal(2, Debug.lines.Count(l => l.StartsWith("OpenURL https://www.facebook.com/")));
		// Two visits each open the page, but 10 plus 50 is credited only once.
		Assert.Equal(60, Play.Main.playerScore);
		Assert.Contains("<facebookExtraCoins>true</facebookExtraCoins>", Play.Profile(dir));
		Assert.Contains("<playerScore>60</playerScore>", Play.Profile(dir));
		Assert.Equal(200, TapjoyAndroid.Points);
		// Reset because the Tapjoy points are static and would carry into other tests.
		TapjoyAndroid.Points = 0;
	}

	[Fact]
	public void TapjoyPointsAreAddedToTheCoinsSavedAndSpentAtTheService()
	{
		StartTests.Boot();
		TapjoyAndroid.Points = 30;
		Play.Main.playerScore = 5;
		Host.Click(StartTests.Shop);
		Host.Wait(4);
		// Entering the shop adds the 30 points to the 5 coins, stores 35 in the profile and zeroes
		// the points.
		Assert.Equal(35, Play.Main.playerScore);
		Assert.Equal(35, ProfileManager.GetActivePlayerData().playerScore);
		Assert.Equal(0, TapjoyAndroid.Points);
	}

	[Fact]
	public void TheMapsBuyForACoinLockedWorldGoesToBillingAndGrantsThePackWhenPaid()
	{
		Play.Start("NewMapScreen");
		Host.Wait(3);
		ShopAPIS.Requests.Clear();
		Host.Click("golems_Darkness"); Host.Wait(1); Host.Click("Buy"); Host.Wait(1);
		Assert.Equal(new[] { "ANDROID_FREE_MOBILE_LEVEL_1_PACK" }, ShopAPIS.Requests);
		// The world stays locked after the request, until the purchase completes.
		Assert.True(StaticFunctions.IsLevelCoinLocked(GolemType.Darkness, Play.Main));
		ShopAPIS.CompletePurchase("ANDROID_FREE_MOBILE_LEVEL_1_PACK");
		Host.Wait(1);
		Assert.False(StaticFunctions.IsLevelCoinLocked(GolemType.Darkness, Play.Main));
		Assert.Equal(1, ProfileManager.GetActivePlayerData().itemLevelPack1);
	}

	[Fact]
	public void EachLevelPackIsOfferedWhileAWorldItGivesHasNoTrophy()
	{
		StartTests.Boot();
		MainStateMachine main = Play.Main;
		// The loop relies on LevelPack1 through LevelPack5 being consecutive enum values.
		for (ShopItem pack = ShopItem.LevelPack1; pack <= ShopItem.LevelPack5; pack++)
		{
			// A fresh array means only the worlds that this pack gives are marked new by AddItem.
			main.newWorlds = new bool[17];
			main.AddItem(pack);
			Assert.True(StaticFunctions.IsPackInterestingForPlayer(pack, main), pack + " before");
			for (int w = 0; w < 17; w++)
				if (main.newWorlds[w]) StaticFunctions.GetTrophies((GolemType)w, main)[0] = TrophyType.Bronze;
			Assert.False(StaticFunctions.IsPackInterestingForPlayer(pack, main), pack + " after");
		}
	}
}
