/*
 * Runs a paged achievement screen. OnGUI draws a page counter and pulsing edge arrows, and records
 * which area a press started in: the back corner or an edge arrow. When the button is released
 * over that same area, it loads the menu or changes pageIndex and calls SetPageActive, which shows
 * only the chosen page object. Update clears pageFlipped whenever the button is up, and returns to
 * the main menu on Menu or Escape. Awake swaps the arrow and button textures for localized
 * versions before anything is drawn.
 */
using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class AchievementHandler : MainStateSceneHandler {
	public Transform[] pages;
	public int pageIndex;
	public bool pageFlipped;
	public Texture2D backButton;
    public Texture2D leftArrow;
    public Texture2D rightArrow;
    public WhiteFade whiteFade;
    public GUIStyle textStyle;
    public GUIStyle textStyleBig;

    private bool mouseDownOnBack = false;
    private bool mouseDownOnShop = false;
    private bool mouseDownOnLeft = false;
    private bool mouseDownOnRight = false;
    private bool isLoading;
    private float lastClick;


	public virtual void Awake ()
	{
        Localize();

        TapjoyPlugin.requestFeaturedApp();

	}

    public override void Start()
    {
        base.Start();
        Localization.LocalizeGUIStyle(textStyle, false);
        Localization.LocalizeGUIStyle(textStyleBig, true);
    }


	public virtual void Update () {

        float touchXOffset = (Screen.width * 0.001f);
        if (Input.GetMouseButton(0))
        {
        }
        else
        {
            pageFlipped = false;
        }

        if (Input.GetKeyDown(KeyCode.Menu) || Input.GetKeyDown(KeyCode.Escape))
        {
            whiteFade.LoadLevel("MainMenu_iOS");
        }


	}
    public virtual void OnGUI()
    {
        float currTime = Time.time;
        float screenHeight = Screen.height;
        float screenWidth = Screen.width;
        float bSize = 0;
        // Hit areas are sized for an 800-pixel-wide layout and scaled by this factor, so at 1600
        // pixels wide the back area is 256 pixels square.
        float aspect = screenWidth / 800f;
        // Input.mousePosition counts y upward from the bottom edge, unlike GUI rects, so the y
        // tests below measure from the bottom of the screen.
        Vector2 position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        bool mouseDown = Input.GetMouseButtonDown(0);

        GUI.depth = -10;
        GUI.color = PYXGUI.BLUE_COLOR;
        GUIStyle style = textStyleBig;
        if (screenWidth < 600)
        {
            style = textStyle;
        }
        // Shows the page number starting from 1, so pageIndex 0 of 3 pages reads "1/3".
        GUI.Label(new Rect(screenWidth * 0.9f, screenHeight * 0.18f, screenWidth * 0.2f, screenWidth * 0.2f), "" + (pageIndex + 1) + "/" + pages.Length, style);
        GUI.color = new Color(1, 1, 1, 1);

        if (mouseDown)
        {
            // The first matching area wins. The arrow areas are a vertical band within 6% of the
            // screen width around mid-height, and each is armed only when a page exists in that
            // direction.
            if (position.x > screenWidth - 128 * aspect && position.y < 128 * aspect)
            {
                mouseDownOnBack = true;
            }
            else if (position.x < 128 * aspect && position.y < 128 * aspect)
            {
                mouseDownOnShop = true;
            }
            else if (position.x < 50 * aspect && position.y > screenHeight / 2 - screenWidth * 0.06f &&
              position.y < screenHeight / 2 + screenWidth * 0.06f && pageIndex > 0)
            {
                mouseDownOnLeft = true;
            }
            else if (position.x > screenWidth - 50 * aspect && position.y > screenHeight/2 - screenWidth * 0.06f && 
              position.y < screenHeight/2 + screenWidth * 0.06f && pageIndex < pages.Length - 1)
            {
                mouseDownOnRight = true;
            }
        }

        if (Input.GetMouseButtonUp(0))
        {

            // Once the back transition has started, isLoading blocks every later release from
            // acting.
            if (!isLoading)
            {
                if (position.x > screenWidth - 128 * aspect && position.y < 128 * aspect && mouseDownOnBack)
                {
                    isLoading = true;
                    // The interlude scene is loaded with the main menu stored on main as the scene
                    // to go to next.
                    main.targetLevelName = "MainMenu_iOS";
                    whiteFade.LoadLevel("InterludeAndMemoryScreen");
                }
                else if (position.x < 50 * aspect && mouseDownOnLeft && currTime > lastClick + 0.5f)
                {
                    lastClick = currTime;
                    pageFlipped = true;
                    pageIndex--;
                    if (pageIndex < 0) pageIndex = pages.Length - 1;

                    SetPageActive();
                }
                else if (position.x > screenWidth - 50 * aspect && mouseDownOnRight && currTime > lastClick + 0.5f)
                {
                    lastClick = currTime;

                    pageFlipped = true;
                    pageIndex++;
                    if (pageIndex > pages.Length - 1) pageIndex = 0;
                    SetPageActive();
                }
            }

            // All press flags are cleared on every release, hit or not, so a later release cannot
            // act on an old press.
            mouseDownOnBack = false;
            mouseDownOnShop = false;
            mouseDownOnLeft = false;
            mouseDownOnRight = false;
        }


        // The arrows are 15% of the screen width and pulse by 10% either way at 5 radians per
        // second.
        bSize = screenWidth * 0.15f * (1 + 0.1f * Mathf.Sin(Time.time * 5));
        if (pageIndex > 0)
        {
            // The left-edge arrow appears only when a previous page exists, which is the same
            // condition that arms the left flip area.
            GUI.DrawTexture(new Rect(0, screenHeight / 2 - bSize / 2, bSize, bSize), rightArrow);
        }
        if (pageIndex < pages.Length - 1)
        {
            GUI.DrawTexture(new Rect(screenWidth - bSize, screenHeight / 2 - bSize / 2, bSize, bSize), leftArrow);
        }

    }



	/// <summary>
	/// Deactivates every page and then activates pages[pageIndex], so pageIndex must lie within 0
	/// to pages.Length - 1.
	/// </summary>
	public virtual void SetPageActive () {
        foreach ( Transform page in pages) {
			page.gameObject.active = false;
		}

		pages[pageIndex].gameObject.active = true;
	}

    private void Localize()
    {
        LocalizeTextures();
    }

    private void LocalizeTextures()
    {
        backButton = Localization.LocalizeImage(backButton);
        leftArrow = Localization.LocalizeImage(leftArrow);
        rightArrow = Localization.LocalizeImage(rightArrow);
    }

}
