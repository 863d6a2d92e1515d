/*
 * Draws a three-slot profile selection screen with Unity's immediate-mode GUI and turns clicks and
 * key presses into ProfileManager calls. Awake caches the profile array and the localized button
 * texts. OnGUI then runs on every GUI event: it scales a 2048x1536 design layout to the screen,
 * draws each slot from the rects GetRectsForProfile picks, and switches between selecting,
 * creating, renaming and deleting through a set of boolean flags. Creation and renaming share the
 * single playerName buffer and the userPressEnter latch. Each create, rename or delete is followed
 * by InitializePlayerData, so the cached array matches ProfileManager again.
 */
using UnityEngine;
using System;
	
[Serializable]
public class ProfileScreen : MonoBehaviour
{
	// ------------------------------------------------------------------------
	// О Public Members Declaration О
	
	public Texture2D background;
	public Texture2D profile_selected;
	public Texture2D profile_tex;
	public Texture2D coinTexture;
	
	public GUISkin currentSkin;
	public GUIStyle backButton;

	public WhiteFade whiteFade;
	
	// ------------------------------------------------------------------------
	// О Private Members Declaration О
	
	private static Rect R1_PLAYER_NAME = 	new Rect(200, 122, 340, 180);
	/// <summary>
	/// These rects, and the R2 and R3 groups below, are in the 2048x1536 design space that OnGUI's
	/// matrix scales to the screen. The three groups place the same widgets for the first, second
	/// and third slot.
	/// </summary>
	private static Rect R1_BRONZE_MEDAL = 	new Rect(140, 490, 85, 52);
	private static Rect R1_SILVER_MEDAL = 	new Rect(329, 490, 85, 52);
	private static Rect R1_GOLD_MEDAL = 	new Rect(520, 490, 85, 52);
	private static Rect R1_MONEY_IMAGE = 	new Rect(325, 600, 100, 100);
	private static Rect R1_MONEY_SCORE = 	new Rect(148, 718, 450, 52);
	private static Rect R1_PLAYER_PROGRESS =new Rect(150, 980, 400, 256);
	
	
	private static Rect R2_PLAYER_NAME = 	new Rect(842, 240, 340, 180);
	private static Rect R2_BRONZE_MEDAL = 	new Rect(780, 600, 85, 52);
	private static Rect R2_SILVER_MEDAL = 	new Rect(968, 600, 85, 52);
	private static Rect R2_GOLD_MEDAL = 	new Rect(1160, 600, 85, 52);
	private static Rect R2_MONEY_IMAGE = 	new Rect(979, 686, 100, 100);
	private static Rect R2_MONEY_SCORE = 	new Rect(800, 808, 450, 52);
	private static Rect R2_PLAYER_PROGRESS =new Rect(820, 1100, 400, 256);
	
	private static Rect R3_PLAYER_NAME = 	new Rect(1520, 130, 340, 180);
	private static Rect R3_BRONZE_MEDAL = 	new Rect(1438, 510, 85, 52);
	private static Rect R3_SILVER_MEDAL = 	new Rect(1645, 510, 85, 52);
	private static Rect R3_GOLD_MEDAL = 	new Rect(1837, 510, 85, 52);
	private static Rect R3_MONEY_IMAGE = 	new Rect(1634, 594, 100, 100);
	private static Rect R3_MONEY_SCORE = 	new Rect(1462, 698, 450, 52);
	public  static Rect R3_PLAYER_PROGRESS =new Rect(1480, 982, 400, 256);
	
	// rects for the profile panels
	private static Rect R1_PANEL_RECT = 	new Rect(16, 	70, 713, 1242); 
	/// <summary>
	/// TCOORDS rects are normalized x, y, width and height into profile_tex, so one texture holds
	/// all the panel art. Each PANEL_RECT gives where that region is drawn, in design units.
	/// </summary>
	private static Rect R1_PANEL_TCOORDS= 	new Rect( 0.17993164f, 0.33984375f, 0.17407227f, 0.30322266f);
	private static Rect R1_PANEL_RECT_HOVER = 	new Rect(16, 	70, 713, 1242); 
	private static Rect R1_PANEL_TCOORDS_HOVER= new Rect(0.7390137f, 0.67211914f, 0.18774414f, 0.32788086f);
	
	private static Rect R2_PANEL_RECT = 	new Rect(648, 	134, 	711, 1299);
	private static Rect R2_PANEL_TCOORDS= 	new Rect(0.35424805f, 	0.34179688f, 	0.17358398f, 	0.31713867f);
	private static Rect R2_PANEL_RECT_HOVER = 	new Rect(648, 	134, 	812, 1399);
	private static Rect R2_PANEL_TCOORDS_HOVER= new Rect(0.34716797f, 	0.65844727f, 	0.19824219f, 	0.34155273f);
	
	private static Rect R3_PANEL_RECT = 	new Rect(1300, 	22, 	736, 1299);
	private static Rect R3_PANEL_TCOORDS= 	new Rect(0,				0.3293457f, 	0.1796875f, 	0.31713867f);	
	private static Rect R3_PANEL_RECT_HOVER = 	new Rect(16, 	70, 	713, 1242);
	private static Rect R3_PANEL_TCOORDS_HOVER= new Rect(0.5456543f, 	0.66625977f, 	0.19311523f, 	0.33374023f);
	
	/// <summary>
	/// Where profile_selected is drawn to mark the active slot.
	/// </summary>
	private static Rect R1_PROFILE_SELECTED = new Rect(100, 	142, 128, 	128);
	private static Rect R2_PROFILE_SELECTED = new Rect(742, 	260, 128, 	128);
	private static Rect R3_PROFILE_SELECTED = new Rect(1420, 	130, 128, 	128);
	
	// rect for showing the delete panel
	private static Rect R_DELETE_PANEL = 		new Rect( 352, 	  388, 1430, 753);
	/// <summary>
	/// The confirmation dialog comes from the same atlas. Its text area starts 40 units in from the
	/// panel's top-left corner (392 - 352 and 428 - 388).
	/// </summary>
	private static Rect R_DELETE_PANEL_TCOORDS= new Rect(0.5839844f, 0.47924805f, 0.3491211f, 0.18383789f);
	private static Rect R_DELETE_PANEL_TEXT = 	new Rect( 392, 	  428, 1390, 313);
	
	// Row for actions on profile
	private static Rect R_DELETE = 				new Rect(0, 		1280, 256, 256);
	/// <summary>
	/// Delete and rename sit side by side at the bottom-left, each 256 design units square. Accept
	/// and cancel belong to the confirmation dialog.
	/// </summary>
	private static Rect R_RENAME = 				new Rect(256,		1280, 256, 256);
	private static Rect R_ACCEPT_DELETE =		new Rect(550, 		800, 256, 256);
	private static Rect R_CANCEL_DELETE =		new Rect(1256, 		800, 256, 256);
	
	// Usefull for resizing
	private static float originalHeight = 1536;
	/// <summary>
	/// With originalHeight, this is the resolution the layout was authored for. The GUI matrix
	/// scales by screen size divided by these values.
	/// </summary>
	private static float originalWidth = 	2048;
	
	// Cache the player's data
	private PlayerData[] playersData;
	
	/// <summary>
	/// Keeps OnGUI from reading playersData before InitializePlayerData has filled it.
	/// </summary>
	private bool isDataLoaded;
	
	/// <summary>
	/// Edit buffer shared by profile creation and renaming. Only one of them runs at a time, and
	/// both clear the buffer when they commit.
	/// </summary>
	private string playerName = string.Empty;
	
	/// <summary>
	/// Set once Return has committed a name. While it is set, further Return presses are ignored
	/// and the text field is not drawn. The create buttons clear it, and so does any non-Return
	/// event during renaming.
	/// </summary>
	private bool userPressEnter;
	
	/// <summary>
	/// Only slots 2 and 3 can be created from this screen. At most one of these flags is set,
	/// because each create button clears the other.
	/// </summary>
	private bool isProfile_2_InCreation;
	private bool isProfile_3_InCreation;
	
	/// <summary>
	/// Both are hidden as soon as either create button is pressed, so a second creation can't start
	/// until CreateProfile or RenameProfile shows them again.
	/// </summary>
	private bool showProfile_2_CreateButton = true;
	private bool showProfile_3_CreateButton = true;
	
	/// <summary>
	/// At most one is set, and it matches the active profile. While any is set, the name buttons
	/// are hidden and the rename and delete buttons are disabled.
	/// </summary>
	private bool isProfile_1_InRename;
	private bool isProfile_2_InRename;
	private bool isProfile_3_InRename;
	
	/// <summary>
	/// Switches the bottom area from the delete button to the confirmation dialog.
	/// </summary>
	private bool showDeletePanel;
	
	private string acceptText, cancelText, createText, deleteText, renameText, confirmText;
	
	// ------------------------------------------------------------------------
	// О Unity Events Declaration О
	
	public virtual void Awake()
	{
		// Load the profiles data
		InitializePlayerData();
		// InitializePlayerData runs first, so that when no profile was active, Profile1 is made
		// active before its language is read here.
		PlayerData player = ProfileManager.GetActivePlayerData();
		// Initialize the texts
		TextManager.LoadLanguage(player.language);
		// Texts are fetched once and cached; OnGUI reads only these fields.
		acceptText = TextManager.GetText("accept_btn");
		cancelText = TextManager.GetText("cancel_btn");
		createText = TextManager.GetText("create_btn");
		deleteText = TextManager.GetText("delete_btn");
		renameText = TextManager.GetText("rename_btn");
		confirmText = TextManager.GetText("confirm_delete_profile_dlg");
	}
	
	public virtual void OnGUI()
	{
		// The caller's skin and matrix are saved here and restored at the end, so other OnGUI code
		// is unaffected by this screen's scaling.
		GUISkin previousSkin = GUI.skin;
		Matrix4x4 m = GUI.matrix;
		GUI.skin = currentSkin;
		
		// Scales the layout to the screen on each axis separately. On 1024x768 both factors are
		// 0.5, so R_DELETE at (0, 1280) lands at (0, 640) pixels.
		GUI.matrix = Matrix4x4.TRS( Vector3.zero, Quaternion.identity, new Vector3(Screen.width / originalWidth, Screen.height / originalHeight, 1.0f));
				
		// Screen width in design units when the height is matched: on 1024x768 this is 1536 / 768
		// * 1024 = 2048.
		float oldHeight_screenWidth = originalHeight / Screen.height * Screen.width;
		
		GUI.DrawTexture(new Rect(0,0, oldHeight_screenWidth + Screen.width, oldHeight_screenWidth + Screen.height), background);
		
		// Draw the back button
		GUIStyle backStyle = currentSkin.customStyles[2];
		// The back button is square, sized to the height of its style's normal background texture.
		int buttonSize = backStyle.normal.background.height;
		Rect backRect = new Rect(1812, 1284, buttonSize, buttonSize);
		if(GUI.Button(backRect, string.Empty, backStyle))
		{
		}
		
		if( isDataLoaded )
		{
			// Draw the profiles
			GUIStyle playerNameStyle = currentSkin.customStyles[0];
			GUIStyle playerProgressStyle = currentSkin.customStyles[1];
	
			// Show the containers
			GUI.DrawTextureWithTexCoords(R1_PANEL_RECT, profile_tex, R1_PANEL_TCOORDS);
			GUI.DrawTextureWithTexCoords(R2_PANEL_RECT, profile_tex, R2_PANEL_TCOORDS);
			GUI.DrawTextureWithTexCoords(R3_PANEL_RECT, profile_tex, R3_PANEL_TCOORDS);
			
			
			// Assumes playersData holds at least three entries; a null entry means the slot is
			// empty. playerIndex + 1 is cast to PROFILE_RACK, so slot 0 is Profile1, matching the
			// int comparison with activeProfile below.
			for ( int playerIndex = 0; playerIndex < 3; playerIndex++)
			{
				PlayerData player = playersData[playerIndex]; // get data per loop
				Rect[] guiRects = GetRectsForProfile((PROFILE_RACK)(playerIndex + 1));
				if ( player != null ) // A player exists
				{
					// While any profile is being renamed, the name buttons are not drawn. This
					// leaves the name rect free for the rename text field and prevents a profile
					// switch mid-edit.
					if( !isProfile_1_InRename && !isProfile_2_InRename && !isProfile_3_InRename )
					{
						if(GUI.Button(guiRects[0], player.playerName))
						{
							// Clicking a name makes that profile active and reloads the main state
							// machine.
							ProfileManager.ChangeProfile((PROFILE_RACK)(playerIndex + 1));
							MainStateMachine.GetMainStateMachine().Load();
						}
					}
					
					int[] medals = player.GetMedals();
					
					// guiRects[1] is the gold position, so medals[2] is shown at gold and
					// medals[0] at bronze.
					GUI.Label(guiRects[1], medals[2].ToString(), playerNameStyle);
					GUI.Label(guiRects[2], medals[1].ToString(), playerNameStyle);
					GUI.Label(guiRects[3], medals[0].ToString(), playerNameStyle);
					GUI.DrawTexture(guiRects[4], coinTexture);
					GUI.Label(guiRects[5], player.playerScore.ToString(), playerNameStyle);
					GUI.Label(guiRects[6], player.playerProgress.ToString() + " %", playerProgressStyle);
					
					// The int comparison relies on Profile1 to Profile3 being 1 to 3, as in the
					// cast above.
					if((int)ProfileManager.activeProfile == playerIndex + 1)
					{
						GUI.DrawTexture(guiRects[7], profile_selected);
					}
					
					// Only the slot whose rename flag is set draws the text field, in place of its
					// name button.
					switch(playerIndex)
					{
						case 0:
							if(isProfile_1_InRename)	RenamingProfile(guiRects[0]);	
							break;
						case 1:
							if(isProfile_2_InRename) RenamingProfile(guiRects[0]);	
							break;
						case 2:
							if(isProfile_3_InRename) RenamingProfile(guiRects[0]);
							break;
					}
				} else { // No player found, it's a "Create button" that we have
					// Slot 0 has no case here, so an empty first slot draws nothing; slots 1 and 2
					// show a create button.
					switch(playerIndex)
					{
						case 1:
							// Create Button for Profile2
							if(showProfile_2_CreateButton  &&	GUI.Button(guiRects[0], createText))
							{
								// Starting creation on slot 2 cancels any creation on slot 3 and
								// hides both create buttons, so only one text field is live.
								// Clearing userPressEnter lets the field appear.
								isProfile_2_InCreation = true;
								isProfile_3_InCreation = false;
								showProfile_2_CreateButton = false;
								showProfile_3_CreateButton = false;
								userPressEnter = false;
							}
							if(isProfile_2_InCreation)
							{
								Event currentEvent = Event.current;
								// Return commits only when the buffer is non-empty and no commit
								// has happened since the field was shown.
								if(currentEvent.keyCode == KeyCode.Return && !userPressEnter && !playerName.Equals(string.Empty))
								{
									CreateProfile(PROFILE_RACK.Profile2);
								}
								
								if(!userPressEnter)
								{
									// The field is capped at 10 characters and takes the rect the
									// create button used.
									playerName = GUI.TextField(guiRects[0], playerName, 10);
								}
							}
							break;
						
						case 2:
							// Create Button for Profile3
							if(showProfile_3_CreateButton && GUI.Button(guiRects[0], createText))
							{
								// Same flow as slot 2, committing to Profile3.
								isProfile_2_InCreation = false;
								isProfile_3_InCreation = true;
								showProfile_2_CreateButton = false;
								showProfile_3_CreateButton = false;
								userPressEnter = false;
							}
							if(isProfile_3_InCreation)
							{
								Event currentEvent = Event.current;
								if(currentEvent.keyCode == KeyCode.Return && !userPressEnter && !playerName.Equals(string.Empty))
								{
									CreateProfile(PROFILE_RACK.Profile3);
								}
								
								if(!userPressEnter)
								{
									playerName = GUI.TextField(guiRects[0], playerName, 10);
								}
							}
							break;
					}
				}
			}
		}
		
		
		
		// Common button and styles
		GUIStyle smallTwoLinesStyle = currentSkin.customStyles[4];
		
		//Draw the delete and rename buttons
		if(!showDeletePanel)
		{
			// Show the buttons
			GUI.enabled = (!isProfile_1_InRename && !isProfile_2_InRename && !isProfile_3_InRename) ;
			
			// Deleting is offered only when Profile2 or Profile3 is active, never Profile1.
			// GUI.enabled above greys the button out while a rename is running.
			if( ProfileManager.activeProfile != PROFILE_RACK.Profile1
			   && ProfileManager.activeProfile != PROFILE_RACK.ProfileNone)
			{
				if(GUI.Button(R_DELETE, deleteText))
				{
					showDeletePanel = true;
				}
			}
			
		} else {
			// Draw the panel and the question
			GUI.DrawTextureWithTexCoords(R_DELETE_PANEL, profile_tex, R_DELETE_PANEL_TCOORDS);
			GUI.Label(R_DELETE_PANEL_TEXT, confirmText, smallTwoLinesStyle);
			if(GUI.Button(R_ACCEPT_DELETE, acceptText, smallTwoLinesStyle))
			{
				// After deletion, the state machine reloads and the cache is refreshed.
				// InitializePlayerData falls back to Profile1 if no profile is active.
				ProfileManager.DeleteActiveProfile();
				MainStateMachine.GetMainStateMachine().Load();
				InitializePlayerData();
				showDeletePanel = false;
			}
			
			if(GUI.Button(R_CANCEL_DELETE, cancelText, smallTwoLinesStyle))
			{
				showDeletePanel = false;
			}
		}
		// Recomputed here because the dialog branch leaves GUI.enabled untouched. The rename
		// button is disabled while a rename is already running.
		GUI.enabled = (!isProfile_1_InRename && !isProfile_2_InRename && !isProfile_3_InRename) ;
		if(GUI.Button(R_RENAME, renameText))
		{
			PlayerData player = ProfileManager.activePlayerData;
			// The buffer starts from the current name, so the player edits it rather than retyping
			// it.
			playerName = player.playerName;
			PROFILE_RACK activeP = ProfileManager.activeProfile;
			
			// Exactly one rename flag is set, for the active slot. With ProfileNone no flag is set
			// and nothing happens.
			if( activeP == PROFILE_RACK.Profile1)
			{
				isProfile_1_InRename = true;
				isProfile_2_InRename = false;
				isProfile_3_InRename = false;
			} else if( activeP == PROFILE_RACK.Profile2)
			{
				isProfile_1_InRename = false;
				isProfile_2_InRename = true;
				isProfile_3_InRename = false;
			} else if( activeP == PROFILE_RACK.Profile3)
			{
				isProfile_1_InRename = false;
				isProfile_2_InRename = false;
				isProfile_3_InRename = true;
			}	
		}
		
		// Re-enabled before the matrix and skin are restored, so later GUI code isn't left
		// disabled.
		GUI.enabled = true;
		
		GUI.matrix = m;
		GUI.skin = previousSkin;
	}
	
	// ------------------------------------------------------------------------
	// О Private Methods Declaration О

	private void InitializePlayerData()
	{
		// isDataLoaded is false only while the array is being replaced.
		isDataLoaded = false;
		playersData = ProfileManager.GetProfilesData();
		
		// Hack to select the profile1 as active
		if(ProfileManager.activeProfile == PROFILE_RACK.ProfileNone)
		{
			// Ensures an active profile exists, which Awake and the delete flow depend on.
			ProfileManager.SetActiveProfile(PROFILE_RACK.Profile1);
		}
		
		isDataLoaded = true;
	}
	
	private void CreateProfile(PROFILE_RACK rack)
	{
		// The latch is set first, so the text field stops drawing for this event and the same
		// Return can't create twice.
		userPressEnter = true;
		ProfileManager.CreateProfile(rack, playerName, true, true);
		MainStateMachine.GetMainStateMachine().Load();
		InitializePlayerData();
		isProfile_2_InCreation = false;
		isProfile_3_InCreation = false;
		// Resets the creation UI: the create buttons return for any slot still empty, and the
		// buffer is cleared.
		showProfile_2_CreateButton = true;
		showProfile_3_CreateButton = true;
		playerName = string.Empty;
	}	
	
	private void RenamingProfile(Rect rect)
	{
		Event currentEvent = Event.current;
		// Any non-Return event clears userPressEnter. This is how the field reappears when
		// renaming starts after a creation left the latch set.
		if(currentEvent.keyCode == KeyCode.Return && !userPressEnter && !playerName.Equals(string.Empty))
		{
			RenameProfile(playerName);
		} else {
			userPressEnter = false;
		}
		Debug.Log("!userPressEnter " + !userPressEnter);
		
		if(!userPressEnter)
		{
			// Edits the name inside the slot's name rect, capped at 10 characters.
			playerName = GUI.TextField(rect, playerName, 10);
		}	
	}
		
	private void RenameProfile(string newName)
	{
		// Renames the activePlayerData object and saves it. Re-reading the profiles then refreshes
		// the array that OnGUI draws.
		userPressEnter = true;
		PlayerData player = ProfileManager.activePlayerData;
		player.playerName = newName;
		ProfileManager.SaveActiveProfile();
		InitializePlayerData();
		
		// Clears every creation and rename flag, so the screen returns to plain selection.
		isProfile_2_InCreation = false;
		isProfile_3_InCreation = false;
		showProfile_2_CreateButton = true;
		showProfile_3_CreateButton = true;
		
		isProfile_1_InRename = false;
		isProfile_2_InRename = false;
		isProfile_3_InRename = false;
		
		playerName = string.Empty;
	}
	
	private Rect[] GetRectsForProfile(PROFILE_RACK rack){
		// Slot layout: 0 name, 1 gold, 2 silver, 3 bronze, 4 coin image, 5 score, 6 progress, 7
		// selection marker, 8 and 9 hover rect and texture coordinates. A rack other than Profile1
		// to Profile3 leaves all ten as zero rects.
		Rect[] rects = new Rect[10];
		switch(rack)
		{
			case PROFILE_RACK.Profile1:
				rects[0] = R1_PLAYER_NAME;
				rects[1] = R1_GOLD_MEDAL;
				rects[2] = R1_SILVER_MEDAL;
				rects[3] = R1_BRONZE_MEDAL;
				rects[4] = R1_MONEY_IMAGE;
				rects[5] = R1_MONEY_SCORE;
				rects[6] = R1_PLAYER_PROGRESS;
				rects[7] = R1_PROFILE_SELECTED;
				rects[8] = R1_PANEL_RECT_HOVER;
				rects[9] = R1_PANEL_TCOORDS_HOVER;
				break;
			case PROFILE_RACK.Profile2:
				rects[0] = R2_PLAYER_NAME;
				rects[1] = R2_GOLD_MEDAL;
				rects[2] = R2_SILVER_MEDAL;
				rects[3] = R2_BRONZE_MEDAL;
				rects[4] = R2_MONEY_IMAGE;
				rects[5] = R2_MONEY_SCORE;
				rects[6] = R2_PLAYER_PROGRESS;
				rects[7] = R2_PROFILE_SELECTED;
				rects[8] = R2_PANEL_RECT_HOVER;
				rects[9] = R2_PANEL_TCOORDS_HOVER;
				break;
			case PROFILE_RACK.Profile3:
				rects[0] = R3_PLAYER_NAME;
				rects[1] = R3_GOLD_MEDAL;
				rects[2] = R3_SILVER_MEDAL;
				rects[3] = R3_BRONZE_MEDAL;
				rects[4] = R3_MONEY_IMAGE;
				rects[5] = R3_MONEY_SCORE;
				rects[6] = R3_PLAYER_PROGRESS;
				rects[7] = R3_PROFILE_SELECTED;
				rects[8] = R2_PANEL_RECT_HOVER;
				rects[9] = R2_PANEL_TCOORDS_HOVER;
				break;
		}
		return rects;
	}
}
