/*
 * Shows the end-of-level banner: a score banner after a win, or a fail banner named after
 * onFailShowGolemWithElementType. The object deactivates itself in Start, and OpenResults
 * reactivates it after recording the outcome and computing points. OnGUI draws inside a fixed
 * 1920x1080 frame that is scaled to the screen height and centred across the width.
 */
using UnityEngine;

public class ResultScreen : MonoBehaviour
{
	// Images
	public Element onFailShowGolemWithElementType;
	public Texture2D[] trophyImages;
	public Texture2D[] coinsImages;
	
	public GUIStyle retryButton;
	public GUIStyle mapButton;
	public GUIStyle nextButton;
	
	private Texture2D bannerScore;
	private Texture2D bannerFail;

	private bool isVictory;
	private TrophyType playerTrophy;
	private float leftTime;
	private int points;

	// Original resolution of the frame
	private float originalWidth = 1920;
	private float originalHeight = 1080;
	private Vector3 scale;
		
	void Awake() {
		// Concatenating with an empty string turns the enum value into its name, which becomes the
		// prefix of the fail texture's name.
		string golemWithElementType = string.Empty + onFailShowGolemWithElementType;

		bannerScore = Localization.GetTextureByLanguageAndDevice("base_score", true);
		bannerFail  = Localization.GetTextureByLanguageAndDevice(golemWithElementType + "_fail", true);
	}
	
	void OnDestroy() {
		// Under editor, all image files are always in memory, except during play
		if (bannerScore && !Application.isEditor)
			Destroy(bannerScore);
		if (bannerFail && !Application.isEditor)
			Destroy(bannerFail);	
	}
	
	void Start () {
		gameObject.active = false;
	}
	
	void OnGUI() {
		// Scale properly
		
		// Since the frame has a fixed resolution it needs to be scaled according to
		// the screen resolution
		scale.y = Screen.height / originalHeight;
		// Scaling both axes by the height ratio keeps the frame's aspect ratio.
		scale.x = scale.y;
		scale.z = 1;
		
		Matrix4x4 before = GUI.matrix;
		
		float currentWidthRatio = Screen.width / originalWidth;
		
		// Shifts the scaled frame so it sits centred across the width. On a 1280x1024 screen,
		// scale is about 0.948 and the width ratio 0.667, so the frame, now about 1820 pixels
		// wide, moves about 270 pixels left.
		GUI.matrix = Matrix4x4.TRS(new Vector3(((currentWidthRatio - scale.y) / 2) * originalWidth, 0, 0), Quaternion.identity, scale);
				
		// Draw the GUI
		if(isVictory) {
		  GUI.DrawTexture(GetCenteredRect(bannerScore), bannerScore);
		} else {
		  GUI.DrawTexture(GetCenteredRect(bannerFail), bannerFail);
		}
	
		// Restore GUI settings
		GUI.matrix = before;
	}
	
	/// <summary>
	/// On a loss only isVictory changes; trophy, time and points keep their earlier values. Points
	/// are the trophy base plus 100 per second of leftTime beyond medalTime. For example, Silver
	/// with 30 s left and a medal time of 20 gives 5000 + 1000 = 6000; less time than medalTime
	/// subtracts.
	/// </summary>
	public void OpenResults(bool isPlayerVictory, TrophyType trophy, float leftTime, float medalTime) {
		isVictory = isPlayerVictory;
		
		if (isPlayerVictory) {
			this.playerTrophy = trophy;
			this.leftTime = leftTime;
			points = (int)(GetPointsByTrophy(trophy) + (leftTime - medalTime)*100);
		}
		
		gameObject.active = true;
	}
	
	/// <summary>
	/// The Rect is in the 1920x1080 frame's units, so it relies on GUI.matrix already being set.
	/// The halves use integer division.
	/// </summary>
	Rect GetCenteredRect(Texture2D image) {
		float x = originalWidth / 2 - image.width / 2;
		float y = originalHeight / 2 - image.height / 2;
	
		return new Rect(x, y, image.width, image.height);
	}
	
	/// <summary>
	/// Any value other than Bronze, Silver or Gold gives 0.
	/// </summary>
	int GetPointsByTrophy(TrophyType trophy) {
		int points = 0;
		
		switch (trophy) {
		case TrophyType.Bronze:
			points = 1000;
			break;
		case TrophyType.Silver:
			points = 5000;
			break;
		case TrophyType.Gold:
			points = 10000;
			break;
		}
		
		return points;
	}
}
