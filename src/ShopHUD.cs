/*
 * Draws and runs an in-game shop screen with Unity's immediate-mode GUI. It shows a vertical
 * carousel of coin-priced items on the left and a carousel of level packs on the right, or premium
 * packs when main.isPremium is set. A row of coin bags and an offers button runs along the bottom,
 * top-line buttons sit above, and a modal popup confirms, explains and reports purchases. Each
 * OnGUI pass polls ShopAPIS for a finished store purchase, lays out everything from screen
 * fractions, hit-tests the pointer, scrolls and snaps the carousels, and on release either opens a
 * popup through BuyItem or ShowItemInformation or acts on the open popup. The shared state is
 * menuMode, buttonIndex and the mouseDownOn* flags, which a press sets and every release clears.
 * Coin purchases are settled at once on main, while real-money ones go through RequestBuy to
 * ShopAPIS and come back as product ID strings that NotifyPurchase turns into a ShopItem, records,
 * saves and, for level packs, downloads.
 */
using System;
using UnityEngine;

/// <summary>
/// ExecuteInEditMode makes Unity call the lifecycle methods and OnGUI in edit mode as well as in
/// play mode. That includes the TapjoyPlugin calls in Awake and OnEnable.
/// </summary>
[Serializable]
[ExecuteInEditMode]
public class ShopHUD : MonoBehaviour
{
    /// <summary>
    /// Frame texture drawn over both carousels after they are drawn. It is a square whose side
    /// equals the screen width, centred at 55% of the screen height, so it covers the carousel
    /// items beneath it.
    /// </summary>
    public Texture2D bkg;

    /// <summary>
    /// Drawn at the top centre in place of the full-version and remove-ads buttons when
    /// main.isPremium is set.
    /// </summary>
    public Texture2D titleTexture;

    /// <summary>
    /// Icons of the left carousel; entry i pairs with itemType[i]. Its length sets the left scroll
    /// range and the upper clamp of leftIndex.
    /// </summary>
    public Texture2D[] leftCarousel;

    /// <summary>
    /// Icons of the right carousel in non-premium play; entry i pairs with itemType[i + 4]. Its
    /// length also sets the item count and scroll range in premium mode, where premiumCarousel
    /// supplies the images, so premiumCarousel needs at least as many entries.
    /// </summary>
    public Texture2D[] rightCarousel;

    /// <summary>
    /// Right-carousel icons used when main.isPremium is set; entry i pairs with premiumItemType[i +
    /// 4]. productID2ItemImage reads entries 0 to 4 for PremiumPack1 to PremiumPack5.
    /// </summary>
    public Texture2D[] premiumCarousel;

    /// <summary>
    /// Bottom-row images: OnGUI draws index 1 for the 1000 bag, 3 for the 2500 bag, 4 for the 5000
    /// bag and 5 for the offers button. productID2ItemImage also reads index 2 and falls back to
    /// index 5.
    /// </summary>
    public Texture2D[] coinBags;

    /// <summary>
    /// Top-line buttons: index 0 is the full-version button and index 1 is the remove-ads button,
    /// both drawn only outside premium mode.
    /// </summary>
    public Texture2D[] topLine;

    /// <summary>
    /// Panel behind every popup. It is a square whose side is 72% of the screen width, centred
    /// horizontally and at 52% of the height.
    /// </summary>
    public Texture2D popupMenuBkg;

    public Texture2D questionMark;

    /// <summary>
    /// Action button inside popup modes 1 to 3. While mouseDownOnButton holds, it is drawn at 1.0 x
    /// 0.7 instead of 0.9 x 0.6 of the popup size.
    /// </summary>
    public Texture2D menuButton;

    /// <summary>
    /// Full-screen backdrop drawn first in every OnGUI pass. It is tinted by baseColor, so it drops
    /// to 20% brightness while a popup is open.
    /// </summary>
    public Texture2D coinBkg;

    /// <summary>
    /// Coin glyph placed beside coin prices: next to the left carousel's price tag, next to the
    /// premium right price tag, and on the popup's buy button for coin items.
    /// </summary>
    public Texture2D coinsIcon;

    /// <summary>
    /// Price tag drawn behind every price text and behind the coin price on the popup's buy button.
    /// </summary>
    public Texture2D redLabelIcon;

    /// <summary>
    /// Picture shown in the popup. BuyItem and ShowItemInformation set it to the pressed icon, and
    /// NotifyPurchase sets it through productID2ItemImage.
    /// </summary>
    public Texture2D itemImage;

    public Texture2D closeButtonImage;

    /// <summary>
    /// Textures for the three buttons of the free-coins popup (menuMode 4), in order offer wall,
    /// Facebook, Twitter. A null texture is replaced by PYXGUI.DrawTestRectangles at the same spot.
    /// </summary>
    public Texture2D offerWallButtonTexture;

    public Texture2D facebookButtonTexture;

    public Texture2D twitterButtonTexture;

    /// <summary>
    /// Captions drawn above the two carousels, centred at 31% and 68% of the width and 39% of the
    /// height, each 20% of the width square.
    /// </summary>
    public Texture2D leftCarouselLabelIcon;

    public Texture2D RightCarouselLabelIcon;

    /// <summary>
    /// Badge drawn on a carousel item whose owned count has reached a positive cap.
    /// </summary>
    public Texture2D tickIcon;

    /// <summary>
    /// Used for every label when the screen is narrower than 600 pixels; textStyleBig is used at
    /// 600 and wider. Start passes both through Localization.LocalizeGUIStyle.
    /// </summary>
    public GUIStyle textStyle;

    public GUIStyle textStyleBig;

    /// <summary>
    /// Game-wide state read and written throughout: coins in playerScore, owned counts, the
    /// premium, tablet and test flags, and scene names. It is fetched in Start, and OnGUI
    /// dereferences it without a null check in several places.
    /// </summary>
    public MainStateMachine main;

    /// <summary>
    /// Vertical scroll of the left carousel in pixels. At 0, item 0 is centred; it is clamped to
    /// [-(n - 1) * step, 0], where n is leftCarousel.Length and step is 0.09 * width * 1.05.
    /// </summary>
    public float leftOffset;

    /// <summary>
    /// Vertical scroll of the right carousel, kept like leftOffset but with step 0.2 * width * 0.5,
    /// that is a tenth of the width.
    /// </summary>
    public float rightOffset;

    /// <summary>
    /// Slot of the control pressed since the last release, or -1. Carousel presses store leftIndex
    /// or rightIndex. Bottom and top buttons store buttonBase plus a fixed number from 0 to 5, and
    /// that value is also their index into itemType.
    /// </summary>
    public int buttonIndex;

    /// <summary>
    /// Set when a press starts inside the left carousel area. It enables drag scrolling while held
    /// and the swipe step on release.
    /// </summary>
    public bool mouseDownOnLeft;

    /// <summary>
    /// Set when a press starts inside the right carousel area; used like mouseDownOnLeft.
    /// </summary>
    public bool mouseDownOnRight;

    /// <summary>
    /// Set by a press on the popup's action-button area. A release completes a purchase only if
    /// this is set and the release also lands on the button.
    /// </summary>
    public bool mouseDownOnButton;

    public bool mouseDownOnHelp;

    /// <summary>
    /// Set by a press in the bottom-right corner. Back runs only if the release lands in the same
    /// corner with no popup open.
    /// </summary>
    public bool mouseDownOnBack;

    /// <summary>
    /// Whether the current press began on the popup's close button. While it holds and the pointer
    /// stays there, the button is drawn 1.5 times larger.
    /// </summary>
    public bool mouseDownOnClose;

    /// <summary>
    /// Set by a press on the offer wall, Facebook or Twitter button in menuMode 4. The popup code
    /// acts on the flag on a following OnGUI pass, then clears it and returns to mode 0.
    /// </summary>
    public bool freeButton1On;

    public bool freeButton2On;

    public bool freeButton3On;

    /// <summary>
    /// Index of the centred left item. Every pass recomputes it by rounding -leftOffset / step and
    /// clamping it to the carousel.
    /// </summary>
    public int leftIndex;

    /// <summary>
    /// Index of the centred right item, recomputed like leftIndex with the right step.
    /// </summary>
    public int rightIndex;

    /// <summary>
    /// BuyItem and ShowItemInformation open no popup while Time.time is within 0.5 seconds after
    /// this value.
    /// </summary>
    public float lastFlip;

    /// <summary>
    /// Time the current popup opened. A release closes the popup only after 0.5 more seconds, so
    /// the release that opened it cannot also close it.
    /// </summary>
    public float lastPopup;

    /// <summary>
    /// 0 is the plain shop, 1 a buy confirmation, 2 a completed purchase, 3 information on a
    /// disabled item, and 4 the free-coins panel. It is changed only through SetMenuMode.
    /// </summary>
    public int menuMode;

    /// <summary>
    /// Item for each slot: left carousel entries at their own index, right carousel entries at
    /// index + 4, and bottom and top buttons at buttonBase + 0 to 5, where buttonBase is
    /// leftCarousel.Length + rightCarousel.Length. Example: with 4 left and 5 right icons, the 1000
    /// bag is itemType[9] and the offers button itemType[14].
    /// </summary>
    public ShopItem[] itemType;

    /// <summary>
    /// Replaces itemType for the right carousel when main.isPremium is set, read at index + 4 like
    /// the non-premium list.
    /// </summary>
    public ShopItem[] premiumItemType;

    /// <summary>
    /// Item the popup describes and its action button buys.
    /// </summary>
    public ShopItem selectedItem;

    /// <summary>
    /// Played when a disabled carousel item is tapped, whether or not an information popup opens.
    /// </summary>
    public AudioClip clickSound;

    /// <summary>
    /// Played when a popup opens, when one closes on release, and when a store purchase is
    /// requested.
    /// </summary>
    public AudioClip swishSound;

    /// <summary>
    /// Last time no finger was down (mobile) or the left button was up (desktop). Drag scrolling
    /// starts only 0.25 seconds after this, so a quick tap does not move a carousel.
    /// </summary>
    public float lastTouch;

    /// <summary>
    /// Store product IDs: ANDROID_* for Android phones (MOBILE) and tablets, NEW_IOS_* for iPhone
    /// and iPad, each split into a FREE and a PREMIUM catalogue. ShopItem2ProductID and
    /// productID2ShopItem translate between these strings and ShopItem by exact comparison, so the
    /// values need to stay distinct.
    /// </summary>
    [NonSerialized]
    private const string ANDROID_FREE_MOBILE_LEVEL_1_PACK = "ANDROID_FREE_MOBILE_LEVEL_1_PACK";

    [NonSerialized]
    private const string ANDROID_FREE_MOBILE_LEVEL_2_PACK = "ANDROID_FREE_MOBILE_LEVEL_2_PACK";

    [NonSerialized]
    private const string ANDROID_FREE_MOBILE_LEVEL_3_PACK = "ANDROID_FREE_MOBILE_LEVEL_3_PACK";

    [NonSerialized]
    private const string ANDROID_FREE_MOBILE_LEVEL_4_PACK = "ANDROID_FREE_MOBILE_LEVEL_4_PACK";

    [NonSerialized]
    private const string ANDROID_FREE_MOBILE_LEVEL_5_PACK = "ANDROID_FREE_MOBILE_LEVEL_5_PACK";

    [NonSerialized]
    private const string ANDROID_FREE_MOBILE_1000_PACK = "ANDROID_FREE_MOBILE_1000_PACK";

    [NonSerialized]
    private const string ANDROID_FREE_MOBILE_2500_PACK = "ANDROID_FREE_MOBILE_2500_PACK";

    [NonSerialized]
    private const string ANDROID_FREE_MOBILE_5000_PACK = "ANDROID_FREE_MOBILE_5000_PACK";

    [NonSerialized]
    private const string ANDROID_FREE_MOBILE_SKIP_PACK = "ANDROID_FREE_MOBILE_SKIP_PACK";

    [NonSerialized]
    private const string ANDROID_FREE_MOBILE_FULL_PACK = "ANDROID_FREE_MOBILE_FULL_PACK";

    [NonSerialized]
    private const string ANDROID_PREMIUM_MOBILE_EXTRA_TIME = "ANDROID_PREMIUM_MOBILE_EXTRA_TIME";

    [NonSerialized]
    private const string ANDROID_PREMIUM_MOBILE_SKIP_LEVEL = "ANDROID_PREMIUM_MOBILE_SKIP_LEVEL";

    [NonSerialized]
    private const string ANDROID_PREMIUM_MOBILE_KILL_ENEMY = "ANDROID_PREMIUM_MOBILE_KILL_ENEMY";

    [NonSerialized]
    private const string ANDROID_PREMIUM_MOBILE_1000_PACK = "ANDROID_PREMIUM_MOBILE_1000_PACK";

    [NonSerialized]
    private const string ANDROID_PREMIUM_MOBILE_2500_PACK = "ANDROID_PREMIUM_MOBILE_2500_PACK";

    [NonSerialized]
    private const string ANDROID_PREMIUM_MOBILE_5000_PACK = "ANDROID_PREMIUM_MOBILE_5000_PACK";

    /// <summary>
    /// Android tablet IDs, chosen by ShopItem2ProductID when isIOS is false and isIPAD is true.
    /// </summary>
    [NonSerialized]
    private const string ANDROID_FREE_TABLET_LEVEL_1_PACK = "ANDROID_FREE_TABLET_LEVEL_1_PACK";

    [NonSerialized]
    private const string ANDROID_FREE_TABLET_LEVEL_2_PACK = "ANDROID_FREE_TABLET_LEVEL_2_PACK";

    [NonSerialized]
    private const string ANDROID_FREE_TABLET_LEVEL_3_PACK = "ANDROID_FREE_TABLET_LEVEL_3_PACK";

    [NonSerialized]
    private const string ANDROID_FREE_TABLET_LEVEL_4_PACK = "ANDROID_FREE_TABLET_LEVEL_4_PACK";

    [NonSerialized]
    private const string ANDROID_FREE_TABLET_LEVEL_5_PACK = "ANDROID_FREE_TABLET_LEVEL_5_PACK";

    [NonSerialized]
    private const string ANDROID_FREE_TABLET_1000_PACK = "ANDROID_FREE_TABLET_1000_PACK";

    [NonSerialized]
    private const string ANDROID_FREE_TABLET_2500_PACK = "ANDROID_FREE_TABLET_2500_PACK";

    [NonSerialized]
    private const string ANDROID_FREE_TABLET_5000_PACK = "ANDROID_FREE_TABLET_5000_PACK";

    [NonSerialized]
    private const string ANDROID_FREE_TABLET_SKIP_PACK = "ANDROID_FREE_TABLET_SKIP_PACK";

    [NonSerialized]
    private const string ANDROID_FREE_TABLET_FULL_PACK = "ANDROID_FREE_TABLET_FULL_PACK";

    [NonSerialized]
    private const string ANDROID_PREMIUM_TABLET_EXTRA_TIME = "ANDROID_PREMIUM_TABLET_EXTRA_TIME";

    [NonSerialized]
    private const string ANDROID_PREMIUM_TABLET_SKIP_LEVEL = "ANDROID_PREMIUM_TABLET_SKIP_LEVEL";

    [NonSerialized]
    private const string ANDROID_PREMIUM_TABLET_KILL_ENEMY = "ANDROID_PREMIUM_TABLET_KILL_ENEMY";

    [NonSerialized]
    private const string ANDROID_PREMIUM_TABLET_1000_PACK = "ANDROID_PREMIUM_TABLET_1000_PACK";

    [NonSerialized]
    private const string ANDROID_PREMIUM_TABLET_2500_PACK = "ANDROID_PREMIUM_TABLET_2500_PACK";

    [NonSerialized]
    private const string ANDROID_PREMIUM_TABLET_5000_PACK = "ANDROID_PREMIUM_TABLET_5000_PACK";

    /// <summary>
    /// iOS IDs, chosen by ShopItem2ProductID only when isIOS is true.
    /// </summary>
    [NonSerialized]
    private const string NEW_IOS_FREE_IPHONE_LEVEL_1_PACK = "NEW_IOS_FREE_IPHONE_LEVEL_1_PACK";

    [NonSerialized]
    private const string NEW_IOS_FREE_IPHONE_LEVEL_2_PACK = "NEW_IOS_FREE_IPHONE_LEVEL_2_PACK";

    [NonSerialized]
    private const string NEW_IOS_FREE_IPHONE_LEVEL_3_PACK = "NEW_IOS_FREE_IPHONE_LEVEL_3_PACK";

    [NonSerialized]
    private const string NEW_IOS_FREE_IPHONE_LEVEL_4_PACK = "NEW_IOS_FREE_IPHONE_LEVEL_4_PACK";

    [NonSerialized]
    private const string NEW_IOS_FREE_IPHONE_LEVEL_5_PACK = "NEW_IOS_FREE_IPHONE_LEVEL_5_PACK";

    [NonSerialized]
    private const string NEW_IOS_FREE_IPHONE_1000_PACK = "NEW_IOS_FREE_IPHONE_1000_PACK";

    [NonSerialized]
    private const string NEW_IOS_FREE_IPHONE_2500_PACK = "NEW_IOS_FREE_IPHONE_2500_PACK";

    [NonSerialized]
    private const string NEW_IOS_FREE_IPHONE_5000_PACK = "NEW_IOS_FREE_IPHONE_5000_PACK";

    [NonSerialized]
    private const string NEW_IOS_FREE_IPHONE_SKIP_PACK = "NEW_IOS_FREE_IPHONE_SKIP_PACK";

    [NonSerialized]
    private const string NEW_IOS_FREE_IPHONE_FULL_PACK = "NEW_IOS_FREE_IPHONE_FULL_PACK";

    [NonSerialized]
    private const string NEW_IOS_PREMIUM_IPHONE_EXTRA_TIME = "NEW_IOS_PREMIUM_IPHONE_EXTRA_TIME";

    [NonSerialized]
    private const string NEW_IOS_PREMIUM_IPHONE_SKIP_LEVEL = "NEW_IOS_PREMIUM_IPHONE_SKIP_LEVEL";

    [NonSerialized]
    private const string NEW_IOS_PREMIUM_IPHONE_KILL_ENEMY = "NEW_IOS_PREMIUM_IPHONE_KILL_ENEMY";

    [NonSerialized]
    private const string NEW_IOS_PREMIUM_IPHONE_1000_PACK = "NEW_IOS_PREMIUM_IPHONE_1000_PACK";

    [NonSerialized]
    private const string NEW_IOS_PREMIUM_IPHONE_2500_PACK = "NEW_IOS_PREMIUM_IPHONE_2500_PACK";

    [NonSerialized]
    private const string NEW_IOS_PREMIUM_IPHONE_5000_PACK = "NEW_IOS_PREMIUM_IPHONE_5000_PACK";

    [NonSerialized]
    private const string NEW_IOS_FREE_IPAD_LEVEL_1_PACK = "NEW_IOS_FREE_IPAD_LEVEL_1_PACK";

    [NonSerialized]
    private const string NEW_IOS_FREE_IPAD_LEVEL_2_PACK = "NEW_IOS_FREE_IPAD_LEVEL_2_PACK";

    [NonSerialized]
    private const string NEW_IOS_FREE_IPAD_LEVEL_3_PACK = "NEW_IOS_FREE_IPAD_LEVEL_3_PACK";

    [NonSerialized]
    private const string NEW_IOS_FREE_IPAD_LEVEL_4_PACK = "NEW_IOS_FREE_IPAD_LEVEL_4_PACK";

    [NonSerialized]
    private const string NEW_IOS_FREE_IPAD_LEVEL_5_PACK = "NEW_IOS_FREE_IPAD_LEVEL_5_PACK";

    [NonSerialized]
    private const string NEW_IOS_FREE_IPAD_1000_PACK = "NEW_IOS_FREE_IPAD_1000_PACK";

    [NonSerialized]
    private const string NEW_IOS_FREE_IPAD_2500_PACK = "NEW_IOS_FREE_IPAD_2500_PACK";

    [NonSerialized]
    private const string NEW_IOS_FREE_IPAD_5000_PACK = "NEW_IOS_FREE_IPAD_5000_PACK";

    [NonSerialized]
    private const string NEW_IOS_FREE_IPAD_SKIP_PACK = "NEW_IOS_FREE_IPAD_SKIP_PACK";

    [NonSerialized]
    private const string NEW_IOS_FREE_IPAD_FULL_PACK = "NEW_IOS_FREE_IPAD_FULL_PACK";

    [NonSerialized]
    private const string NEW_IOS_PREMIUM_IPAD_EXTRA_TIME = "NEW_IOS_PREMIUM_IPAD_EXTRA_TIME";

    [NonSerialized]
    private const string NEW_IOS_PREMIUM_IPAD_SKIP_LEVEL = "NEW_IOS_PREMIUM_IPAD_SKIP_LEVEL";

    [NonSerialized]
    private const string NEW_IOS_PREMIUM_IPAD_KILL_ENEMY = "NEW_IOS_PREMIUM_IPAD_KILL_ENEMY";

    [NonSerialized]
    private const string NEW_IOS_PREMIUM_IPAD_1000_PACK = "NEW_IOS_PREMIUM_IPAD_1000_PACK";

    [NonSerialized]
    private const string NEW_IOS_PREMIUM_IPAD_2500_PACK = "NEW_IOS_PREMIUM_IPAD_2500_PACK";

    [NonSerialized]
    private const string NEW_IOS_PREMIUM_IPAD_5000_PACK = "NEW_IOS_PREMIUM_IPAD_5000_PACK";

    public float testParam1;

    public float testParam2;

    public float testParam3;

    /// <summary>
    /// Camera background captured in Start. SetMenuMode restores it in mode 0 and uses it scaled by
    /// 0.25 while a popup is open.
    /// </summary>
    private Color skyColor;

    /// <summary>
    /// Pointer position, in GUI coordinates with y pointing down, at the start of the last carousel
    /// press. The release is compared with it to tell a tap (less than 3% of screen height) from a
    /// swipe.
    /// </summary>
    private Vector3 mouseDownPos;

    private float leftTargetOffset;

    private float rightTargetOffset;

    /// <summary>
    /// Store bridge on the same GameObject, fetched in Awake. CheckIfPendingItem dereferences it at
    /// the start of every OnGUI pass.
    /// </summary>
    private ShopAPIS shop;

    private bool buySuccess;

    /// <summary>
    /// Found in Start; shows the achievement granted by the Facebook and Twitter buttons.
    /// </summary>
    private MessageSystem messageSystem;

    private float lastTapOnOffer;

    public ShopHUD()
    {
        // -1 is the no-press value that every release restores.
        this.buttonIndex = -1;
        this.testParam1 = 1f;
        this.testParam2 = 1f;
        this.testParam3 = 1f;
    }

    /// <summary>
    /// Runs after this object's Awake, so shop is already set. It reads skyColor from the main
    /// camera, and Localize swaps the textures before the first OnGUI draws them.
    /// </summary>
    public virtual void Start()
    {
        this.main = MainStateMachine.GetMainStateMachine();
        this.messageSystem = (MessageSystem)UnityEngine.Object.FindObjectOfType(typeof(MessageSystem));
        this.skyColor = Camera.mainCamera.backgroundColor;
        this.Localize();
    }

    /// <summary>
    /// Fetches ShopAPIS from this GameObject, puts the screen in menuMode 0, and asks TapjoyPlugin
    /// for a featured app.
    /// </summary>
    public virtual void Awake()
    {
        this.shop = (ShopAPIS)((Component)this).GetComponent(typeof(ShopAPIS));
        this.SetMenuMode(0);
        TapjoyPlugin.requestFeaturedApp();
    }

    /// <summary>
    /// The Menu key or Escape, which Unity also reports for the Android back button, closes an open
    /// popup first and leaves the shop only when no popup is open.
    /// </summary>
    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Menu) || Input.GetKeyDown(KeyCode.Escape))
        {
            if (this.menuMode != 0)
            {
                this.SetMenuMode(0);
            }
            else if (this.menuMode == 0)
            {
                this.Back();
            }
        }
    }

    /// <summary>
    /// Each time the shop is enabled it requests the current tap points and an ad from
    /// TapjoyPlugin. OnDisable and OnDestroy remove the ad again.
    /// </summary>
    public virtual void OnEnable()
    {
        TapjoyPlugin.requestTapPoints();
        TapjoyPlugin.requestAd(true, true);
    }

    public virtual void OnDisable()
    {
        TapjoyPlugin.destroyAd();
    }

    public virtual void OnDestroy()
    {
        TapjoyPlugin.destroyAd();
    }

    /// <summary>
    /// Runs once per GUI event, so possibly several times a frame. The mouse down and up values
    /// come from Input and stay the same for every pass in one frame. Order matters:
    /// pending-purchase poll, backdrop, carousels, frame, price tags, bottom and top buttons,
    /// scroll and snap, popup, and finally release handling, which clears every press flag.
    /// </summary>
    public virtual void OnGUI()
    {
        // Polled before drawing, so a purchase the store finished since the last pass opens the
        // done popup (mode 2) in this same pass.
        this.CheckIfPendingItem();
        float now = Time.time;
        float width = (float)Screen.width;
        float height = (float)Screen.height;
        float size = 0f;
        int index = 0;
        // Carousel geometry: an item's side is scale times the screen width, and items sit spacing
        // times that apart. One scroll step is therefore 0.09 * 1.05 = 0.0945 of the width on the
        // left and 0.2 * 0.5 = 0.1 on the right.
        float leftSpacing = 1.05f;
        float leftScale = 0.09f;
        float rightSpacing = 0.5f;
        float rightScale = 0.2f;
        Vector3 mousePosition = Input.mousePosition;
        bool mouseButtonDown = Input.GetMouseButtonDown(0);
        bool mouseButtonUp = Input.GetMouseButtonUp(0);
        bool overLeft = false;
        bool overRight = false;
        // Desktop scroll input; on iPhone and Android it is replaced below by the touch movement.
        float scrollDelta = Input.GetAxis("Mouse Y");
        // Running count of carousel slots. Bottom and top buttons use slots above it, so their
        // buttonIndex values never equal a carousel index.
        int buttonBase = 0;
        float drawX = 0f;
        float drawY = 0f;
        // A fresh SmoothDamp velocity each pass, shared by both carousels, so the easing carries
        // no momentum from one pass to the next.
        float scrollVelocity = 0f;
        Color baseColor = new Color(1f, 1f, 1f, 1f);
        float verticalShift = 0f;
        // The centred item is drawn 1.2 times the base size and the others at the base size
        // divided by 1.2. Pressed bags and buttons also grow by 1.2.
        float highlightScale = 1.2f;
        // Bottom-row x positions: the 5000 bag at 75% of the width and the offers button at 12%,
        // with the 2500 and 1000 bags one and two thirds of the way between them. On a 1000-pixel
        // width that gives 750, 540, 330 and 120.
        float bag5000X = 0.75f * width;
        float offersX = 0.12f * width;
        float bag2500X = bag5000X + (offersX - bag5000X) / 3f;
        float bag1000X = bag5000X + 2f * (offersX - bag5000X) / 3f;
        float bagRowY = 0.9f * height;
        // Bags are 14% of the width wide, and a press counts within 0.7 of that size on either
        // side of a bag's centre, both across and down.
        float bagSize = 0.14f * width;
        float bagHitFactor = 0.7f;
        // Bag images are shifted up and left of the slot centre and price tags down and right, so
        // each tag overlaps the lower corner of its bag.
        float bagOffsetX = -0.04f * width;
        float bagOffsetY = -0.06f * height;
        float labelOffsetX = 0.027f * width;
        float labelOffsetY = 0.05f * height;
        float labelWidth = 1.4f * bagSize;
        float labelHeight = 0.6f * labelWidth;
        float textOffsetX = labelOffsetX;
        float textOffsetY = 0.05f * height;
        float textSize = 2f * labelWidth;
        // The free-coins panel reuses the bag-row x positions, as fractions of the width, for its
        // three buttons: about 0.33, 0.54 and 0.75.
        float offerButton1X = bag1000X / width;
        float offerButton2X = bag2500X / width;
        float offerButton3X = bag5000X / width;
        float offerButtonY = 0.65f;
        float offerButtonSize = bagSize / width;
        float offerButtonAspect = 1f;
        float titleX = 0.5f * width;
        float titleY = 0.26f * height;
        float titleWidth = 0.4f * width;
        float titleHeight = 0.4f * width;
        // Full-version button centre at 30% and remove-ads centre at 67% of the width. Their price
        // tags sit 19% of the width further out on each side and slightly above.
        float fullVersionX = 0.3f * width;
        float removeAdsX = 0.67f * width;
        float topLineY = 0.26f * height;
        float topLabelOffsetX = 0.19f * width;
        float topLineSize = 0.25f * width;
        float topLabelOffsetY = -0.04f * width;
        // Price tags under the carousels: left at 40% and right at 83% of the width, both at 68%
        // of the height.
        float leftPriceX = 0.4f * width;
        float rightPriceX = 0.83f * width;
        float priceY = 0.68f * height;
        float leftLabelX = 0.31f * width;
        float rightLabelX = 0.68f * width;
        float carouselLabelY = 0.39f * height;
        float carouselLabelSize = 0.2f * width;
        // Hit rectangles as screen fractions passed to WELRETECInput.IsMouseInRectangle. For each
        // pair, the left control uses centre minus offset and the right control centre plus
        // offset.
        float topButtonCenterX = 0.48f;
        float topButtonOffsetX = 0.2f;
        float topButtonY = 0.25f;
        float topButtonWidth = 0.37f;
        float topButtonAspect = 0.3f;
        // Carousel areas, centred at 0.26 and 0.72 across, are where a press arms dragging. The
        // narrower hit areas, centred at 0.27 and 0.67, are where a release can select the centred
        // item.
        float areaCenterX = 0.49f;
        float areaOffsetX = 0.23f;
        float areaY = 0.55f;
        float areaWidth = 0.45f;
        float areaAspect = 0.75f;
        float hitCenterX = 0.47f;
        float hitOffsetX = 0.2f;
        float hitY = 0.55f;
        float hitWidth = 0.2f;
        float hitAspect = 0.5f;
        float popupX = 0.5f;
        float popupY = 0.52f;
        float popupSize = 0.72f;
        // closeX is 0.5 + 0.475 * 0.72 = 0.842 of the width. closeY converts a width-based
        // distance to height units with width / height because the popup is sized by width.
        // Example: on 1024 x 768 it is 0.52 - 0.18 * 1.333 = 0.28 of the height.
        float closeX = popupX + 0.475f * popupSize;
        float closeY = popupY - 0.25f * popupSize * width / height;
        float closeSize = 0.15f;
        float itemSize = 1f;
        Color savedColor;
        // While a popup is open, the shop behind it is drawn at 20% brightness, and the menuMode
        // == 0 checks below make it ignore presses.
        if (this.menuMode != 0)
        {
            baseColor = new Color(0.2f, 0.2f, 0.2f, 1f);
        }
        GUI.color = baseColor;
        GUI.DrawTexture(new Rect(0f, 0f, width, height), this.coinBkg);
        // On iPhone and Android, the first finger's vertical movement, scaled by 0.2, drives
        // scrolling; with no finger down scrolling stops and lastTouch is refreshed. On other
        // platforms lastTouch is refreshed whenever the left button is up.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount >= 1)
            {
                scrollDelta = Input.touches[0].deltaPosition.y * 0.2f;
            }
            else
            {
                scrollDelta = 0f;
                this.lastTouch = now;
            }
        }
        else if (!Input.GetMouseButton(0))
        {
            this.lastTouch = now;
        }
        // Input uses a bottom-left origin and GUI a top-left one, so y is flipped before any hit
        // test against GUI rectangles.
        mousePosition.y = height - mousePosition.y;
        size = width * leftScale;
        // Clamps the left scroll between 0, with the first item centred, and the offset that
        // centres the last item. Example: width 1000 and 4 items give a step of 94.5 and a floor
        // of -283.5.
        if (this.leftOffset < -(this.leftCarousel.Length - 1) * size * leftSpacing)
        {
            this.leftOffset = -(this.leftCarousel.Length - 1) * size * leftSpacing;
        }
        else if (this.leftOffset > 0f)
        {
            this.leftOffset = 0f;
        }
        // A press anywhere in the left area records its start point and arms drag scrolling, but
        // only while no popup is open.
        if (this.menuMode == 0 && WELRETECInput.IsMouseInRectangle(areaCenterX - areaOffsetX, areaY, areaWidth, areaAspect, width, height))
        {
            overLeft = true;
            if (mouseButtonDown)
            {
                this.mouseDownPos = mousePosition;
                this.mouseDownOnLeft = true;
            }
        }
        // These describe the centred left item only. They choose the release action and the
        // price-tag tint further down.
        bool leftDisabled = false;
        bool leftCapped = false;
        bool capped = false;
        for (index = 0; index < this.leftCarousel.Length; index++)
        {
            size = width * leftScale;
            itemSize = size;
            if (index == this.leftIndex)
            {
                itemSize = highlightScale * itemSize;
            }
            else
            {
                itemSize = itemSize / highlightScale;
            }
            drawX = width * 0.3f - itemSize / 2f;
            // Each item sits one step below the previous one, shifted by leftOffset. At an offset
            // of -leftIndex * step, the centred item lands where item 0 sits at offset 0.
            drawY = height * 0.62f - itemSize / 2f + index * width * leftScale * leftSpacing + this.leftOffset - verticalShift;
            savedColor = GUI.color;
            // Without main, no state is checked and every item is drawn enabled.
            if (this.main != null)
            {
                ShopItem item = this.itemType[index];
                int cap = StaticFunctions.GetItemCap(item);
                // Left items cost coins. An item is disabled when the player cannot pay or already
                // owns as many as a positive cap allows; a cap of 0 or less never marks it capped.
                bool affordable = this.main.playerScore >= StaticFunctions.GetItemCost(item);
                capped = cap > 0 && this.main.GetItemCount(item) >= cap;
                if (!affordable || capped)
                {
                    if (index == this.leftIndex)
                    {
                        leftDisabled = true;
                        if (capped)
                        {
                            leftCapped = true;
                        }
                    }
                    // buttonBase is still 0 here, so this compares the pressed carousel index
                    // directly. A pressed disabled item gets the selected-disabled tint, while a
                    // pressed enabled item gets the highlight size.
                    if (overLeft && this.buttonIndex - buttonBase == index)
                    {
                        GUI.color = PYXGUI.SELECTED_DISABLED_COLOR;
                    }
                    else
                    {
                        GUI.color = PYXGUI.DISABLED_COLOR;
                    }
                }
                else if (overLeft && this.buttonIndex - buttonBase == index)
                {
                    itemSize = highlightScale * size;
                }
            }
            GUI.DrawTexture(new Rect(drawX - itemSize / 2f, drawY - itemSize / 2f, itemSize, itemSize), this.leftCarousel[index]);
            GUI.color = savedColor;
            // Tick badge at the upper right of a capped item, half the item's size.
            if (capped)
            {
                float tickX = drawX + 0.4f * itemSize;
                float tickY = drawY - 0.3f * itemSize;
                float tickSize = itemSize / 2f;
                GUI.DrawTexture(new Rect(tickX - tickSize / 2f, tickY - tickSize / 2f, tickSize, tickSize), this.tickIcon);
            }
        }
        // Press and release are both handled only inside the narrower centre area. A press there,
        // also inside the carousel area, stores leftIndex. The release acts on that stored index
        // only if it stays within 3% of the screen height of the press, so a swipe never opens a
        // popup.
        if (this.menuMode == 0 && WELRETECInput.IsMouseInRectangle(hitCenterX - hitOffsetX, hitY, hitWidth, hitAspect, width, height))
        {
            if (mouseButtonDown && overLeft)
            {
                this.buttonIndex = this.leftIndex;
            }
            else if (this.buttonIndex >= 0)
            {
                if (mouseButtonUp)
                {
                    if (overLeft && Mathf.Abs(mousePosition.y - this.mouseDownPos.y) < Screen.height * 0.03f)
                    {
                        // Enabled items open the buy popup. Disabled ones open the information
                        // popup unless they are capped, and they always play the click sound.
                        if (!leftDisabled)
                        {
                            this.BuyItem(this.itemType[this.buttonIndex], this.leftCarousel[this.buttonIndex]);
                        }
                        else
                        {
                            if (!leftCapped)
                            {
                                this.ShowItemInformation(this.itemType[this.buttonIndex], this.leftCarousel[this.buttonIndex]);
                            }
                            this.audio.PlayOneShot(this.clickSound);
                        }
                    }
                }
            }
        }
        // Moves the slot base past the left items; it moves past the right items once the right
        // carousel is done.
        buttonBase = buttonBase + this.leftCarousel.Length;
        bool rightCapped = false;
        bool rightDisabled = false;
        // Non-premium right carousel: these items use the store, so only
        // IsPackInterestingForPlayer and the cap decide whether an item is disabled, not the coin
        // balance.
        if (!this.main.isPremium)
        {
            size = width * rightScale;
            if (this.rightOffset < -(this.rightCarousel.Length - 1) * size * rightSpacing)
            {
                this.rightOffset = -(this.rightCarousel.Length - 1) * size * rightSpacing;
            }
            else if (this.rightOffset > 0f)
            {
                this.rightOffset = 0f;
            }
            // A press in the right area records its start point and arms drag scrolling for the
            // right carousel.
            if (this.menuMode == 0 && WELRETECInput.IsMouseInRectangle(areaCenterX + areaOffsetX, areaY, areaWidth, areaAspect, width, height))
            {
                overRight = true;
                if (mouseButtonDown)
                {
                    this.mouseDownPos = mousePosition;
                    this.mouseDownOnRight = true;
                }
            }
            rightDisabled = false;
            for (index = 0; index < this.rightCarousel.Length; index++)
            {
                size = width * rightScale;
                itemSize = size;
                if (index == this.rightIndex)
                {
                    itemSize = highlightScale * itemSize;
                }
                else
                {
                    itemSize = itemSize / highlightScale;
                }
                drawX = width * 0.68f - itemSize / 2f;
                // Right items are drawn from their top-left corner, not centred like the left
                // ones, with a step of half the base item size.
                drawY = height * 0.55f - itemSize / 2f + index * width * rightScale * rightSpacing + this.rightOffset - verticalShift;
                savedColor = GUI.color;
                if (this.main != null)
                {
                    // Right item i is read from itemType[i + 4], the slot layout described on
                    // itemType.
                    ShopItem item = this.itemType[index + 4];
                    int cap = StaticFunctions.GetItemCap(item);
                    bool interesting = StaticFunctions.IsPackInterestingForPlayer(item, this.main);
                    capped = cap > 0 && this.main.GetItemCount(item) >= cap;
                    if (!interesting || capped)
                    {
                        if (index == this.rightIndex)
                        {
                            rightDisabled = true;
                            if (capped)
                            {
                                rightCapped = true;
                            }
                        }
                        // Here the selected-disabled tint also needs the press to have begun in
                        // the right area.
                        if (index == this.rightIndex && this.buttonIndex == this.rightIndex && this.mouseDownOnRight)
                        {
                            GUI.color = PYXGUI.SELECTED_DISABLED_COLOR;
                        }
                        else
                        {
                            GUI.color = PYXGUI.DISABLED_COLOR;
                        }
                    }
                    else if (index == this.rightIndex && this.buttonIndex == this.rightIndex)
                    {
                        itemSize = highlightScale * size;
                    }
                }
                GUI.DrawTexture(new Rect(drawX, drawY, itemSize, itemSize), this.rightCarousel[index]);
                GUI.color = savedColor;
                if (capped)
                {
                    // Tick badge on the right edge of a capped item, a quarter of its size.
                    float tickX = drawX + itemSize;
                    float tickY = drawY + 0.3f * itemSize;
                    float tickSize = itemSize / 4f;
                    GUI.DrawTexture(new Rect(tickX - tickSize / 2f, tickY - tickSize / 2f, tickSize, tickSize), this.tickIcon);
                }
            }
            // Same press and release rules as the left carousel: the press stores rightIndex, and
            // a short release buys itemType[index + 4] or shows information about it.
            if (this.menuMode == 0 && WELRETECInput.IsMouseInRectangle(hitCenterX + hitOffsetX, hitY, hitWidth, hitAspect, width, height))
            {
                if (mouseButtonDown && overRight)
                {
                    this.buttonIndex = this.rightIndex;
                }
                else if (this.buttonIndex >= 0)
                {
                    if (mouseButtonUp)
                    {
                        if (overRight && Mathf.Abs(mousePosition.y - this.mouseDownPos.y) < Screen.height * 0.03f)
                        {
                            if (!rightDisabled)
                            {
                                this.BuyItem(this.itemType[this.buttonIndex + 4], this.rightCarousel[this.buttonIndex]);
                            }
                            else
                            {
                                if (!rightCapped)
                                {
                                    this.ShowItemInformation(this.itemType[this.buttonIndex + 4], this.rightCarousel[this.buttonIndex]);
                                }
                                this.audio.PlayOneShot(this.clickSound);
                            }
                        }
                    }
                }
            }
            // Resets the tint so later drawing does not inherit a disabled colour from the last
            // item.
            GUI.color = baseColor;
        }
        else
        {
            // Premium right carousel: same layout, clamping and hit areas, but items come from
            // premiumItemType and premiumCarousel, and cost, interest and cap all decide whether
            // an item is disabled.
            size = width * rightScale;
            if (this.rightOffset < -(this.rightCarousel.Length - 1) * size * rightSpacing)
            {
                this.rightOffset = -(this.rightCarousel.Length - 1) * size * rightSpacing;
            }
            else if (this.rightOffset > 0f)
            {
                this.rightOffset = 0f;
            }
            if (this.menuMode == 0 && WELRETECInput.IsMouseInRectangle(areaCenterX + areaOffsetX, areaY, areaWidth, areaAspect, width, height))
            {
                overRight = true;
                if (mouseButtonDown)
                {
                    this.mouseDownPos = mousePosition;
                    this.mouseDownOnRight = true;
                }
            }
            rightDisabled = false;
            for (index = 0; index < this.rightCarousel.Length; index++)
            {
                size = width * rightScale;
                itemSize = size;
                if (index == this.rightIndex)
                {
                    itemSize = highlightScale * itemSize;
                }
                else
                {
                    itemSize = itemSize / highlightScale;
                }
                drawX = width * 0.68f - itemSize / 2f;
                drawY = height * 0.55f - itemSize / 2f + index * width * rightScale * rightSpacing + this.rightOffset - verticalShift;
                savedColor = GUI.color;
                if (this.main != null)
                {
                    // Premium right item i is premiumItemType[i + 4], matching the non-premium
                    // offset.
                    ShopItem item = this.premiumItemType[index + 4];
                    int cap = StaticFunctions.GetItemCap(item);
                    bool interesting = StaticFunctions.IsPackInterestingForPlayer(item, this.main);
                    bool affordable = this.main.playerScore >= StaticFunctions.GetItemCost(item);
                    capped = cap > 0 && this.main.GetItemCount(item) >= cap;
                    // Premium items also need the coin balance, unlike the non-premium right
                    // carousel.
                    if (!affordable || !interesting || capped)
                    {
                        if (index == this.rightIndex)
                        {
                            rightDisabled = true;
                            if (capped)
                            {
                                rightCapped = true;
                            }
                        }
                        if (index == this.rightIndex && this.buttonIndex == this.rightIndex && this.mouseDownOnRight)
                        {
                            GUI.color = PYXGUI.SELECTED_DISABLED_COLOR;
                        }
                        else
                        {
                            GUI.color = PYXGUI.DISABLED_COLOR;
                        }
                    }
                    else if (index == this.rightIndex && this.buttonIndex == this.rightIndex)
                    {
                        itemSize = highlightScale * size;
                    }
                }
                GUI.DrawTexture(new Rect(drawX, drawY, itemSize, itemSize), this.premiumCarousel[index]);
                GUI.color = savedColor;
                if (capped)
                {
                    float tickX = drawX + itemSize;
                    float tickY = drawY + 0.3f * itemSize;
                    float tickSize = itemSize / 4f;
                    GUI.DrawTexture(new Rect(tickX - tickSize / 2f, tickY - tickSize / 2f, tickSize, tickSize), this.tickIcon);
                }
            }
            if (this.menuMode == 0 && WELRETECInput.IsMouseInRectangle(hitCenterX + hitOffsetX, hitY, hitWidth, hitAspect, width, height))
            {
                if (mouseButtonDown && overRight)
                {
                    this.buttonIndex = this.rightIndex;
                }
                else if (this.buttonIndex >= 0)
                {
                    if (mouseButtonUp)
                    {
                        if (overRight && Mathf.Abs(mousePosition.y - this.mouseDownPos.y) < Screen.height * 0.03f)
                        {
                            if (!rightDisabled)
                            {
                                // An enabled premium item opens the buy popup with its premium
                                // icon.
                                this.BuyItem(this.premiumItemType[this.buttonIndex + 4], this.premiumCarousel[this.buttonIndex]);
                            }
                            else
                            {
                                if (!rightCapped)
                                {
                                    this.ShowItemInformation(this.premiumItemType[this.buttonIndex + 4], this.premiumCarousel[this.buttonIndex]);
                                }
                                this.audio.PlayOneShot(this.clickSound);
                            }
                        }
                    }
                }
            }
            GUI.color = baseColor;
        }
        // With L left and R right items, bottom and top button slots now start at L + R.
        buttonBase = buttonBase + this.rightCarousel.Length;
        size = width;
        // The frame is drawn after both carousels so it covers them.
        GUI.DrawTexture(new Rect(0f, height * 0.55f - size / 2f - verticalShift, size, size), this.bkg);
        savedColor = GUI.color;
        // The right price tag takes the disabled colour when the centred right item is disabled.
        // Alpha is forced to 1, so only the colour changes, not the opacity.
        if (rightDisabled)
        {
            Color disabledColor = PYXGUI.DISABLED_COLOR;
            disabledColor.a = 1f;
            GUI.color = disabledColor;
        }
        // Non-premium shows the LevelPack1 price with no coin icon. Premium shows the PremiumPack1
        // price and adds a coin icon beside it.
        if (!this.main.isPremium)
        {
            GUI.DrawTexture(new Rect(rightPriceX - labelWidth / 2f, priceY - labelHeight / 2f, labelWidth, labelHeight), this.redLabelIcon);
            // Screens narrower than 600 pixels use textStyle and wider ones use textStyleBig;
            // every label below follows the same split.
            if (width < 600f)
            {
                GUI.Label(new Rect(rightPriceX - textSize / 2f, priceY - textSize / 2f, textSize, textSize), "" + StaticFunctions.GetItemCostStr(ShopItem.LevelPack1), this.textStyle);
            }
            else
            {
                GUI.Label(new Rect(rightPriceX - textSize / 2f, priceY - textSize / 2f, textSize, textSize), "" + StaticFunctions.GetItemCostStr(ShopItem.LevelPack1), this.textStyleBig);
            }
        }
        else
        {
            GUI.DrawTexture(new Rect(rightPriceX - labelWidth / 2f, priceY - labelHeight / 2f, labelWidth, labelHeight), this.redLabelIcon);
            if (width < 600f)
            {
                GUI.Label(new Rect(rightPriceX - textSize / 2f, priceY - textSize / 2f, textSize, textSize), "" + StaticFunctions.GetItemCostStr(ShopItem.PremiumPack1), this.textStyle);
            }
            else
            {
                GUI.Label(new Rect(rightPriceX - textSize / 2f, priceY - textSize / 2f, textSize, textSize), "" + StaticFunctions.GetItemCostStr(ShopItem.PremiumPack1), this.textStyleBig);
            }
            size = width * 0.08f;
            drawX = width * 0.89f - size / 2f;
            drawY = height * 0.58f + width * 0.022f - size / 2f - verticalShift;
            GUI.DrawTexture(new Rect(drawX, drawY, size, size), this.coinsIcon);
        }
        GUI.color = savedColor;
        savedColor = GUI.color;
        // The left price tag is tinted the same way when the centred left item is disabled.
        if (leftDisabled)
        {
            Color disabledColor = PYXGUI.DISABLED_COLOR;
            disabledColor.a = 1f;
            GUI.color = disabledColor;
        }
        GUI.DrawTexture(new Rect(leftPriceX - labelWidth / 2f, priceY - labelHeight / 2f, labelWidth, labelHeight), this.redLabelIcon);
        if (width < 600f)
        {
            GUI.Label(new Rect(leftPriceX - textSize / 2f, priceY - textSize / 2f, textSize, textSize), "" + StaticFunctions.GetItemCostStr(ShopItem.ExtraTime), this.textStyle);
        }
        else
        {
            GUI.Label(new Rect(leftPriceX - textSize / 2f, priceY - textSize / 2f, textSize, textSize), "" + StaticFunctions.GetItemCostStr(ShopItem.ExtraTime), this.textStyleBig);
        }
        // Coin icon beside the left price, 8% of the width square.
        size = width * 0.08f;
        drawX = width * 0.46f - size / 2f;
        drawY = height * 0.58f + width * 0.022f - size / 2f - verticalShift;
        GUI.DrawTexture(new Rect(drawX, drawY, size, size), this.coinsIcon);
        GUI.color = savedColor;
        // Carousel captions are drawn untinted after the saved colour is restored.
        GUI.DrawTexture(new Rect(leftLabelX - carouselLabelSize / 2f, carouselLabelY - carouselLabelSize / 2f, carouselLabelSize, carouselLabelSize), this.leftCarouselLabelIcon);
        GUI.DrawTexture(new Rect(rightLabelX - carouselLabelSize / 2f, carouselLabelY - carouselLabelSize / 2f, carouselLabelSize, carouselLabelSize), this.RightCarouselLabelIcon);
        GUI.color = baseColor;
        // 1000 bag: a press inside a square 1.4 bag sizes wide around its centre claims slot
        // buttonBase + 0. A release there buys only if that slot is still the pressed one, so a
        // press that began elsewhere is ignored.
        if (this.menuMode == 0 && mousePosition.x > bag1000X - bagHitFactor * bagSize && mousePosition.x < bag1000X + bagHitFactor * bagSize && mousePosition.y > bagRowY - bagHitFactor * bagSize && mousePosition.y < bagRowY + bagHitFactor * bagSize)
        {
            if (mouseButtonDown)
            {
                this.buttonIndex = 0 + buttonBase;
            }
            else if (mouseButtonUp && this.buttonIndex - buttonBase == 0)
            {
                this.BuyItem(this.itemType[this.buttonIndex], this.coinBags[1]);
            }
        }
        // The pressed bag is drawn 1.2 times larger until the next release resets buttonIndex to
        // -1.
        itemSize = bagSize;
        if (this.buttonIndex - buttonBase == 0)
        {
            itemSize = highlightScale * bagSize;
        }
        GUI.DrawTexture(new Rect(bag1000X + labelOffsetX - labelWidth / 2f, bagRowY + labelOffsetY - labelHeight / 2f, labelWidth, labelHeight), this.redLabelIcon);
        GUI.DrawTexture(new Rect(bag1000X + bagOffsetX - itemSize / 2f, bagRowY + bagOffsetY - itemSize / 2f, itemSize, itemSize), this.coinBags[1]);
        GUI.color = baseColor;
        if (width < 600f)
        {
            GUI.Label(new Rect(bag1000X + textOffsetX - textSize / 2f, bagRowY + textOffsetY - textSize / 2f, textSize, textSize), "" + StaticFunctions.GetItemCostStr(ShopItem.Bag1000), this.textStyle);
        }
        else
        {
            GUI.Label(new Rect(bag1000X + textOffsetX - textSize / 2f, bagRowY + textOffsetY - textSize / 2f, textSize, textSize), "" + StaticFunctions.GetItemCostStr(ShopItem.Bag1000), this.textStyleBig);
        }
        // 2500 bag, slot buttonBase + 1, drawn with coinBags[3].
        if (this.menuMode == 0 && mousePosition.x > bag2500X - bagHitFactor * bagSize && mousePosition.x < bag2500X + bagHitFactor * bagSize && mousePosition.y > bagRowY - bagHitFactor * bagSize && mousePosition.y < bagRowY + bagHitFactor * bagSize)
        {
            if (mouseButtonDown)
            {
                this.buttonIndex = 1 + buttonBase;
            }
            else if (mouseButtonUp && this.buttonIndex - buttonBase == 1)
            {
                this.BuyItem(this.itemType[this.buttonIndex], this.coinBags[3]);
            }
        }
        itemSize = bagSize;
        if (this.buttonIndex - buttonBase == 1)
        {
            itemSize = highlightScale * bagSize;
        }
        GUI.DrawTexture(new Rect(bag2500X + labelOffsetX - labelWidth / 2f, bagRowY + labelOffsetY - labelHeight / 2f, labelWidth, labelHeight), this.redLabelIcon);
        GUI.DrawTexture(new Rect(bag2500X + bagOffsetX - itemSize / 2f, bagRowY + bagOffsetY - itemSize / 2f, itemSize, itemSize), this.coinBags[3]);
        if (width < 600f)
        {
            GUI.Label(new Rect(bag2500X + textOffsetX - textSize / 2f, bagRowY + textOffsetY - textSize / 2f, textSize, textSize), "" + StaticFunctions.GetItemCostStr(ShopItem.Bag2500), this.textStyle);
        }
        else
        {
            GUI.Label(new Rect(bag2500X + textOffsetX - textSize / 2f, bagRowY + textOffsetY - textSize / 2f, textSize, textSize), "" + StaticFunctions.GetItemCostStr(ShopItem.Bag2500), this.textStyleBig);
        }
        // 5000 bag, slot buttonBase + 2, drawn with coinBags[4].
        if (this.menuMode == 0 && mousePosition.x > bag5000X - bagHitFactor * bagSize && mousePosition.x < bag5000X + bagHitFactor * bagSize && mousePosition.y > bagRowY - bagHitFactor * bagSize && mousePosition.y < bagRowY + bagHitFactor * bagSize)
        {
            if (mouseButtonDown)
            {
                this.buttonIndex = 2 + buttonBase;
            }
            else if (mouseButtonUp && this.buttonIndex - buttonBase == 2)
            {
                this.BuyItem(this.itemType[this.buttonIndex], this.coinBags[4]);
            }
        }
        itemSize = bagSize;
        if (this.buttonIndex - buttonBase == 2)
        {
            itemSize = highlightScale * bagSize;
        }
        GUI.DrawTexture(new Rect(bag5000X + labelOffsetX - labelWidth / 2f, bagRowY + labelOffsetY - labelHeight / 2f, labelWidth, labelHeight), this.redLabelIcon);
        GUI.DrawTexture(new Rect(bag5000X + bagOffsetX - itemSize / 2f, bagRowY + bagOffsetY - itemSize / 2f, itemSize, itemSize), this.coinBags[4]);
        if (width < 600f)
        {
            GUI.Label(new Rect(bag5000X + textOffsetX - textSize / 2f, bagRowY + textOffsetY - textSize / 2f, textSize, textSize), "" + StaticFunctions.GetItemCostStr(ShopItem.Bag5000), this.textStyle);
        }
        else
        {
            GUI.Label(new Rect(bag5000X + textOffsetX - textSize / 2f, bagRowY + textOffsetY - textSize / 2f, textSize, textSize), "" + StaticFunctions.GetItemCostStr(ShopItem.Bag5000), this.textStyleBig);
        }
        // Non-premium only: the offers button (slot 5), the full-version button (slot 3) and the
        // remove-ads button (slot 4). Premium mode draws the title image instead.
        if (!this.main.isPremium)
        {
            if (this.menuMode == 0 && mousePosition.x > offersX - bagHitFactor * bagSize && mousePosition.x < offersX + bagHitFactor * bagSize && mousePosition.y > bagRowY - bagHitFactor * bagSize && mousePosition.y < bagRowY + bagHitFactor * bagSize)
            {
                if (mouseButtonDown)
                {
                    this.buttonIndex = 5 + buttonBase;
                }
                else if (mouseButtonUp && this.buttonIndex - buttonBase == 5)
                {
                    // The offers button opens the popup for itemType[buttonBase + 5]. If that slot
                    // holds RemoveAdds2, BuyItem opens the free-coins panel (mode 4) instead of a
                    // buy confirmation.
                    this.BuyItem(this.itemType[this.buttonIndex], this.coinBags[5]);
                }
            }
            itemSize = bagSize;
            if (this.buttonIndex - buttonBase == 5)
            {
                itemSize = highlightScale * bagSize;
            }
            GUI.DrawTexture(new Rect(offersX + labelOffsetX - labelWidth / 2f, bagRowY + labelOffsetY - labelHeight / 2f, labelWidth, labelHeight), this.redLabelIcon);
            GUI.DrawTexture(new Rect(offersX + bagOffsetX - itemSize / 2f, bagRowY + bagOffsetY - itemSize / 2f, itemSize, itemSize), this.coinBags[5]);
            if (width < 600f)
            {
                GUI.Label(new Rect(offersX + textOffsetX - textSize / 2f, bagRowY + textOffsetY - textSize / 2f, textSize, textSize), "" + TextManager.GetText("shop_offers"), this.textStyle);
            }
            else
            {
                GUI.Label(new Rect(offersX + textOffsetX - textSize / 2f, bagRowY + textOffsetY - textSize / 2f, textSize, textSize), "" + TextManager.GetText("shop_offers"), this.textStyleBig);
            }
            // Top buttons grow only while the press is held over them; the passes that carry the
            // down or up event skip the highlight branch.
            float topItemSize = topLineSize;
            if (this.menuMode == 0 && WELRETECInput.IsMouseInRectangle(topButtonCenterX - topButtonOffsetX, topButtonY, topButtonWidth, topButtonAspect, width, height))
            {
                if (mouseButtonDown)
                {
                    this.buttonIndex = 3 + buttonBase;
                }
                else if (mouseButtonUp)
                {
                    if (this.buttonIndex - buttonBase == 3)
                    {
                        this.BuyItem(this.itemType[this.buttonIndex], this.topLine[0]);
                    }
                }
                else if (this.buttonIndex == 3 + buttonBase)
                {
                    topItemSize = highlightScale * topItemSize;
                }
            }
            GUI.DrawTexture(new Rect(fullVersionX - topLabelOffsetX - labelWidth / 2f, topLineY + topLabelOffsetY - labelHeight / 2f, labelWidth, labelHeight), this.redLabelIcon);
            GUI.DrawTexture(new Rect(fullVersionX - topItemSize / 2f, topLineY - topItemSize / 2f, topItemSize, topItemSize), this.topLine[0]);
            if (width < 600f)
            {
                GUI.Label(new Rect(fullVersionX - topLabelOffsetX - textSize / 2f, topLineY + topLabelOffsetY - textSize / 2f, textSize, textSize), "" + StaticFunctions.GetItemCostStr(ShopItem.FullVersion), this.textStyle);
            }
            else
            {
                GUI.Label(new Rect(fullVersionX - topLabelOffsetX - textSize / 2f, topLineY + topLabelOffsetY - textSize / 2f, textSize, textSize), "" + StaticFunctions.GetItemCostStr(ShopItem.FullVersion), this.textStyleBig);
            }
            GUI.color = baseColor;
            bool canRemoveAds = false;
            // Remove ads is offered only while main.itemSkipAdds is 0. Otherwise it is drawn with
            // the disabled colour and ignores presses.
            if (this.main.itemSkipAdds == 0)
            {
                canRemoveAds = true;
            }
            if (canRemoveAds)
            {
                topItemSize = topLineSize;
                if (this.menuMode == 0 && WELRETECInput.IsMouseInRectangle(topButtonCenterX + topButtonOffsetX, topButtonY, topButtonWidth, topButtonAspect, width, height))
                {
                    if (mouseButtonDown)
                    {
                        this.buttonIndex = 4 + buttonBase;
                    }
                    else if (mouseButtonUp)
                    {
                        if (this.buttonIndex - buttonBase == 4)
                        {
                            this.BuyItem(this.itemType[this.buttonIndex], this.topLine[1]);
                        }
                    }
                    else if (this.buttonIndex == 4 + buttonBase)
                    {
                        topItemSize = highlightScale * topItemSize;
                    }
                }
            }
            if (!canRemoveAds)
            {
                GUI.color = PYXGUI.DISABLED_COLOR;
            }
            GUI.DrawTexture(new Rect(removeAdsX + topLabelOffsetX - labelWidth / 2f, topLineY + topLabelOffsetY - labelHeight / 2f, labelWidth, labelHeight), this.redLabelIcon);
            GUI.DrawTexture(new Rect(removeAdsX - topItemSize / 2f, topLineY - topItemSize / 2f, topItemSize, topItemSize), this.topLine[1]);
            if (!canRemoveAds)
            {
                // Restores full opacity so the price text is tinted but not translucent.
                Color opaqueColor = GUI.color;
                opaqueColor.a = 1f;
                GUI.color = opaqueColor;
            }
            if (width < 600f)
            {
                GUI.Label(new Rect(removeAdsX + topLabelOffsetX - textSize / 2f, topLineY + topLabelOffsetY - textSize / 2f, textSize, textSize), "" + StaticFunctions.GetItemCostStr(ShopItem.RemoveAdds), this.textStyle);
            }
            else
            {
                GUI.Label(new Rect(removeAdsX + topLabelOffsetX - textSize / 2f, topLineY + topLabelOffsetY - textSize / 2f, textSize, textSize), "" + StaticFunctions.GetItemCostStr(ShopItem.RemoveAdds), this.textStyleBig);
            }
            GUI.color = baseColor;
        }
        else
        {
            GUI.DrawTexture(new Rect(titleX - titleWidth / 2f, titleY - titleHeight / 2f, titleWidth, titleHeight), this.titleTexture);
        }
        int nearestIndex = 0;
        // While a left press has been held for more than 0.25 seconds, the offset follows the
        // pointer at three times scrollDelta. Otherwise it eases toward the centred item's offset,
        // -leftIndex * step, with a 0.03-second smooth time.
        if (this.mouseDownOnLeft && now > this.lastTouch + 0.25f)
        {
            this.leftOffset = this.leftOffset - 3f * scrollDelta;
        }
        else
        {
            this.leftOffset = Mathf.SmoothDamp(this.leftOffset, -this.leftIndex * width * leftScale * leftSpacing, ref scrollVelocity, 0.03f);
        }
        // On release, a move of at least 3% of the screen height adds or removes three quarters of
        // a step, so the rounding below lands on the next item. Example: step 94.5 at offset -94.5
        // (index 1); a downward swipe gives -23.6, which rounds to index 0.
        if (this.mouseDownOnLeft)
        {
            if (mouseButtonUp)
            {
                if (mousePosition.y - this.mouseDownPos.y >= Screen.height * 0.03f)
                {
                    this.leftOffset = this.leftOffset + width * leftScale * leftSpacing * 0.75f;
                }
                else if (mousePosition.y - this.mouseDownPos.y <= -Screen.height * 0.03f)
                {
                    this.leftOffset = this.leftOffset - width * leftScale * leftSpacing * 0.75f;
                }
            }
        }
        // The centred index is the step nearest the current offset, clamped to the carousel. It
        // sets the next pass's easing target and hit tests.
        nearestIndex = Mathf.RoundToInt(-this.leftOffset / (width * leftScale * leftSpacing));
        this.leftIndex = nearestIndex;
        if (this.leftIndex < 0)
        {
            this.leftIndex = 0;
        }
        else if (this.leftIndex >= this.leftCarousel.Length)
        {
            this.leftIndex = this.leftCarousel.Length - 1;
        }
        // Right carousel follows the same drag, ease and swipe rules, with a step of a tenth of
        // the width.
        if (this.mouseDownOnRight && now > this.lastTouch + 0.25f)
        {
            this.rightOffset = this.rightOffset - 3f * scrollDelta;
        }
        else
        {
            this.rightOffset = Mathf.SmoothDamp(this.rightOffset, -this.rightIndex * width * rightScale * rightSpacing, ref scrollVelocity, 0.03f);
        }
        if (this.mouseDownOnRight)
        {
            if (mouseButtonUp)
            {
                if (mousePosition.y - this.mouseDownPos.y >= Screen.height * 0.03f)
                {
                    this.rightOffset = this.rightOffset + width * rightScale * rightSpacing * 0.75f;
                }
                else if (mousePosition.y - this.mouseDownPos.y <= -Screen.height * 0.03f)
                {
                    this.rightOffset = this.rightOffset - width * rightScale * rightSpacing * 0.75f;
                }
            }
        }
        // Example: width 1000 gives a step of 100, so an offset of -260 rounds to rightIndex 3.
        nearestIndex = Mathf.RoundToInt(-this.rightOffset / (width * rightScale * rightSpacing));
        this.rightIndex = nearestIndex;
        if (this.rightIndex < 0)
        {
            this.rightIndex = 0;
        }
        else if (this.rightIndex >= this.rightCarousel.Length)
        {
            this.rightIndex = this.rightCarousel.Length - 1;
        }
        int itemCost = 0;
        int itemCap = 0;
        bool isCashItem = false;
        int itemCount = 0;
        if (this.menuMode > 0)
        {
            // The popup reads cost, cap, cash status and owned count once. The release handling
            // below reuses these values.
            itemCost = StaticFunctions.GetItemCost(this.selectedItem);
            itemCap = StaticFunctions.GetItemCap(this.selectedItem);
            isCashItem = StaticFunctions.IsCashItem(this.selectedItem);
            itemCount = this.main.GetItemCount(this.selectedItem);
            GUI.color = new Color(1f, 1f, 1f, 1f);
            // Popup scale, 67% of the width. The release hit test below reuses it, so it must keep
            // this value until then.
            size = width * 0.67f;
            GUI.DrawTexture(new Rect((popupX - 0.5f * popupSize) * width, popupY * height - 0.5f * popupSize * width, popupSize * width, popupSize * width), this.popupMenuBkg);
            GUI.DrawTexture(new Rect(width / 2f - size * 0.725f, height / 2f - size * 0.33f, size * 0.35f, size * 0.35f), this.itemImage);
            Rect textRect = new Rect(width / 2f - size * 0.38f, height / 2f - size * 0.3f + size * 0.02f, size * 0.8f, size * 0.15f);
            string itemName = StaticFunctions.GetItemName(this.selectedItem);
            if (itemCap > 1 && this.menuMode < 4)
            {
                // Capped items show the owned count as "name (2/3)", except on the free-coins
                // panel.
                itemName = "" + itemName + " (" + itemCount + "/" + itemCap + ")";
            }
            GUIStyle nameStyle = this.textStyle;
            if (width >= 600f)
            {
                nameStyle = this.textStyleBig;
            }
            GUI.color = new Color(0f, 0f, 0f, 1f);
            GUI.Label(textRect, itemName, nameStyle);
            textRect = new Rect(width / 2f - size * 0.4f, height / 2f - size * 0.18f, size * 0.88f, size * 0.26f);
            string itemDesc = StaticFunctions.GetItemDesc(this.selectedItem);
            GUI.color = new Color(0f, 0.25f, 0.5f, 1f);
            if (width < 600f)
            {
                GUI.Label(textRect, itemDesc, this.textStyle);
            }
            else
            {
                GUI.Label(textRect, itemDesc, this.textStyleBig);
            }
            GUI.color = new Color(1f, 1f, 1f, 1f);
            // Modes 1 to 3 have one action button, drawn larger and shifted up and left while
            // pressed.
            if (this.menuMode < 4)
            {
                if (this.mouseDownOnButton)
                {
                    GUI.DrawTexture(new Rect(width / 2f - size * 0.35f - size * 0.085f - size * 0.05f, height / 2f + size * 0.04f + size * 0.02f - size * 0.015f, size * 1f, size * 0.7f), this.menuButton);
                }
                else
                {
                    GUI.DrawTexture(new Rect(width / 2f - size * 0.35f - size * 0.085f, height / 2f + size * 0.04f + size * 0.02f, size * 0.9f, size * 0.6f), this.menuButton);
                }
            }
            else
            {
                // Free-coins panel: a button flag set by a press on an earlier pass is handled
                // here. It opens the offer wall through TapjoyPlugin, or the Facebook or Twitter
                // URL from main, and then returns to mode 0.
                PlayerData activePlayerData = ProfileManager.GetActivePlayerData();
                if (this.freeButton1On)
                {
                    TapjoyPlugin.showOffers();
                    this.SetMenuMode(0);
                    this.freeButton1On = false;
                }
                else if (this.freeButton2On)
                {
                    Application.OpenURL(this.main.GetFacebookURL());
                    // The Facebook and Twitter rewards are granted once per profile. The profile
                    // flag is set, the achievement is shown, the reward is added to the coins, and
                    // the profile is saved.
                    if (activePlayerData != null && !activePlayerData.PlayerGetFacebookExtraCoins())
                    {
                        activePlayerData.PlayerSetFacebookExtraCoins(true);
                        this.messageSystem.AddAchievement(Achievement.FacebookCoins);
                        // Adds the reward to main.playerScore, then copies the new total into the
                        // profile's score.
                        activePlayerData.playerScore = this.main.playerScore += (int)StaticFunctions.GetAchievementReward(Achievement.FacebookCoins);
                        ProfileManager.SaveActiveProfile();
                    }
                    this.freeButton2On = false;
                    this.SetMenuMode(0);
                }
                else if (this.freeButton3On)
                {
                    Application.OpenURL(this.main.GetTwitterURL());
                    if (activePlayerData != null && !activePlayerData.PlayerGetTwitterExtraCoins())
                    {
                        activePlayerData.PlayerSetTwitterExtraCoins(true);
                        this.messageSystem.AddAchievement(Achievement.TwitterCoins);
                        activePlayerData.playerScore = this.main.playerScore += (int)StaticFunctions.GetAchievementReward(Achievement.TwitterCoins);
                        ProfileManager.SaveActiveProfile();
                    }
                    this.freeButton3On = false;
                    this.SetMenuMode(0);
                }
                // Arrays list the three buttons in order offer wall, Facebook, Twitter, matching
                // freeButton1On to freeButton3On.
                float[] offerButtonPositions = new float[] { offerButton1X, offerButton2X, offerButton3X };
                Texture2D[] offerButtonTextures = new Texture2D[] { this.offerWallButtonTexture, this.facebookButtonTexture, this.twitterButtonTexture };
                bool offerPressed = false;
                for (int offer = 0; offer < offerButtonPositions.Length; offer++)
                {
                    float buttonX = offerButtonPositions[offer];
                    float buttonSize = offerButtonSize;
                    Texture2D buttonTexture = offerButtonTextures[offer];
                    // Only a pass with a press sets a flag, and the pressed button is drawn 1.3
                    // times larger on that pass.
                    if (mouseButtonDown)
                    {
                        offerPressed = WELRETECInput.IsMouseInRectangle(buttonX, offerButtonY, buttonSize, offerButtonAspect, width, height);
                        if (offerPressed)
                        {
                            this.lastTapOnOffer = Time.time;
                            if (offer == 0)
                            {
                                this.freeButton1On = offerPressed;
                            }
                            else if (offer == 1)
                            {
                                this.freeButton2On = offerPressed;
                            }
                            else if (offer == 2)
                            {
                                this.freeButton3On = offerPressed;
                            }
                        }
                    }
                    if (offerPressed)
                    {
                        buttonSize = buttonSize * 1.3f;
                    }
                    if (buttonTexture != null)
                    {
                        PYXGUI.DrawCenteredTexture(buttonX, offerButtonY, buttonSize, offerButtonAspect, width, height, buttonTexture);
                    }
                    else
                    {
                        PYXGUI.DrawTestRectangles(buttonX, offerButtonY, buttonSize, offerButtonAspect, width, height);
                    }
                }
            }
            Color textColor = new Color(0f, 0.25f, 0.5f, 1f);
            Color whiteColor = new Color(1f, 1f, 1f, 1f);
            if (width < 600f)
            {
                GUI.color = textColor;
                // The buy label appears only in mode 1 when the player owns fewer than the cap and
                // has enough coins. Coin items add a price tag and coin icon, while cash items
                // show only the label. Otherwise modes 1 to 3 show accept_btn, or
                // shop_buy_not_coins in mode 3.
                if (this.menuMode == 1 && itemCount < itemCap && this.main.playerScore >= itemCost)
                {
                    if (isCashItem)
                    {
                        GUI.Label(new Rect(width / 2f - size * 0.21f, height / 2f + size * 0.05f + size * 0.02f, size * 0.33f, size * 0.165f), TextManager.GetText("shop_buy"), this.textStyle);
                    }
                    else
                    {
                        GUI.color = whiteColor;
                        GUI.DrawTexture(new Rect(width / 2f + size * 0.28f - size * 0.175f, height / 2f + size * 0.068f, size * 0.32f, size * 0.18f), this.redLabelIcon);
                        GUI.color = textColor;
                        GUI.Label(new Rect(width / 2f - size * 0.21f - size * 0.085f, height / 2f + size * 0.05f + size * 0.02f, size * 0.33f, size * 0.165f), TextManager.GetText("shop_buy"), this.textStyle);
                        GUI.color = new Color(1f, 1f, 1f, 1f);
                        GUI.Label(new Rect(width / 2f + size * 0.28f - size * 0.18f, height / 2f + size * 0.065f + size * 0.03f, size * 0.27f, size * 0.12f), "" + itemCost, this.textStyle);
                    }
                    GUI.color = new Color(1f, 1f, 1f, 1f);
                    if (!isCashItem)
                    {
                        GUI.DrawTexture(new Rect(width / 2f + size * 0.3f, height / 2f + size * 0.08f, size * 0.12f, size * 0.12f), this.coinsIcon);
                    }
                }
                else if (this.menuMode < 4)
                {
                    savedColor = GUI.color;
                    string buttonText = TextManager.GetText("accept_btn");
                    if (this.menuMode == 3)
                    {
                        buttonText = TextManager.GetText("shop_buy_not_coins");
                    }
                    GUI.Label(new Rect(width / 2f - size * 0.41f, height / 2f + size * 0.05f + size * 0.02f, size * 0.85f, size * 0.165f), buttonText, this.textStyle);
                    GUI.color = savedColor;
                }
            }
            else
            {
                // Same labels as above, drawn with textStyleBig for screens 600 pixels or wider.
                GUI.color = textColor;
                if (this.menuMode == 1 && itemCount < itemCap && this.main.playerScore >= itemCost)
                {
                    if (isCashItem)
                    {
                        GUI.Label(new Rect(width / 2f - size * 0.21f, height / 2f + size * 0.05f + size * 0.02f, size * 0.33f, size * 0.165f), TextManager.GetText("shop_buy"), this.textStyleBig);
                    }
                    else
                    {
                        GUI.color = whiteColor;
                        GUI.DrawTexture(new Rect(width / 2f + size * 0.28f - size * 0.175f, height / 2f + size * 0.068f, size * 0.32f, size * 0.18f), this.redLabelIcon);
                        GUI.color = textColor;
                        GUI.Label(new Rect(width / 2f - size * 0.21f - size * 0.085f, height / 2f + size * 0.05f + size * 0.02f, size * 0.33f, size * 0.165f), TextManager.GetText("shop_buy"), this.textStyleBig);
                        GUI.color = new Color(1f, 1f, 1f, 1f);
                        GUI.Label(new Rect(width / 2f + size * 0.28f - size * 0.18f, height / 2f + size * 0.065f + size * 0.03f, size * 0.27f, size * 0.12f), "" + itemCost, this.textStyleBig);
                    }
                    GUI.color = new Color(1f, 1f, 1f, 1f);
                    if (!isCashItem)
                    {
                        GUI.DrawTexture(new Rect(width / 2f + size * 0.3f, height / 2f + size * 0.08f, size * 0.12f, size * 0.12f), this.coinsIcon);
                    }
                }
                else if (this.menuMode < 4)
                {
                    savedColor = GUI.color;
                    string buttonText = TextManager.GetText("accept_btn");
                    if (this.menuMode == 3)
                    {
                        buttonText = TextManager.GetText("shop_buy_not_coins");
                    }
                    GUI.Label(new Rect(width / 2f - size * 0.41f, height / 2f + size * 0.05f + size * 0.02f, size * 0.85f, size * 0.165f), buttonText, this.textStyleBig);
                    GUI.color = savedColor;
                }
            }
            // A press inside this screen-fraction rectangle arms the action button; the release
            // must then fall inside the pixel rectangle checked below.
            if (mouseButtonDown && WELRETECInput.IsMouseInRectangle(0.58f, 0.65f, 0.45f, 0.4f, width, height))
            {
                this.mouseDownOnButton = true;
            }
            if (mouseButtonDown)
            {
                // Each press pass decides again whether the press began on the close button.
                this.mouseDownOnClose = WELRETECInput.IsMouseInRectangle(closeX, closeY, closeSize, 1f, width, height);
            }
            float closeDrawSize = closeSize;
            if (this.mouseDownOnClose && WELRETECInput.IsMouseInRectangle(closeX, closeY, closeSize, 1f, width, height))
            {
                closeDrawSize = closeDrawSize * 1.5f;
            }
            GUI.color = new Color(1f, 1f, 1f, 1f);
            // The close button's height uses width units, like its width, so it stays square on
            // any aspect ratio.
            GUI.DrawTexture(new Rect(closeX * width - closeDrawSize / 2f * width, closeY * height - closeDrawSize / 2f * width, closeDrawSize * width, closeDrawSize * width), Localization.GetTextureByLanguageAndDevice("btClose0", true));
        }
        // The bottom-right corner is the back control: right of 90% of the width and within 15% of
        // the width from the bottom.
        if (mouseButtonDown && mousePosition.x > width * 0.9f && mousePosition.y > height - width * 0.15f)
        {
            this.mouseDownOnBack = true;
        }
        // Every release ends by clearing buttonIndex and all press flags, whether or not it
        // triggered anything.
        if (mouseButtonUp)
        {
            if (this.menuMode > 0)
            {
                // Release hit test for the action button, in pixels: x from width/2 - 0.205 * size
                // across 0.6 * size, and y from height/2 + 0.06 * size down 0.6 * size. It counts
                // only if the press also began on the button.
                bool onButton = this.mouseDownOnButton;
                if (onButton)
                {
                    onButton = mousePosition.x > width / 2f - size * 0.12f - size * 0.085f;
                }
                if (onButton)
                {
                    onButton = mousePosition.x < width / 2f - size * 0.12f - size * 0.085f + size * 0.6f;
                }
                if (onButton)
                {
                    onButton = mousePosition.y > height / 2f + size * 0.04f + size * 0.02f;
                }
                if (onButton)
                {
                    onButton = mousePosition.y < height / 2f + size * 0.04f + size * 0.02f + size * 0.6f;
                }
                Debug.Log("IsCashItem:" + StaticFunctions.IsCashItem(this.selectedItem) + " menuMode:" + this.menuMode + " condition:" + onButton);
                // A release closes the popup in modes 2 and 3, in mode 1 when the item cannot be
                // bought, or when it lands on the close button. The 0.5-second guard after
                // lastPopup keeps the release that opened the popup from closing it. In mode 4
                // only the close button closes.
                if (this.menuMode == 2 || this.menuMode == 3 || (this.menuMode == 1 && (this.main.playerScore < itemCost && !isCashItem || itemCount >= itemCap)) || WELRETECInput.IsMouseInRectangle(closeX, closeY, closeSize, 1f, width, height))
                {
                    if (now > this.lastPopup + 0.5f)
                    {
                        this.audio.PlayOneShot(this.swishSound);
                        this.SetMenuMode(0);
                    }
                }
                else if (this.menuMode < 4 && onButton)
                {
                    // A release on the action button buys. Cash items are logged with FlurryPlugin
                    // and sent to the store through RequestBuy. Coin items are paid for, added and
                    // saved at once. The popup then returns to mode 0.
                    if (StaticFunctions.IsCashItem(this.selectedItem))
                    {
                        FlurryPlugin.playerBuyWithRealMoney(this.selectedItem.ToString());
                        this.RequestBuy(this.selectedItem);
                    }
                    else
                    {
                        int price = StaticFunctions.GetItemCost(this.selectedItem);
                        FlurryPlugin.playerBuyWithGameMoney((float)price, this.selectedItem.ToString());
                        // In mode 1, reaching this branch already means the close test above found
                        // enough coins and a count below the cap.
                        this.main.playerScore = this.main.playerScore - price;
                        this.main.AddItem(this.selectedItem);
                        this.main.Save();
                    }
                    this.SetMenuMode(0);
                }
            }
            else if (this.mouseDownOnBack && mousePosition.x > width * 0.9f && mousePosition.y > height - width * 0.15f)
            {
                // With no popup open, a release in the corner after a press there leaves the shop.
                this.Back();
            }
            this.buttonIndex = -1;
            this.mouseDownOnLeft = false;
            this.mouseDownOnRight = false;
            this.mouseDownOnHelp = false;
            this.mouseDownOnButton = false;
            this.mouseDownOnBack = false;
            this.mouseDownOnClose = false;
            this.freeButton1On = false;
            this.freeButton2On = false;
            this.freeButton3On = false;
        }
    }

    /// <summary>
    /// Picks the scene to return to and loads the interlude scene. Calls made while a level is
    /// already loading are ignored, so repeated back presses load only once. An empty
    /// previousLevelName falls back to MainMenu_iOS; any other value, including NewMapScreen, is
    /// used as it stands.
    /// </summary>
    public virtual void Back()
    {
        if (!Application.isLoadingLevel)
        {
            if (this.main.previousLevelName == string.Empty)
            {
                this.main.targetLevelName = "MainMenu_iOS";
            }
            else if (this.main.previousLevelName == "NewMapScreen")
            {
                this.main.targetLevelName = this.main.previousLevelName;
            }
            else
            {
                this.main.targetLevelName = this.main.previousLevelName;
            }

            WELRETECApplication.LoadLevel("InterludeAndMemoryScreen");
        }
    }

    /// <summary>
    /// The single place that changes menuMode. It tints the camera background (full skyColor in
    /// mode 0, a quarter of it in modes 1 to 4, unchanged for other values) and enables the page
    /// border's back button only in mode 0.
    /// </summary>
    public virtual void SetMenuMode(int mode)
    {
        switch (mode)
        {
            case 0:
            {
                Camera.mainCamera.backgroundColor = this.skyColor;
                break;
            }
            case 1:
            case 2:
            case 3:
            case 4:
            {
                Camera.mainCamera.backgroundColor = this.skyColor * 0.25f;
                break;
            }
        }
        this.menuMode = mode;
        // Without a PageBorders object, only the mode and camera colour change.
        PageBorders pageBorder = PageBorders.GetPageBorders();
        if (pageBorder != null)
        {
            if (this.menuMode == 0)
            {
                pageBorder.SetEnableBackButton(true);
            }
            else
            {
                pageBorder.SetEnableBackButton(false);
            }
        }
    }

    /// <summary>
    /// Opens a popup for item, from the plain shop only. The swish plays even when the 0.5-second
    /// guard after lastFlip then keeps the popup closed. RemoveAdds2 opens the free-coins panel
    /// (mode 4); every other item opens a buy confirmation (mode 1).
    /// </summary>
    public virtual void BuyItem(ShopItem item, Texture2D img)
    {
        if (this.menuMode == 0)
        {
            this.audio.PlayOneShot(this.swishSound);
            this.selectedItem = item;
            if (!(Time.time <= this.lastFlip + 0.5f))
            {
                this.lastPopup = Time.time;
                if (this.selectedItem != ShopItem.RemoveAdds2)
                {
                    this.SetMenuMode(1);
                }
                else
                {
                    this.SetMenuMode(4);
                }
                // The popup shows img, the icon the caller drew for this item.
                this.itemImage = img;
            }
        }
    }

    /// <summary>
    /// Works like BuyItem but always opens mode 3, the information popup used for disabled carousel
    /// items.
    /// </summary>
    public virtual void ShowItemInformation(ShopItem item, Texture2D img)
    {
        if (this.menuMode == 0)
        {
            this.audio.PlayOneShot(this.swishSound);
            this.selectedItem = item;
            if (!(Time.time <= this.lastFlip + 0.5f))
            {
                this.lastPopup = Time.time;
                this.SetMenuMode(3);
                this.itemImage = img;
            }
        }
    }

    /// <summary>
    /// Starts a real-money purchase. The product ID is chosen with isIOS passed as false, so from
    /// the ANDROID_ constants, and by the tablet and premium flags. In test mode the purchase is
    /// reported as successful at once; otherwise ShopAPIS.buyItem starts it and the result arrives
    /// later through CheckIfPendingItem.
    /// </summary>
    public virtual void RequestBuy(ShopItem item)
    {
        ((Component)this).audio.PlayOneShot(this.swishSound);
        if (this.main != null)
        {
            string productID = ShopHUD.ShopItem2ProductID(item, this.main.isTablet, this.main.isPremium, false);
            if (!this.main.isTest)
            {
                if (this.shop != null)
                {
                    this.shop.buyItem(productID, this.main.isTablet, this.main.isPremium);
                }
            }
            else
            {
                Debug.Log("---->selectedItem (" + item + ", " + this.main.isTablet + ", " + this.main.isPremium + "):" + productID);
                this.NotifyPurchase(productID, true);
            }
        }
    }

    /// <summary>
    /// Called at the start of every OnGUI pass. When the store reports a finished purchase, its
    /// product ID from getLastBought goes to NotifyPurchase as a success.
    /// </summary>
    private void CheckIfPendingItem()
    {
        if (this.shop.isPendingItem())
        {
            string lastBought = this.shop.getLastBought();
            this.NotifyPurchase(lastBought, true);
        }
    }

    /// <summary>
    /// Maps an item to a store product ID by platform (isIOS), device (isIPAD, which means tablet
    /// on Android) and catalogue (isPremium). Items not sold in the chosen catalogue return
    /// string.Empty, for example DeathTouch in a free catalogue or LevelPack1 in a premium one.
    /// </summary>
    public static string ShopItem2ProductID(ShopItem item, bool isIPAD, bool isPremium, bool isIOS)
    {
        string productID = string.Empty;
        if (isIOS)
        {
            // iOS: iPad IDs first, then iPhone IDs, each split into premium and free catalogues.
            if (isIPAD)
            {
                if (isPremium)
                {
                    if (item == ShopItem.ExtraTime)
                    {
                        productID = NEW_IOS_PREMIUM_IPAD_EXTRA_TIME;
                    }
                    else if (item == ShopItem.SkipLevel)
                    {
                        productID = NEW_IOS_PREMIUM_IPAD_SKIP_LEVEL;
                    }
                    else if (item == ShopItem.DeathTouch)
                    {
                        productID = NEW_IOS_PREMIUM_IPAD_KILL_ENEMY;
                    }
                    else if (item == ShopItem.Bag1000)
                    {
                        productID = NEW_IOS_PREMIUM_IPAD_1000_PACK;
                    }
                    else if (item == ShopItem.Bag2500)
                    {
                        productID = NEW_IOS_PREMIUM_IPAD_2500_PACK;
                    }
                    else if (item == ShopItem.Bag5000)
                    {
                        productID = NEW_IOS_PREMIUM_IPAD_5000_PACK;
                    }
                }
                else
                {
                    // Free catalogue: level packs, coin bags, skip, remove ads and full version.
                    if (item == ShopItem.LevelPack1)
                    {
                        productID = NEW_IOS_FREE_IPAD_LEVEL_1_PACK;
                    }
                    else if (item == ShopItem.LevelPack2)
                    {
                        productID = NEW_IOS_FREE_IPAD_LEVEL_2_PACK;
                    }
                    else if (item == ShopItem.LevelPack3)
                    {
                        productID = NEW_IOS_FREE_IPAD_LEVEL_3_PACK;
                    }
                    else if (item == ShopItem.LevelPack4)
                    {
                        productID = NEW_IOS_FREE_IPAD_LEVEL_4_PACK;
                    }
                    else if (item == ShopItem.LevelPack5)
                    {
                        productID = NEW_IOS_FREE_IPAD_LEVEL_5_PACK;
                    }
                    else if (item == ShopItem.Bag1000)
                    {
                        productID = NEW_IOS_FREE_IPAD_1000_PACK;
                    }
                    else if (item == ShopItem.Bag2500)
                    {
                        productID = NEW_IOS_FREE_IPAD_2500_PACK;
                    }
                    else if (item == ShopItem.Bag5000)
                    {
                        productID = NEW_IOS_FREE_IPAD_5000_PACK;
                    }
                    else if (item == ShopItem.SkipLevel)
                    {
                        productID = NEW_IOS_FREE_IPAD_SKIP_PACK;
                    }
                    else if (item == ShopItem.RemoveAdds)
                    {
                        productID = NEW_IOS_FREE_IPAD_SKIP_PACK;
                    }
                    else if (item == ShopItem.FullVersion)
                    {
                        productID = NEW_IOS_FREE_IPAD_FULL_PACK;
                    }
                }
            }
            else if (isPremium)
            {
                // Premium iPhone catalogue: extra time, skip level, death touch and the three coin
                // bags.
                if (item == ShopItem.ExtraTime)
                {
                    productID = NEW_IOS_PREMIUM_IPHONE_EXTRA_TIME;
                }
                else if (item == ShopItem.SkipLevel)
                {
                    productID = NEW_IOS_PREMIUM_IPHONE_SKIP_LEVEL;
                }
                else if (item == ShopItem.DeathTouch)
                {
                    productID = NEW_IOS_PREMIUM_IPHONE_KILL_ENEMY;
                }
                else if (item == ShopItem.Bag1000)
                {
                    productID = NEW_IOS_PREMIUM_IPHONE_1000_PACK;
                }
                else if (item == ShopItem.Bag2500)
                {
                    productID = NEW_IOS_PREMIUM_IPHONE_2500_PACK;
                }
                else if (item == ShopItem.Bag5000)
                {
                    productID = NEW_IOS_PREMIUM_IPHONE_5000_PACK;
                }
            }
            else
            {
                if (item == ShopItem.LevelPack1)
                {
                    productID = NEW_IOS_FREE_IPHONE_LEVEL_1_PACK;
                }
                else if (item == ShopItem.LevelPack2)
                {
                    productID = NEW_IOS_FREE_IPHONE_LEVEL_2_PACK;
                }
                else if (item == ShopItem.LevelPack3)
                {
                    productID = NEW_IOS_FREE_IPHONE_LEVEL_3_PACK;
                }
                else if (item == ShopItem.LevelPack4)
                {
                    productID = NEW_IOS_FREE_IPHONE_LEVEL_4_PACK;
                }
                else if (item == ShopItem.LevelPack5)
                {
                    productID = NEW_IOS_FREE_IPHONE_LEVEL_5_PACK;
                }
                else if (item == ShopItem.Bag1000)
                {
                    productID = NEW_IOS_FREE_IPHONE_1000_PACK;
                }
                else if (item == ShopItem.Bag2500)
                {
                    productID = NEW_IOS_FREE_IPHONE_2500_PACK;
                }
                else if (item == ShopItem.Bag5000)
                {
                    productID = NEW_IOS_FREE_IPHONE_5000_PACK;
                }
                else if (item == ShopItem.SkipLevel)
                {
                    productID = NEW_IOS_FREE_IPHONE_SKIP_PACK;
                }
                else if (item == ShopItem.RemoveAdds)
                {
                    productID = NEW_IOS_FREE_IPHONE_SKIP_PACK;
                }
                else if (item == ShopItem.FullVersion)
                {
                    productID = NEW_IOS_FREE_IPHONE_FULL_PACK;
                }
            }
        }
        else if (isIPAD)
        {
            // Android tablet branch, with the same catalogue split as on iOS.
            if (isPremium)
            {
                if (item == ShopItem.ExtraTime)
                {
                    productID = ANDROID_PREMIUM_TABLET_EXTRA_TIME;
                }
                else if (item == ShopItem.SkipLevel)
                {
                    productID = ANDROID_PREMIUM_TABLET_SKIP_LEVEL;
                }
                else if (item == ShopItem.DeathTouch)
                {
                    productID = ANDROID_PREMIUM_TABLET_KILL_ENEMY;
                }
                else if (item == ShopItem.Bag1000)
                {
                    productID = ANDROID_PREMIUM_TABLET_1000_PACK;
                }
                else if (item == ShopItem.Bag2500)
                {
                    productID = ANDROID_PREMIUM_TABLET_2500_PACK;
                }
                else if (item == ShopItem.Bag5000)
                {
                    productID = ANDROID_PREMIUM_TABLET_5000_PACK;
                }
            }
            else
            {
                if (item == ShopItem.LevelPack1)
                {
                    productID = ANDROID_FREE_TABLET_LEVEL_1_PACK;
                }
                else if (item == ShopItem.LevelPack2)
                {
                    productID = ANDROID_FREE_TABLET_LEVEL_2_PACK;
                }
                else if (item == ShopItem.LevelPack3)
                {
                    productID = ANDROID_FREE_TABLET_LEVEL_3_PACK;
                }
                else if (item == ShopItem.LevelPack4)
                {
                    productID = ANDROID_FREE_TABLET_LEVEL_4_PACK;
                }
                else if (item == ShopItem.LevelPack5)
                {
                    productID = ANDROID_FREE_TABLET_LEVEL_5_PACK;
                }
                else if (item == ShopItem.Bag1000)
                {
                    productID = ANDROID_FREE_TABLET_1000_PACK;
                }
                else if (item == ShopItem.Bag2500)
                {
                    productID = ANDROID_FREE_TABLET_2500_PACK;
                }
                else if (item == ShopItem.Bag5000)
                {
                    productID = ANDROID_FREE_TABLET_5000_PACK;
                }
                else if (item == ShopItem.SkipLevel)
                {
                    productID = ANDROID_FREE_TABLET_SKIP_PACK;
                }
                else if (item == ShopItem.RemoveAdds)
                {
                    productID = ANDROID_FREE_TABLET_SKIP_PACK;
                }
                else if (item == ShopItem.FullVersion)
                {
                    productID = ANDROID_FREE_TABLET_FULL_PACK;
                }
            }
        }
        else if (isPremium)
        {
            // Android phone branch, used when isIOS and isIPAD are both false.
            if (item == ShopItem.ExtraTime)
            {
                productID = ANDROID_PREMIUM_MOBILE_EXTRA_TIME;
            }
            else if (item == ShopItem.SkipLevel)
            {
                productID = ANDROID_PREMIUM_MOBILE_SKIP_LEVEL;
            }
            else if (item == ShopItem.DeathTouch)
            {
                productID = ANDROID_PREMIUM_MOBILE_KILL_ENEMY;
            }
            else if (item == ShopItem.Bag1000)
            {
                productID = ANDROID_PREMIUM_MOBILE_1000_PACK;
            }
            else if (item == ShopItem.Bag2500)
            {
                productID = ANDROID_PREMIUM_MOBILE_2500_PACK;
            }
            else if (item == ShopItem.Bag5000)
            {
                productID = ANDROID_PREMIUM_MOBILE_5000_PACK;
            }
        }
        else
        {
            if (item == ShopItem.LevelPack1)
            {
                productID = ANDROID_FREE_MOBILE_LEVEL_1_PACK;
            }
            else if (item == ShopItem.LevelPack2)
            {
                productID = ANDROID_FREE_MOBILE_LEVEL_2_PACK;
            }
            else if (item == ShopItem.LevelPack3)
            {
                productID = ANDROID_FREE_MOBILE_LEVEL_3_PACK;
            }
            else if (item == ShopItem.LevelPack4)
            {
                productID = ANDROID_FREE_MOBILE_LEVEL_4_PACK;
            }
            else if (item == ShopItem.LevelPack5)
            {
                productID = ANDROID_FREE_MOBILE_LEVEL_5_PACK;
            }
            else if (item == ShopItem.Bag1000)
            {
                productID = ANDROID_FREE_MOBILE_1000_PACK;
            }
            else if (item == ShopItem.Bag2500)
            {
                productID = ANDROID_FREE_MOBILE_2500_PACK;
            }
            else if (item == ShopItem.Bag5000)
            {
                productID = ANDROID_FREE_MOBILE_5000_PACK;
            }
            else if (item == ShopItem.SkipLevel)
            {
                productID = ANDROID_FREE_MOBILE_SKIP_PACK;
            }
            else if (item == ShopItem.RemoveAdds)
            {
                productID = ANDROID_FREE_MOBILE_SKIP_PACK;
            }
            else if (item == ShopItem.FullVersion)
            {
                productID = ANDROID_FREE_MOBILE_FULL_PACK;
            }
        }
        return productID;
    }

    /// <summary>
    /// Reverse lookup: compares productID with the constants in turn by exact, case-sensitive
    /// equality, and an ID that matches none, including an empty one, gives ShopItem.None. Several
    /// IDs give the same item. For example, ANDROID_FREE_MOBILE_1000_PACK and
    /// NEW_IOS_FREE_IPAD_1000_PACK both give Bag1000, so the platform and catalogue are not
    /// recoverable from the result.
    /// </summary>
    public static ShopItem productID2ShopItem(string productID)
    {
        ShopItem shopItem = ShopItem.None;
        if (productID == ANDROID_FREE_MOBILE_LEVEL_1_PACK)
        {
            shopItem = ShopItem.LevelPack1;
        }
        else if (productID == ANDROID_FREE_MOBILE_LEVEL_2_PACK)
        {
            shopItem = ShopItem.LevelPack2;
        }
        else if (productID == ANDROID_FREE_MOBILE_LEVEL_3_PACK)
        {
            shopItem = ShopItem.LevelPack3;
        }
        else if (productID == ANDROID_FREE_MOBILE_LEVEL_4_PACK)
        {
            shopItem = ShopItem.LevelPack4;
        }
        else if (productID == ANDROID_FREE_MOBILE_LEVEL_5_PACK)
        {
            shopItem = ShopItem.LevelPack5;
        }
        else if (productID == ANDROID_FREE_MOBILE_1000_PACK)
        {
            shopItem = ShopItem.Bag1000;
        }
        else if (productID == ANDROID_FREE_MOBILE_2500_PACK)
        {
            shopItem = ShopItem.Bag2500;
        }
        else if (productID == ANDROID_FREE_MOBILE_5000_PACK)
        {
            shopItem = ShopItem.Bag5000;
        }
        else if (productID == ANDROID_FREE_MOBILE_SKIP_PACK)
        {
            shopItem = ShopItem.RemoveAdds;
        }
        else if (productID == ANDROID_FREE_MOBILE_FULL_PACK)
        {
            shopItem = ShopItem.FullVersion;
        }
        else if (productID == ANDROID_PREMIUM_MOBILE_EXTRA_TIME)
        {
            shopItem = ShopItem.ExtraTime;
        }
        else if (productID == ANDROID_PREMIUM_MOBILE_SKIP_LEVEL)
        {
            shopItem = ShopItem.SkipLevel;
        }
        else if (productID == ANDROID_PREMIUM_MOBILE_KILL_ENEMY)
        {
            shopItem = ShopItem.DeathTouch;
        }
        else if (productID == ANDROID_FREE_TABLET_LEVEL_1_PACK)
        {
            shopItem = ShopItem.LevelPack1;
        }
        else if (productID == ANDROID_FREE_TABLET_LEVEL_2_PACK)
        {
            shopItem = ShopItem.LevelPack2;
        }
        else if (productID == ANDROID_FREE_TABLET_LEVEL_3_PACK)
        {
            shopItem = ShopItem.LevelPack3;
        }
        else if (productID == ANDROID_FREE_TABLET_LEVEL_4_PACK)
        {
            shopItem = ShopItem.LevelPack4;
        }
        else if (productID == ANDROID_FREE_TABLET_LEVEL_5_PACK)
        {
            shopItem = ShopItem.LevelPack5;
        }
        else if (productID == ANDROID_FREE_TABLET_1000_PACK)
        {
            shopItem = ShopItem.Bag1000;
        }
        else if (productID == ANDROID_FREE_TABLET_2500_PACK)
        {
            shopItem = ShopItem.Bag2500;
        }
        else if (productID == ANDROID_FREE_TABLET_5000_PACK)
        {
            shopItem = ShopItem.Bag5000;
        }
        else if (productID == ANDROID_FREE_TABLET_SKIP_PACK)
        {
            shopItem = ShopItem.RemoveAdds;
        }
        else if (productID == ANDROID_FREE_TABLET_FULL_PACK)
        {
            shopItem = ShopItem.FullVersion;
        }
        else if (productID == ANDROID_PREMIUM_TABLET_EXTRA_TIME)
        {
            shopItem = ShopItem.ExtraTime;
        }
        else if (productID == ANDROID_PREMIUM_TABLET_SKIP_LEVEL)
        {
            shopItem = ShopItem.SkipLevel;
        }
        else if (productID == ANDROID_PREMIUM_TABLET_KILL_ENEMY)
        {
            shopItem = ShopItem.DeathTouch;
        }
        else if (productID == ANDROID_PREMIUM_TABLET_1000_PACK)
        {
            shopItem = ShopItem.Bag1000;
        }
        else if (productID == ANDROID_PREMIUM_TABLET_2500_PACK)
        {
            shopItem = ShopItem.Bag2500;
        }
        else if (productID == ANDROID_PREMIUM_TABLET_5000_PACK)
        {
            shopItem = ShopItem.Bag5000;
        }
        else if (productID == NEW_IOS_FREE_IPHONE_LEVEL_1_PACK)
        {
            shopItem = ShopItem.LevelPack1;
        }
        else if (productID == NEW_IOS_FREE_IPHONE_LEVEL_2_PACK)
        {
            shopItem = ShopItem.LevelPack2;
        }
        else if (productID == NEW_IOS_FREE_IPHONE_LEVEL_3_PACK)
        {
            shopItem = ShopItem.LevelPack3;
        }
        else if (productID == NEW_IOS_FREE_IPHONE_LEVEL_4_PACK)
        {
            shopItem = ShopItem.LevelPack4;
        }
        else if (productID == NEW_IOS_FREE_IPHONE_LEVEL_5_PACK)
        {
            shopItem = ShopItem.LevelPack5;
        }
        else if (productID == NEW_IOS_FREE_IPHONE_1000_PACK)
        {
            shopItem = ShopItem.Bag1000;
        }
        else if (productID == NEW_IOS_FREE_IPHONE_2500_PACK)
        {
            shopItem = ShopItem.Bag2500;
        }
        else if (productID == NEW_IOS_FREE_IPHONE_5000_PACK)
        {
            shopItem = ShopItem.Bag5000;
        }
        else if (productID == NEW_IOS_FREE_IPHONE_SKIP_PACK)
        {
            shopItem = ShopItem.RemoveAdds;
        }
        else if (productID == NEW_IOS_FREE_IPHONE_FULL_PACK)
        {
            shopItem = ShopItem.FullVersion;
        }
        else if (productID == NEW_IOS_PREMIUM_IPHONE_EXTRA_TIME)
        {
            shopItem = ShopItem.ExtraTime;
        }
        else if (productID == NEW_IOS_PREMIUM_IPHONE_SKIP_LEVEL)
        {
            shopItem = ShopItem.SkipLevel;
        }
        else if (productID == NEW_IOS_PREMIUM_IPHONE_KILL_ENEMY)
        {
            shopItem = ShopItem.DeathTouch;
        }
        else if (productID == NEW_IOS_PREMIUM_IPHONE_1000_PACK)
        {
            shopItem = ShopItem.Bag1000;
        }
        else if (productID == NEW_IOS_PREMIUM_IPHONE_2500_PACK)
        {
            shopItem = ShopItem.Bag2500;
        }
        else if (productID == NEW_IOS_PREMIUM_IPHONE_5000_PACK)
        {
            shopItem = ShopItem.Bag5000;
        }
        else if (productID == NEW_IOS_FREE_IPAD_LEVEL_1_PACK)
        {
            shopItem = ShopItem.LevelPack1;
        }
        else if (productID == NEW_IOS_FREE_IPAD_LEVEL_2_PACK)
        {
            shopItem = ShopItem.LevelPack2;
        }
        else if (productID == NEW_IOS_FREE_IPAD_LEVEL_3_PACK)
        {
            shopItem = ShopItem.LevelPack3;
        }
        else if (productID == NEW_IOS_FREE_IPAD_LEVEL_4_PACK)
        {
            shopItem = ShopItem.LevelPack4;
        }
        else if (productID == NEW_IOS_FREE_IPAD_LEVEL_5_PACK)
        {
            shopItem = ShopItem.LevelPack5;
        }
        else if (productID == NEW_IOS_FREE_IPAD_1000_PACK)
        {
            shopItem = ShopItem.Bag1000;
        }
        else if (productID == NEW_IOS_FREE_IPAD_2500_PACK)
        {
            shopItem = ShopItem.Bag2500;
        }
        else if (productID == NEW_IOS_FREE_IPAD_5000_PACK)
        {
            shopItem = ShopItem.Bag5000;
        }
        else if (productID == NEW_IOS_FREE_IPAD_SKIP_PACK)
        {
            shopItem = ShopItem.RemoveAdds;
        }
        else if (productID == NEW_IOS_FREE_IPAD_FULL_PACK)
        {
            shopItem = ShopItem.FullVersion;
        }
        else if (productID == NEW_IOS_PREMIUM_IPAD_EXTRA_TIME)
        {
            shopItem = ShopItem.ExtraTime;
        }
        else if (productID == NEW_IOS_PREMIUM_IPAD_SKIP_LEVEL)
        {
            shopItem = ShopItem.SkipLevel;
        }
        else if (productID == NEW_IOS_PREMIUM_IPAD_KILL_ENEMY)
        {
            shopItem = ShopItem.DeathTouch;
        }
        else if (productID == NEW_IOS_PREMIUM_IPAD_1000_PACK)
        {
            shopItem = ShopItem.Bag1000;
        }
        else if (productID == NEW_IOS_PREMIUM_IPAD_2500_PACK)
        {
            shopItem = ShopItem.Bag2500;
        }
        else if (productID == NEW_IOS_PREMIUM_IPAD_5000_PACK)
        {
            shopItem = ShopItem.Bag5000;
        }
        return shopItem;
    }

    /// <summary>
    /// Takes a ShopItem, not a product ID, and returns the carousel, bag or top-line image used for
    /// it. Items not listed, such as None, fall back to coinBags[5]. Level packs and premium packs
    /// index their carousels by pack number minus one, so those arrays need five entries.
    /// </summary>
    public virtual Texture2D productID2ItemImage(ShopItem item)
    {
        Texture2D image = this.coinBags[5];
        if (item == ShopItem.ExtraTime)
        {
            image = this.leftCarousel[0];
        }
        else if (item == ShopItem.DeathTouch)
        {
            image = this.leftCarousel[1];
        }
        else if (item == ShopItem.Telekinesis)
        {
            image = this.leftCarousel[2];
        }
        else if (item == ShopItem.SkipLevel)
        {
            image = this.leftCarousel[3];
        }
        else if (item == ShopItem.Bag1000)
        {
            image = this.coinBags[1];
        }
        else if (item == ShopItem.Bag2500)
        {
            image = this.coinBags[2];
        }
        else if (item == ShopItem.Bag5000)
        {
            image = this.coinBags[4];
        }
        else if (item == ShopItem.RemoveAdds)
        {
            image = this.topLine[1];
        }
        else if (item == ShopItem.FullVersion)
        {
            image = this.topLine[0];
        }
        else if (item == ShopItem.LevelPack1)
        {
            image = this.rightCarousel[0];
        }
        else if (item == ShopItem.LevelPack2)
        {
            image = this.rightCarousel[1];
        }
        else if (item == ShopItem.LevelPack3)
        {
            image = this.rightCarousel[2];
        }
        else if (item == ShopItem.LevelPack4)
        {
            image = this.rightCarousel[3];
        }
        else if (item == ShopItem.LevelPack5)
        {
            image = this.rightCarousel[4];
        }
        else if (item == ShopItem.PremiumPack1)
        {
            image = this.premiumCarousel[0];
        }
        else if (item == ShopItem.PremiumPack2)
        {
            image = this.premiumCarousel[1];
        }
        else if (item == ShopItem.PremiumPack3)
        {
            image = this.premiumCarousel[2];
        }
        else if (item == ShopItem.PremiumPack4)
        {
            image = this.premiumCarousel[3];
        }
        else if (item == ShopItem.PremiumPack5)
        {
            image = this.premiumCarousel[4];
        }
        return image;
    }

    /// <summary>
    /// Records a store purchase. The product ID becomes a ShopItem and image, the item is added to
    /// main and saved, and the done popup (mode 2) opens. The success argument is stored in
    /// buySuccess.
    /// </summary>
    public virtual void NotifyPurchase(string itemStr, bool success)
    {
        this.selectedItem = ShopHUD.productID2ShopItem(itemStr);
        this.itemImage = this.productID2ItemImage(this.selectedItem);
        this.buySuccess = success;
        if (this.main.isTest)
        {
            Debug.Log("<----selectedItem:" + itemStr + ":" + this.selectedItem);
        }
        this.main.AddItem(this.selectedItem);
        this.main.Save();
        this.SetMenuMode(2);
        // Level packs also download their content. The distance from LevelPack1 indexes PACK1 to
        // PACK5, so LevelPack1 to LevelPack5 must be consecutive in ShopItem. Example: LevelPack3
        // gives index 2 and PACK3.
        if (this.selectedItem >= ShopItem.LevelPack1 && this.selectedItem <= ShopItem.LevelPack5)
            DownloadsManager.DownloadAndInstallNewPackage(new PackageDescription[] { DownloadsManager.PACK1, DownloadsManager.PACK2, DownloadsManager.PACK3, DownloadsManager.PACK4, DownloadsManager.PACK5 }[this.selectedItem - ShopItem.LevelPack1], DownloadsManager.SHOP_LEVEL_NAME);
    }

    /// <summary>
    /// Called from Start, before the first OnGUI pass, so every pass draws localized textures and
    /// styles.
    /// </summary>
    private void Localize()
    {
        this.LocalizeTextures();
        this.LocalizeGUIStyles();
    }

    /// <summary>
    /// Replaces each texture reference with the result of Localization.LocalizeImage. Array entries
    /// are replaced in place, so every carousel, bag and top-line array keeps its length and order,
    /// which the slot indexing in OnGUI relies on.
    /// </summary>
    private void LocalizeTextures()
    {
        int index = 0;
        this.bkg = Localization.LocalizeImage(this.bkg);
        for (index = 0; index < this.leftCarousel.Length; index++)
        {
            this.leftCarousel[index] = Localization.LocalizeImage(this.leftCarousel[index]);
        }
        for (index = 0; index < this.rightCarousel.Length; index++)
        {
            this.rightCarousel[index] = Localization.LocalizeImage(this.rightCarousel[index]);
        }
        for (index = 0; index < this.premiumCarousel.Length; index++)
        {
            this.premiumCarousel[index] = Localization.LocalizeImage(this.premiumCarousel[index]);
        }
        for (index = 0; index < this.coinBags.Length; index++)
        {
            this.coinBags[index] = Localization.LocalizeImage(this.coinBags[index]);
        }
        for (index = 0; index < this.topLine.Length; index++)
        {
            this.topLine[index] = Localization.LocalizeImage(this.topLine[index]);
        }
        this.popupMenuBkg = Localization.LocalizeImage(this.popupMenuBkg);
        this.titleTexture = Localization.LocalizeImage(this.titleTexture);
        this.questionMark = Localization.LocalizeImage(this.questionMark);
        this.menuButton = Localization.LocalizeImage(this.menuButton);
        this.coinBkg = Localization.LocalizeImage(this.coinBkg);
        this.coinsIcon = Localization.LocalizeImage(this.coinsIcon);
        this.redLabelIcon = Localization.LocalizeImage(this.redLabelIcon);
        this.itemImage = Localization.LocalizeImage(this.itemImage);
        this.closeButtonImage = Localization.LocalizeImage(this.closeButtonImage);
        this.leftCarouselLabelIcon = Localization.LocalizeImage(this.leftCarouselLabelIcon);
        this.RightCarouselLabelIcon = Localization.LocalizeImage(this.RightCarouselLabelIcon);
    }

    /// <summary>
    /// The second argument is true only for the big style.
    /// </summary>
    private void LocalizeGUIStyles()
    {
        Localization.LocalizeGUIStyle(this.textStyle, false);
        Localization.LocalizeGUIStyle(this.textStyleBig, true);
    }
}
