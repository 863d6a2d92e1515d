// The host's shop scene (JOBS row 14): ShopHUD with the billing bridge ShopAPIS and an AudioSource on its object,
// the main camera and the page borders. The arrays have the sizes ShopHUD indexes: 4 coin items on the left, 5
// level packs on the right (itemType[index + 4]), then the bags, the top line and the offers button at
// itemType[9 + 0..5]. Art is blank placeholders named after the field.
using System;
using UnityEngine;

internal static partial class Scenes
{
	[Scene("Shop")]
	static void ShopScene(string sceneName)
	{
		MainAndCamera();
		ScreenBorders();
		var hud = Make("ShopHUD", typeof(ShopAPIS), typeof(AudioSource), typeof(ShopHUD)).GetComponent<ShopHUD>();
		foreach (string f in new[] { "bkg", "titleTexture", "popupMenuBkg", "questionMark", "menuButton", "coinBkg", "coinsIcon",
			"redLabelIcon", "itemImage", "closeButtonImage", "offerWallButtonTexture", "facebookButtonTexture",
			"twitterButtonTexture", "leftCarouselLabelIcon", "RightCarouselLabelIcon", "tickIcon" })
			typeof(ShopHUD).GetField(f).SetValue(hud, Tex(f));
		hud.leftCarousel = Texs("leftCarousel", 4);
		hud.rightCarousel = Texs("rightCarousel", 5);
		hud.premiumCarousel = Texs("premiumCarousel", 5);
		hud.coinBags = Texs("coinBags", 6);
		hud.topLine = Texs("topLine", 2);
		hud.textStyle = new GUIStyle(); hud.textStyleBig = new GUIStyle();
		hud.clickSound = new AudioClip { name = "clickSound" }; hud.swishSound = new AudioClip { name = "swishSound" };
		hud.itemType = new[] { ShopItem.ExtraTime, ShopItem.DeathTouch, ShopItem.Telekinesis, ShopItem.SkipLevel,
			ShopItem.LevelPack1, ShopItem.LevelPack2, ShopItem.LevelPack3, ShopItem.LevelPack4, ShopItem.LevelPack5,
			ShopItem.Bag1000, ShopItem.Bag2500, ShopItem.Bag5000, ShopItem.FullVersion, ShopItem.RemoveAdds, ShopItem.RemoveAdds2 };
		hud.premiumItemType = new[] { ShopItem.ExtraTime, ShopItem.DeathTouch, ShopItem.Telekinesis, ShopItem.SkipLevel,
			ShopItem.PremiumPack1, ShopItem.PremiumPack2, ShopItem.PremiumPack3, ShopItem.PremiumPack4, ShopItem.PremiumPack5 };
	}
}
