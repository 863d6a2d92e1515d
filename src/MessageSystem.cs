/*
 * Shows queued notices as sliding, fading banners during play and, when asked, a paged
 * end-of-level summary with big navigation buttons. AddString, AddAchievement, AddZone and AddItem
 * append to the display queues, and all of them except AddString also append to the matching
 * summary queues. Each OnGUI pass draws the head of the first non-empty display queue, checking
 * strings, then achievements, then zones, then items, and NextMessage drops that same head after
 * three seconds. ShowSummary(bool,bool) starts the summary, which lays out sections, pages through
 * them with a small timed state machine and removes entries as each page fades. A button release
 * hides and clears the summary and loads a scene through WELRETECApplication.LoadLevel.
 */
using System;
using UnityEngine;
using Array = UnityScript.Lang.Array;

/// <summary>
/// With ExecuteInEditMode, OnGUI and Start also run in the editor, so the queues are drawn there
/// too.
/// </summary>
[ExecuteInEditMode]
[Serializable]
public class MessageSystem : MonoBehaviour {

	public Texture2D achievementIcon;
	public Texture2D mapIcon;
	public Texture2D coinIcon;
	public Texture2D itemIcon;
	public Texture2D itemIcon2;
	public Texture2D bkg;

	public Texture2D buttonsBar;
	public Texture2D cartIcon;
	public Texture2D buttonRetryIcon;
	public Texture2D buttonNextIcon;
	public Texture2D buttonMapIcon;
	public Texture2D achievementsUnlockedTextures;
	public Texture2D zonesUnlockedTextures;
	public Texture2D itemsUnlockedTextures;

	public GUIStyle textStyle;
	public GUIStyle textStyleBig;
	/// <summary>
	/// Display queues hold at most one on-screen entry, their head; the summary queues below keep
	/// the same entries until a summary page consumes them or ClearSummary runs.
	/// </summary>
	public Array achievementQueue = new Array();
	public Array zoneQueue = new Array();
	public Array strQueue = new Array();
	public Array itemQueue = new Array();
	/// <summary>
	/// Summary queues are filled in step with the display queues but drained only by ShowSummary()
	/// paging, so they still hold everything unlocked during the level when the summary opens.
	/// </summary>
	public Array achievementSummaryQueue = new Array();
	public Array zoneSummaryQueue = new Array();
	public Array itemSummaryQueue = new Array();
	
	private MainStateMachine main;
	private LevelStateMachine levelState;
	/// <summary>
	/// Time at which the current banner started; all banner fade, slide and count-up values are
	/// measured from it.
	/// </summary>
	private float lastMessage;
	private float reward2;
	private bool isShowingMessages=true;
	private bool isShowingSummary;
	private bool mouseDownOnCart;
	private bool mouseDownOnRetry;
	private bool mouseDownOnNext;
	private bool mouseDownOnMap;
	private bool isFail;

	/// <summary>
	/// Button centres are screen fractions passed unchanged to both PYXGUI.DrawCenteredTexture and
	/// WELRETECInput.IsMouseInRectangle, and ShowSummary(bool,bool) rewrites the X values.
	/// </summary>
	private float cartButtonPositionX=0.3f;
	private float retryButtonPositionX=0.435f;
	private float nextButtonPositionX=0.565f;
	private float mapButtonPositionX=0.7f;
	private float buttonsPositionY=0.85f;
	private float buttonsSizeX=0.12f;

	/// <summary>
	/// Never assigned, so it stays 0 and state 0 moves to 4 on the first summary pass with alpha
	/// left at 1.
	/// </summary>
	private readonly float fadeInTime;
	private readonly float fadeOutTime=2.0f;
	private readonly float pageTime=3.0f;
	private readonly float dragTime=3.0f;
	private readonly float initialOffset=0.15f;
	private readonly float finalOffset=0.3f;
	private readonly float itemOffset=0.08f;
	private readonly float dragSpeed=-1;
	private float initialSummaryTime;
	/// <summary>
	/// Set true when a page first overflows, so the state 4 to 1 switch fires once per page; reset
	/// after that page is removed.
	/// </summary>
	private bool moreItems;
	/// <summary>
	/// Count of summary rows that fitted on the last pass; once the page has faded it is how many
	/// entries are removed from the front of the summary queues.
	/// </summary>
	private int shownItems=0;
	private int state=0;	//0=fadein, 1=page in place, 2=fadeout, 4=faded in
	private float dragOffset=0.0f;
	private bool fadeOutTittle=true;

	
	public virtual void Start() {
	   	// Destroy takes effect at the end of the frame, so the lines after this branch still run
	   	// on an instance that is being removed.
	   	if(UnityEngine.Object.FindObjectsOfType(typeof(MainStateMachine)).Length>1) {
            UnityEngine.Object.Destroy(gameObject);
		} else {
			// Keeps the queues alive across scene loads, which the summary buttons trigger.
			UnityEngine.Object.DontDestroyOnLoad(gameObject);
			lastMessage=Time.time;
		}

        // mapIcon is reassigned here rather than passed through LocalizeTextures, so
        // LazyInitialization does not refresh it.
        mapIcon = Localization.GetTextureByLanguageAndDevice("LevelSelectionButton", true);
		
        Localize();

	}
	
	// Draw the background just after all of the 3D objects
	public virtual void OnGUI () {
		GUI.depth = 100;

        if (isShowingMessages)
            ShowMessages();

		if (isShowingSummary)
            ShowSummary();
        
	}

	private void ShowMessages()
	{
		var time = Time.time;

        // Every banner size is scaled from the screen width, including heights.
        float screenSize = Screen.width;   //new iPad
			
		var position = new Rect();
		
		string queMsg=null;
		
        Achievement queAchievement=default(Achievement);
        GolemType queZone=GolemType.Crystal;
        ShopItem queItem=ShopItem.ExtraTime;

        float queReward2=0.0f;
		
        // A banner stays fully opaque for timeIn seconds, then fades out until timeShown, when
        // NextMessage advances the queue.
        float timeShown=3.0f;
        float timeIn=1.0f;
        float initScreenProp=0.5f;
		
		// This local finalOffset is in pixels and hides the fractional field of the same name.
		float startOffset=Screen.height*0.1f; //Starting point
		float finalOffset=Screen.height*0.4f;
		// Cosine fade over u = (elapsed - 1) / 2. At 2 s u is 0.5, cos is 0 and alpha is 0.5; at 3
		// s cos is -1 and alpha is 0.
		float alphaIn=(1.0f+Mathf.Cos((time-lastMessage-timeIn)/(timeShown-timeIn)*Mathf.PI))/2.0f;
		// Slides down from 10% of the height at 0.14 x width per second. With 1000x750, it starts
		// at 75 px and reaches the 300 px cap after about 1.6 s.
		float offset=startOffset + screenSize*0.07f/initScreenProp*(time-lastMessage);
		if (offset > finalOffset)
			offset=finalOffset;
		
		// Forces full opacity while elapsed is under timeIn (u between -2.5 and 0), so the cosine
		// only drives the fade-out half.
		if (timeShown-timeIn==0 || !((((time-lastMessage-timeIn)/(timeShown-timeIn))<=-2.5f) || ((time-lastMessage-timeIn)>=0)))
			alphaIn=1.0f;
		
		
		
		GUI.depth = -100;
		if (strQueue.length>0) {
            queMsg = (string)strQueue[0];
            float totalWidth = screenSize * 0.6f;
			position = new Rect(screenSize/2 - totalWidth/2, 0 + offset, totalWidth, screenSize * 0.07f /*texture height*/);
            queReward2=0;
            // The cap here is 0, so reward2 is always 0 for plain strings.
            reward2 = Mathf.Round(40*(time-lastMessage-initScreenProp));
			if (reward2 > queReward2)
				reward2=queReward2;
			else if (reward2<0)
				reward2=0;

			// This draw fancy background box with 3d effect
            GUI.color = new Color(0.0f, 0.105f, 0.492f, 0.95f * alphaIn); 
			GUI.DrawTexture(position, bkg);
			
			GUI.color = new Color(1,1,1,alphaIn);
			
			if (Screen.width<600)
				GUI.Label(position, queMsg, textStyle);
			else
				GUI.Label(position, queMsg, textStyleBig);
            totalWidth = Screen.width * 0.12f;
			position = new Rect(screenSize/2 - Screen.width*0.25f - totalWidth/2, -totalWidth*0.1f + offset, totalWidth, totalWidth);
		} else if (achievementQueue.length>0) {
			queAchievement = (Achievement)achievementQueue[0];

			queMsg=StaticFunctions.GetAchievementName(queAchievement);
		
			queReward2 = StaticFunctions.GetAchievementReward(queAchievement);
			// Rewards are counted up from 0.5 s at 100 per second, or 600 for rewards of 100 and
			// above, then clamped. A 50 reward shows 30 at 0.8 s and reaches 50 at 1.0 s.
			if (queReward2<100)
				reward2 = Mathf.Round(100*(time-lastMessage-initScreenProp));
			else
				reward2 = Mathf.Round(600*(time-lastMessage-initScreenProp));	//This one is big
			if (reward2 > queReward2)
				reward2=queReward2;
			else if (reward2<0)
				reward2=0;

			GUI.color = new Color(0.0f, 0.105f, 0.492f, 0.95f * alphaIn);

			float totalWidth = screenSize * 0.75f;
			position = new Rect(screenSize/2 - totalWidth/2, 0 + offset, totalWidth, screenSize * 0.07f /*texture height*/);
			GUI.DrawTexture(position, bkg);
			GUI.color = new Color(1,1,1,alphaIn);
			if (Screen.width<600)
				GUI.Label(position, queMsg, textStyle);
			else
				GUI.Label(position, queMsg, textStyleBig);
			totalWidth=screenSize * 0.06f;
			position = new Rect(screenSize/2 - Screen.width*0.3f - totalWidth/2, 0.1f*totalWidth + offset, totalWidth, totalWidth);
			GUI.DrawTexture(position, achievementIcon);
			
			totalWidth=screenSize * 0.10f;
			//Coins
			position = new Rect(screenSize/2 + Screen.width*0.3f - totalWidth/2, -totalWidth*0.15f+ offset, totalWidth, totalWidth);
			GUI.DrawTexture(position, coinIcon);
			
			//Bonus
			totalWidth = Screen.width * 0.12f;
			// The reward is drawn twice: a half-transparent black copy shifted one pixel right and
			// two down, then the gold copy on top, which gives a drop shadow.
			position = new Rect(screenSize/2 + Screen.width*0.365f - totalWidth/2 + 1, 2+ offset, totalWidth, screenSize * 0.07f /*texture height*/);
			GUI.color = new Color(0,0,0,0.5f * alphaIn);
			if (Screen.width<600)
				GUI.Label(position, Localization.LocalizeFloat(reward2), textStyle);
			else
				GUI.Label(position, Localization.LocalizeFloat(reward2), textStyleBig);
            position = new Rect(screenSize / 2 + Screen.width * 0.365f - totalWidth / 2, 0 + offset, totalWidth, screenSize * 0.07f /*texture height*/);

			GUI.color = new Color(1,0.8f,0,alphaIn);
			
			if (Screen.width<600)
				GUI.Label(position, ""+reward2, textStyle);
			else
				GUI.Label(position, ""+reward2, textStyleBig);
			GUI.color = new Color(1,1,1,alphaIn);
	
            // The section title texture is 3.5 times the coin width and centred so it sits above
            // the banner.
            totalWidth = 3.5f*totalWidth;
			position = new Rect(screenSize/2 - totalWidth/2, offset-0.55f*totalWidth, totalWidth, totalWidth);
			
			GUI.DrawTexture(position, achievementsUnlockedTextures);			
		} else if (zoneQueue.length>0) {
			queZone = (GolemType)zoneQueue[0];

			queMsg =  StaticFunctions.GetLevelName(queZone);

            queReward2=0;
			reward2 = Mathf.Round(40*(time-lastMessage-initScreenProp));
			if (reward2 > queReward2)
				reward2=queReward2;
			else if (reward2<0)
				reward2=0;
			
			GUI.color = new Color(0.0f, 0.105f, 0.492f, 0.95f * alphaIn);
			
			float totalWidth = screenSize * 0.6f;
			
			position = new Rect(screenSize/2 - totalWidth/2, 0 + offset, totalWidth, screenSize * 0.07f /*texture height*/);
			GUI.DrawTexture(position, bkg);
			
			GUI.color = new Color(1,1,1,alphaIn);
			
			if (Screen.width<600)
				GUI.Label(position, queMsg, textStyle);
			else
				GUI.Label(position, queMsg, textStyleBig);
			
			totalWidth = screenSize * 0.12f;
			position = new Rect(screenSize/2 - Screen.width*0.25f - totalWidth/2, -totalWidth*0.1f+ offset, totalWidth, totalWidth);
			
			GUI.DrawTexture(position, mapIcon);
			
			GUI.color = new Color(1,1,1,alphaIn);
			
            totalWidth = 3.5f * totalWidth;
			position = new Rect(screenSize/2 - totalWidth/2, offset-0.55f*totalWidth, totalWidth, totalWidth);
			
			GUI.DrawTexture(position, zonesUnlockedTextures );			
            
		} else if (itemQueue.length>0) {
			queItem = (ShopItem)itemQueue[0];
			queMsg = StaticFunctions.GetItemName(queItem);
        	
			GUI.color = new Color(0.0f, 0.105f, 0.492f, 0.95f * alphaIn);
					
			float totalWidth = screenSize * 0.6f;
					
			position = new Rect(screenSize/2 - totalWidth/2, 0 + offset, totalWidth, screenSize * 0.07f /*texture height*/);
			GUI.DrawTexture(position, bkg);
	
			GUI.color = new Color(1,1,1,alphaIn);
					
			if (Screen.width<600)
				GUI.Label(position, queMsg, textStyle);
			else
				GUI.Label(position, queMsg, textStyleBig);
					
			totalWidth = screenSize * 0.12f;
			position = new Rect(screenSize/2 - Screen.width*0.25f - totalWidth/2, -totalWidth*0.1f+ offset, totalWidth, totalWidth);
			// Only SkipLevel uses the second item icon; every other item shares itemIcon.
			if (queItem == ShopItem.SkipLevel)
				GUI.DrawTexture(position, itemIcon2);
    		else
				GUI.DrawTexture(position, itemIcon);
            
			GUI.color = new Color(1,1,1,alphaIn);

            totalWidth = 3.5f * totalWidth;
			position = new Rect(screenSize/2 - totalWidth/2, offset-0.55f*totalWidth, totalWidth, totalWidth);
			
			GUI.DrawTexture(position, itemsUnlockedTextures );

		}


        
		//This "if" to be at the end of the frame
		if (time-lastMessage-timeShown>0)
			NextMessage();        

	}
	
	private void ShowSummary() 
	{
        var time = Time.time;

		//Fade in and fade out
		float alpha=1.0f;
		float alphaTexture=1.0f;
		
		// States run 0 (fade in) to 4 (shown). An overflowing page moves to 1, which holds for
		// pageTime; then 2 fades rows over fadeOutTime, removes them and returns to 0. A page that
		// fits stays in 4.
		if (state==0) {
			if (time-initialSummaryTime >= fadeInTime) 
				state=4;
			else
				alpha=(time-initialSummaryTime)/fadeInTime;
			
		} else if (state==1) {
			
			if (time-initialSummaryTime >= pageTime) {
				// The timestamp is restarted so the fade-out in state 2 is measured from the end
				// of the hold.
				initialSummaryTime=Time.time;
				state=2;
			}
		} else if (state==2) {
			
			if (time-initialSummaryTime < fadeOutTime) 
				alphaTexture=1-(time-initialSummaryTime)/fadeOutTime;
			else
			{
				//Save the queue processed in shownMessages
				int achievLengthPrev=achievementSummaryQueue.length;
				int zoneLengthPrev=zoneSummaryQueue.length;
				int itemLengthPrev=itemSummaryQueue.length;	
				
				//Remove the shown items from the queue
				for (int i=0;i<shownItems;i++)
				{
					// Removal follows the draw order, so with 6 achievements, 5 zones and
					// shownItems 8, all the achievements and then 2 zones are removed.
					if (achievementSummaryQueue.length>0)
						achievementSummaryQueue.RemoveAt(0);
					else if (zoneSummaryQueue.length>0)
						zoneSummaryQueue.RemoveAt(0);
					else if (itemSummaryQueue.length>0)
						itemSummaryQueue.RemoveAt(0);
				}
				
				//Evaluate if this is the last page
				moreItems=false;
				shownItems=0;								
				state=0;

				fadeOutTittle=false;
				// fadeOutTittle decides whether a title kept on screen while its rows faded is
				// drawn opaque on the next page. It stays false when this page emptied the
				// achievement or zone queue, and it is set true otherwise unless items remain
				// after having been present before.
				if (achievLengthPrev>0 && achievementSummaryQueue.length==0)
				{
				}
				else if (zoneLengthPrev>0 && zoneSummaryQueue.length==0)
				{
				}
				else if (!(itemLengthPrev>0 && itemSummaryQueue.length>0))
				{
					fadeOutTittle=true;
				}
				
			}
		}
        float screenWidth = Screen.width;
        float screenHeight = Screen.height;

		float boxTotalHeight=Screen.height * 1.0f; //New iPad
		
        // buttonSize and boxTotalHeight are set but not read later in this method.
        float buttonSize = screenHeight * 1f;


		// Draw buttons bar
        Color color = GUI.color;
		GUI.color = new Color(1, 1, 1, alpha);
		GUI.DrawTexture(new Rect(screenWidth/ 2 - screenHeight*1.8f/2, -screenHeight + (screenHeight*0.9f)/2, screenHeight*1.8f, screenHeight*1.8f), buttonsBar);
		GUI.color = color;
		
		// Rows are laid out in pixels from 15% of the height, each 8% of the height below the
		// last; dragOffset stays 0 in this code.
		float currentOffset=initialOffset*Screen.height+dragOffset;			
		
		
		bool endReached=false;
        // Last pass's row count, taken before shownItems is recounted below, so each title can
        // tell whether its section continues beyond the rows that fitted.
        int prevShown = shownItems + 0;
		shownItems=0;
		
		
		if (achievementSummaryQueue.length>0)
		{
			float fadeOutAlphaTittle=alpha*alphaTexture;
			// When fewer rows fitted than the section holds, the title stays opaque while its rows
			// fade, because the section continues on the next page.
			if (fadeOutTittle && prevShown<achievementSummaryQueue.length)
				fadeOutAlphaTittle=1;

			endReached=!PrintTittle(achievementsUnlockedTextures,currentOffset,fadeOutAlphaTittle);
			
			currentOffset+=itemOffset*Screen.height;
			
			if (!endReached) {
				foreach (Achievement que in achievementSummaryQueue) {
					
					// With rows at 0.23, 0.31 up to 0.63 of the height, six achievements fit under
					// the first title, since the next row at 0.71 fails PrintMessage's 0.7 limit.
					endReached=!PrintMessage(StaticFunctions.GetAchievementName(que), achievementIcon, currentOffset,alpha*alphaTexture);
					if (!endReached)
						shownItems++;
					currentOffset += (itemOffset*Screen.height);
					
				}
			}
		}
		
		// When earlier rows are shown, a whole section that would overflow is deferred. With 3
		// rows and 2 zones: (3+2+2) x 0.08 + 0.15 + 0.3 = 1.01, so zones wait for the next page.
		if (zoneSummaryQueue.length>0 && ( shownItems != 0 && (((shownItems + zoneSummaryQueue.length + 2 /*two one for the title, other for next tittle*/) *itemOffset) +
			    initialOffset + finalOffset) >= 1.0f))
			endReached=true;
		else if (zoneSummaryQueue.length>0)
		{
			float fadeOutAlphaTittle=alpha*alphaTexture;
			// Subtracting the remaining achievements from prevShown gives the zone rows that
			// fitted last pass; the item check below subtracts zones as well.
			if (fadeOutTittle && prevShown-achievementSummaryQueue.length<zoneSummaryQueue.length)
				fadeOutAlphaTittle=1;
			
			endReached=!PrintTittle(zonesUnlockedTextures,currentOffset,fadeOutAlphaTittle);
			currentOffset+=itemOffset*Screen.height;
			
			if (!endReached)
			{
				foreach (GolemType que in zoneSummaryQueue) {
					endReached=!PrintMessage(StaticFunctions.GetLevelName(que), mapIcon, currentOffset,alpha*alphaTexture);
					if (!endReached)
						shownItems++;
					currentOffset += (itemOffset*Screen.height);
				}
			}
		}
		
		
		if (itemSummaryQueue.length>0 && ( shownItems != 0 && (((shownItems + itemSummaryQueue.length + 3 /*one for the title, other for next tittle, other for F2P lack clarity*/) *itemOffset) +
			                                                     initialOffset + finalOffset) >= 1.0f))
			endReached=true;
		else if (itemSummaryQueue.length>0)
		{
			float fadeOutAlphaTittle=alpha*alphaTexture;
			if (fadeOutTittle && prevShown-achievementSummaryQueue.length-zoneSummaryQueue.length<itemSummaryQueue.length)
				fadeOutAlphaTittle=1;
			
			endReached=!PrintTittle(itemsUnlockedTextures,currentOffset,fadeOutAlphaTittle);
			currentOffset+=itemOffset*Screen.height;
			
			if (!endReached)
			{
				foreach (ShopItem que in itemSummaryQueue) {
					endReached=!PrintMessage(StaticFunctions.GetItemName(que), itemIcon, currentOffset,alpha*alphaTexture);
					if (!endReached)
						shownItems++;
					currentOffset += (itemOffset*Screen.height);
				}
			}			
		}
		

		// The page switch happens only once fully faded in (state 4) and only once per page,
		// guarded by moreItems.
		if (endReached && !moreItems && state==4) {
			moreItems=endReached;
			state=1;
			initialSummaryTime=Time.time;
		}

        //Print the big summary buttons at the bottom of the screen
        Texture2D[] buttonTextures = new Texture2D[] {cartIcon, buttonRetryIcon, buttonNextIcon, buttonMapIcon};
        // The pressed flags are copied into a local array so the loop can update them by index;
        // they are written back to the fields right after.
        bool[] buttonActivated = new bool[] { mouseDownOnCart, mouseDownOnRetry, mouseDownOnNext, mouseDownOnMap };
        float[] buttons_x = new float[] { cartButtonPositionX, retryButtonPositionX, nextButtonPositionX, mapButtonPositionX};
		
        for (int i = 0; i < buttonTextures.Length; ++i)
		{
			// A missing texture is not drawn, yet its button is still hit-tested on mouse down
			// below.
			if (buttonTextures[i])
			{
				// On failure the Next button is neither drawn nor hit-tested, because continue
				// also skips the mouse-down check, so Retry at the same 0.5 position gets the
				// press.
				if (buttonTextures[i] == buttonNextIcon && isFail)
                    continue;
				if (buttonActivated[i])
					PYXGUI.DrawCenteredTexture(buttons_x[i], buttonsPositionY, 1.2f*buttonsSizeX, 1, screenWidth, screenHeight, buttonTextures[i]);
				else
					PYXGUI.DrawCenteredTexture(buttons_x[i], buttonsPositionY, buttonsSizeX, 1, screenWidth, screenHeight, buttonTextures[i]);
			}
            // Every mouse-down rewrites all the flags, so pressing outside every button clears any
            // earlier press.
            if (Input.GetMouseButtonDown(0))
                buttonActivated[i] = WELRETECInput.IsMouseInRectangle(buttons_x[i], buttonsPositionY, buttonsSizeX, 1, screenWidth, screenHeight);
		}
		mouseDownOnCart = buttonActivated[0];
		mouseDownOnRetry = buttonActivated[1]; 
		mouseDownOnNext = buttonActivated[2];
        mouseDownOnMap = buttonActivated[3];

        GolemType levelType = default(GolemType);
        if (Input.GetMouseButtonUp(0))
		{
			if (mouseDownOnCart || mouseDownOnRetry || mouseDownOnNext || mouseDownOnMap)
			{
				// The summary is hidden and its queues cleared before the scene load, so entries
				// shown at the end of one level do not reappear in the next summary.
				ShowSummary(false,false);
				ClearSummary();
				main=MainStateMachine.GetMainStateMachine();
				levelState = (LevelStateMachine)FindObjectOfType(typeof(LevelStateMachine));
				// The level type is read from the live LevelStateMachine only when a button was
				// pressed. Otherwise levelType keeps its default.
				levelType = levelState.main.currentLevelType;
			}
			if (mouseDownOnCart)
			{
				// Cart records the level selection scene as previousLevelName and targets "Shop",
				// both reached through the interlude scene.
				main.previousLevelName = StaticFunctions.GetLevelSelectionScene(levelType);
				main.targetLevelName = "Shop";
				WELRETECApplication.LoadLevel("InterludeAndMemoryScreen");
			}
			else if (mouseDownOnRetry)
			{
				if (levelState.main)
					levelState.main.isRetryingLevel = true;
				FlurryPlugin.playerRestartsLevel();
				// Retry reloads the scene that is currently loaded, after flagging the retry on
				// the main state machine.
				WELRETECApplication.LoadLevel(Application.loadedLevelName);
			}
			else if (mouseDownOnNext)
			{
				if (levelState.main)
					levelState.main.currentLevelIndex = levelState.main.currentLevelIndex + 1;
				// An empty nextLevelName means there is no following level in this scene's setup,
				// so the map screen is targeted instead.
				if (levelState.nextLevelName == string.Empty)
					main.targetLevelName="NewMapScreen";
				else
					main.targetLevelName=levelState.nextLevelName;
				WELRETECApplication.LoadLevel("InterludeAndMemoryScreen");
			}
            else if (mouseDownOnMap)
            {
				main.targetLevelName = StaticFunctions.GetLevelSelectionScene(levelType);
				WELRETECApplication.LoadLevel("InterludeAndMemoryScreen");
            }

			// Flags are cleared on every release, so a press only counts if the release comes
			// while it is still recorded.
			mouseDownOnCart=false;
			mouseDownOnRetry=false; 
			mouseDownOnNext=false;
            mouseDownOnMap=false;
        }
	}
	
	bool PrintMessage(string messageStr, Texture2D iconTexture,  float offset , float alpha)
	{
 
		float screenWidth = Screen.width;	//New iPad

        float screenHeight = Screen.height;

		// Draws only while the row centre is no lower than 70% of the screen height (525 px on a
		// 750 px screen) and returns false otherwise, which the summary treats as page overflow.
		if ((screenHeight - offset)>= finalOffset*screenHeight)
		{
			Color tempcolor = GUI.color;
			GUI.color = new Color(0.0f, 0.105f, 0.492f, 0.95f*alpha);
			float totWidth = screenWidth*0.75f;
			// The row height is 5% of the row width, and the row is centred vertically on offset.
			float itemHeight=(totWidth*0.05f);	//Don't use textStyle.CalcHeight, because it could be much bigger than needed (some letters extend over and under the font center line)
			
			Rect position = new Rect(screenWidth/2 - totWidth/2, 0 + offset - itemHeight/2, totWidth, itemHeight);
			GUI.DrawTexture(position, bkg);
			
			GUI.color = new Color(1,1,1,alpha);
			GUIStyle guiStyle = textStyleBig;
			if (Screen.width<600)
				guiStyle = textStyle;
			
			GUI.Label(position, messageStr, guiStyle);
			// GUI.color is restored so callers keep their own tint after each row.
			GUI.color = tempcolor;
			
			return true;
		}
		else
			return false;
	}



    bool PrintTittle(Texture2D tittleTexture, float offset , float alpha)
	{
        float screenWidth = Screen.width;   //New iPad

		// When this test fails the caller marks the page as full and skips that section's rows.
		if ((Screen.height - (offset+itemOffset))>= finalOffset)
		{
			Color tempcolor = GUI.color;
			GUI.color = new Color(1,1,1,0.95f*alpha); 
			float titleWidth = screenWidth*0.4f;
			
			// The title is a square 40% of the screen width, raised by about half its size so it
			// sits above the first row.
			Rect position = new Rect(screenWidth/2 - titleWidth/2,offset-0.49f*titleWidth,titleWidth,titleWidth);
			GUI.DrawTexture(position,tittleTexture);
			GUI.color = tempcolor;
			
			return true;
		}
		else
			return false;
	}


	public virtual void NextMessage() {

		// Resetting the timestamp restarts the slide, fade and count-up for the next head.
		lastMessage=Time.time;
		reward2=0;
        
		// Uses the same priority order as ShowMessages, so the removed entry is always the one
		// that was just drawn.
		if (strQueue.length>0) {
			strQueue.RemoveAt(0);
		} else if (achievementQueue.length>0) {
			achievementQueue.RemoveAt(0);
		} else if (zoneQueue.length>0) {
			zoneQueue.RemoveAt(0);
		} else if (itemQueue.length>0) {
			itemQueue.RemoveAt(0);
		}
	}
	
    // Add message to queue and displays msg on screen
	public virtual void AddAchievement(Achievement type) {
		// The timer restarts only when this queue was empty. That restart also applies to any
		// other message on screen at the moment, and entries queued behind others wait for
		// NextMessage.
		if (achievementQueue.length==0)
			lastMessage=Time.time;
          
 	   	achievementQueue.Add(type);
       	achievementSummaryQueue.Add(type);

		// Re-enabling the component makes sure OnGUI runs again so the new entry gets drawn.
		enabled=true;
	}
	
	public virtual void AddItem(ShopItem item) {
		if (itemQueue.length==0)
			lastMessage=Time.time;
		
		itemQueue.Add(item);
		itemSummaryQueue.Add(item);

		enabled=true;
	}

	
	public virtual void AddZone(GolemType type) {
		if (zoneQueue.length==0)
			lastMessage=Time.time;
		
		zoneQueue.Add(type);
		zoneSummaryQueue.Add(type);
        
		enabled=true;
	}
		
	public virtual void AddString(string str) {
		if (strQueue.length==0)
			lastMessage=Time.time;
		
		// Strings never enter a summary queue, so they appear only as banners.
		strQueue.Add(str);
		
		enabled=true;
	}
	public virtual void ShowMessages(bool b)
	{
        isShowingMessages = b;
	}
	
	/// <summary>
	/// Only the banners are dropped; the summary queues keep their entries.
	/// </summary>
	public virtual void ClearPendingMessages() {
		achievementQueue.Clear();
		zoneQueue.Clear();
		itemQueue.Clear();
		strQueue.Clear();
	}
	
	// Clears summary messages
	public virtual void ClearSummary()
	{
		achievementSummaryQueue.Clear();
		itemSummaryQueue.Clear();
		zoneSummaryQueue.Clear();
	}

	public virtual void ShowSummary(bool b,bool isFail) {
		isShowingSummary = b;
		this.isFail=isFail;
		// Showing restarts the page timer and the fade-in, and hiding leaves state untouched.
		if (isShowingSummary)
		{
			initialSummaryTime=Time.time;
			state=0;		
		}
		
		// The failure layout centres Retry and Next at the same spot; only Retry is drawn and
		// hit-tested there.
		if (isFail)
		{
			cartButtonPositionX=0.3f;
			retryButtonPositionX=0.5f;
			nextButtonPositionX=0.5f;
			mapButtonPositionX=0.7f;			
		}
		else
		{
			cartButtonPositionX=0.3f;
			retryButtonPositionX=0.435f;
			nextButtonPositionX=0.565f;
			mapButtonPositionX=0.7f;
		}
	}

	public virtual bool IsShowingSummary() {
		return isShowingSummary;
	}
    public virtual int GetSummaryMessages()
    {
       // The total counts entries not yet removed by summary paging, across the three sections.
       return achievementSummaryQueue.length  +	zoneSummaryQueue.length +	itemSummaryQueue.length;
    }
    
    public virtual void LazyInitialization()
    {
		// Only the textures are localized again; the GUI styles and mapIcon keep what Start set.
		LocalizeTextures();
    }
    
    private void Localize()
    {
        LocalizeTextures();
        LocalizeGUIStyles();

    }
    
    #region Localization Functions
    private void LocalizeTextures()
    {
        // LocalizeImage returns a texture that replaces the field, so each call's result must be
        // assigned back.
        achievementsUnlockedTextures = Localization.LocalizeImage(achievementsUnlockedTextures);
        zonesUnlockedTextures = Localization.LocalizeImage(zonesUnlockedTextures);
        itemsUnlockedTextures = Localization.LocalizeImage(itemsUnlockedTextures);

        itemIcon = Localization.LocalizeImage(itemIcon);
        itemIcon2 = Localization.LocalizeImage(itemIcon2);
       
    }
    private void LocalizeGUIStyles()
    {
        // The bool differs between the small and large styles, so the two are localized with
        // different settings.
        Localization.LocalizeGUIStyle(textStyle, true);
        Localization.LocalizeGUIStyle(textStyleBig, false);
    }
    #endregion
}
