/// <summary>
/// Draws a clickable marker over a 3D point for one golem type and activates a target object when
/// it is clicked. Update keeps looking for a valid MainStateMachine and tracks whether the left
/// mouse button is held. OnGUI projects the object to screen space and sizes the marker by depth
/// and mouse distance. It then draws either a button or the locked texture, as decided by
/// NCompleted, which reads the counters on the state machine and returns -1 while the type is
/// locked.
/// </summary>
[System.Serializable]
public class MapButton : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Selects which counter and unlock rule NCompleted applies.
	/// </summary>
	public GolemType type;
	/// <summary>
	/// Drawn instead of the button while the type is locked; when unset, OnGUI returns before
	/// drawing anything.
	/// </summary>
	public UnityEngine.Texture2D locked;
	/// <summary>
	/// The pixel size of its normal background sets the marker's base width and height.
	/// </summary>
	public UnityEngine.GUIStyle button;
	public UnityEngine.Transform target;
	public float scale = 1f;
	public UnityEngine.Transform cam;
	/// <summary>
	/// Planet unlocks only when the sixteen other counters sum to more than this, so the default of
	/// 60 needs a total of 61.
	/// </summary>
	public int FINAL_CONDITION = 60;
	public int unlockCondition = 100;
	
	private MainStateMachine main;
	/// <summary>
	/// True from the frame the left button goes down through the frame it is released, so the click
	/// that GUI.Button reports on release still sees it.
	/// </summary>
	private bool buttonDown;
	
	public void Start()
	{
		FindValidStateMachine();
	}
	
	public void Update()
	{
		if (!main)
		{
			FindValidStateMachine();
		}
		if (UnityEngine.Input.GetMouseButtonDown(0))
		{
			buttonDown = true;
		}
		if (!UnityEngine.Input.GetMouseButton(0) && !UnityEngine.Input.GetMouseButtonUp(0))
		{
			buttonDown = false;
		}
	}
	
	/// <summary>
	/// Keeps the last MainStateMachine whose valid flag is set; if none is set, main is left
	/// unchanged and Update retries on the next frame.
	/// </summary>
	private void FindValidStateMachine()
	{
		MainStateMachine[] machines = (MainStateMachine[])UnityEngine.Object.FindObjectsOfType(typeof(MainStateMachine));
		for (int index = 0; index < machines.Length; index++)
		{
			if (machines[index].valid)
			{
				main = machines[index];
			}
		}
	}
	
	public void OnGUI()
	{
		if (!main || !transform.parent.gameObject.active)
		{
			return;
		}
		int screenHeight = UnityEngine.Screen.height;
		float size = scale;
		float distanceFactor = 3f;
		int maxMouseDistance = 100;
		UnityEngine.Vector3 offset = new UnityEngine.Vector3(0f, 1f, 0f);
		if (!locked)
		{
			return;
		}
		int buttonWidth = button.normal.background.width;
		int buttonHeight = button.normal.background.height;
		int completed = NCompleted(type);
		UnityEngine.Vector3 screenPos = cam.camera.WorldToScreenPoint(transform.position + offset);
		UnityEngine.Vector3 mousePos = new UnityEngine.Vector3(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y, UnityEngine.Input.mousePosition.z);
		// Only markers in front of the camera are drawn; a larger depth value puts farther markers
		// behind nearer ones.
		if (screenPos.z > 0)
		{
			UnityEngine.GUI.depth = (int)screenPos.z;
			float mouseDistance = (mousePos - screenPos).magnitude;
			if (mouseDistance < 25)
			{
				mouseDistance = 25;
			}
			if (mouseDistance > maxMouseDistance)
			{
				mouseDistance = maxMouseDistance;
			}
			// Mouse distance is clamped to 25..100 pixels, so hovering adds at most 0.075.
			// Example: z = 3 gives 2·atan2(3, 3) ≈ 1.571, plus 0.075 with the cursor on the
			// marker; a locked marker then shrinks to a third of that.
			size = 2 * UnityEngine.Mathf.Atan2(distanceFactor, screenPos.z) + 0.1f * (maxMouseDistance - mouseDistance) / maxMouseDistance;
			if (completed < 0)
			{
				size *= 0.333f;
			}
			// Centres the rect on the projected point and flips y, since screen y grows upward but
			// GUI y grows downward.
			UnityEngine.Rect rect = new UnityEngine.Rect(screenPos.x - buttonWidth / 2 * size, screenHeight - screenPos.y - buttonHeight / 2 * size, buttonWidth * size, buttonHeight * size);
			completed = NCompleted(type);
			if (completed >= 0)
			{
				if (UnityEngine.GUI.Button(rect, string.Empty, button) && buttonDown)
				{
					target.gameObject.active = true;
					// Hiding the parent also makes later OnGUI calls return at the first check.
					transform.parent.gameObject.active = false;
					transform.parent.parent.GetComponent<MainMenuMap>().drawGUI = false;
				}
			}
			else
			{
				UnityEngine.GUI.DrawTexture(rect, locked);
			}
		}
	}
	
	public virtual int NCompleted(GolemType type)
	{
		// -1 means locked; any other value is the counter for that type, and types not listed
		// below stay locked.
		int result = -1;
		if (type == GolemType.Crystal)
		{
			result = main.nCrystal;
		}
		else if (type == GolemType.Earth)
		{
			// Single elements unlock as nCrystal reaches 3 through 7, so nCrystal = 4 opens Earth
			// and Water but not Air.
			if (main.nCrystal >= 3) result = main.nEarth;
		}
		else if (type == GolemType.Water)
		{
			if (main.nCrystal >= 4) result = main.nWater;
		}
		else if (type == GolemType.Air)
		{
			if (main.nCrystal >= 5) result = main.nAir;
		}
		else if (type == GolemType.Fire)
		{
			if (main.nCrystal >= 6) result = main.nFire;
		}
		else if (type == GolemType.Darkness)
		{
			if (main.nCrystal >= 7) result = main.nDarkness;
		}
		else if (type == GolemType.Nature)
		{
			// Combined types need at least 2 in each of their two ingredient counters.
			if (main.nEarth >= 2 && main.nWater >= 2) result = main.nNature;
		}
		else if (type == GolemType.Mud)
		{
			if (main.nDarkness >= 2 && main.nWater >= 2) result = main.nMud;
		}
		else if (type == GolemType.Lava)
		{
			if (main.nEarth >= 2 && main.nFire >= 2) result = main.nLava;
		}
		else if (type == GolemType.Ice)
		{
			if (main.nWater >= 2 && main.nAir >= 2) result = main.nIce;
		}
		else if (type == GolemType.Plasma)
		{
			if (main.nDarkness >= 2 && main.nFire >= 2) result = main.nPlasma;
		}
		else if (type == GolemType.Mist)
		{
			if (main.nAir >= 2 && main.nDarkness >= 2) result = main.nMist;
		}
		else if (type == GolemType.Obsidian)
		{
			if (main.nEarth >= 2 && main.nDarkness >= 2) result = main.nObsidian;
		}
		else if (type == GolemType.Smoke)
		{
			if (main.nAir >= 2 && main.nFire >= 2) result = main.nSmoke;
		}
		else if (type == GolemType.Steam)
		{
			if (main.nWater >= 2 && main.nFire >= 2) result = main.nSteam;
		}
		else if (type == GolemType.Sand)
		{
			if (main.nAir >= 2 && main.nEarth >= 2) result = main.nSand;
		}
		else if (type == GolemType.Planet)
		{
			int total = main.nCrystal + main.nAir + main.nDarkness + main.nEarth + main.nFire + main.nWater + main.nNature + main.nMud + main.nSand + main.nLava + main.nIce + main.nPlasma + main.nMist + main.nObsidian + main.nSmoke + main.nSteam;
			if (total > FINAL_CONDITION) result = main.nPlanet;
		}
		return result;
	}
}
