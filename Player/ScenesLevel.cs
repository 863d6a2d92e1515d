// The host's level scenes (JOBS rows 8-11): one plain level for every scene name in StaticFunctions' level
// table (GetNextLevelName) and the two tutorials. A floor walled round, a friendly golem of the world's element
// walking along +z over a switch, to a rune and then to an altar, an enemy golem aside (not in the tutorials); the
// level's scripts with their Inspector values.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

internal static partial class Scenes
{
	static Dictionary<string, KeyValuePair<GolemType, int>> levels;

	/// <summary>The level scenes: name to world and level index (the table gives the name of index+1).</summary>
	internal static Dictionary<string, KeyValuePair<GolemType, int>> Levels
	{
		get
		{
			if (levels != null) return levels;
			levels = new Dictionary<string, KeyValuePair<GolemType, int>>();
			levels["Crystal02_Tutorial2"] = new KeyValuePair<GolemType, int>(GolemType.Crystal, 0);
			for (int t = 0; t < 17; t++)
			{
				levels[FirstLevel((GolemType)t)] = new KeyValuePair<GolemType, int>((GolemType)t, 0);
				for (int i = 0; i < 10; i++)
				{
					string name = StaticFunctions.GetNextLevelName((GolemType)t, i);
					if (!string.IsNullOrEmpty(name)) levels[name] = new KeyValuePair<GolemType, int>((GolemType)t, i + 1);
				}
			}
			return levels;
		}
	}

	/// <summary>The scene of a world's level 0, which the table does not name: Crystal's is the first tutorial
	/// (MainMenu_iOS), the others are named as the one the code names, the test package's "Air_Tutorial".</summary>
	internal static string FirstLevel(GolemType type) { return type == GolemType.Crystal ? "Crystal01_Tutorial1" : type + "_Tutorial"; }

	[SceneMatch]
	static bool LevelScene(string sceneName)
	{
		if (!Levels.ContainsKey(sceneName)) return false;
		PlainLevel(sceneName);
		if (!TutorialExtras(sceneName)) EnemyGolem();
		return true;
	}

	/// <summary>An enemy golem (the one Death touch kills), set aside from the friendly golem's way.</summary>
	static void EnemyGolem()
	{
		GameObject enemy = Make("EnemyGolem", typeof(CharacterController), typeof(AudioSource), typeof(GolemController), typeof(Golem));
		enemy.transform.position = new Vector3(10, 0, 18);
		enemy.GetComponent<CharacterController>().localCenter = new Vector3(0, 1, 0);
		enemy.GetComponent<Golem>().isEnemy = true;
	}

	/// <summary>Builds the plain level; returns its LevelStateMachine. A level started directly (no state
	/// machine kept from the menus) gets one, with the world and index of the level table.</summary>
	internal static LevelStateMachine PlainLevel(string sceneName)
	{
		KeyValuePair<GolemType, int> level = Levels[sceneName];
		GolemType type = level.Key;
		if (MainStateMachine.GetMainStateMachine() == null)
		{
			EnsureMain();
			var main = MainStateMachine.GetMainStateMachine();
			main.currentLevelType = type;
			main.currentLevelIndex = level.Value;
			main.levelName = sceneName;
		}
		GolemType[] basic = StaticFunctions.GetBasicGolemTypes(type);
		Element element = (int)basic[0] <= (int)Element.Water ? (Element)(int)basic[0] : Element.Crystal;
		Element element2 = basic.Length > 1 ? (Element)(int)basic[1] : Element.Crystal;

		// The ground: a 40 x 40 floor with its top at y 0, walled round.
		Box("Floor", new Vector3(0, -0.5f, 5), new Vector3(40, 1, 40), false);
		Box("WallNorth", new Vector3(0, 1, 25), new Vector3(40, 2, 1), false);
		Box("WallSouth", new Vector3(0, 1, -15), new Vector3(40, 2, 1), false);
		Box("WallEast", new Vector3(20, 1, 5), new Vector3(1, 2, 40), false);
		Box("WallWest", new Vector3(-20, 1, 5), new Vector3(1, 2, 40), false);

		// What the scripts instantiate by name or through an Inspector field.
		Prefab("Exclamation", "Exclamation", typeof(MeshRenderer));
		Prefab("SwitchActivationDecal", "SwitchActivationDecal", typeof(MeshRenderer));
		GameObject oneShot = Prefab("RespawnOneShot", null);

		GameObject lsmGo = Make("LevelStateMachine", typeof(LevelStateMachine), typeof(AudioSource));
		lsmGo.tag = "LevelStateMachine";
		var lsm = lsmGo.GetComponent<LevelStateMachine>();
		WhiteFade fade = Fade();
		lsm.whiteFade = fade;

		var template = Make("LevelTemplate", typeof(LevelTemplate), typeof(AudioSource)).GetComponent<LevelTemplate>();
		template.type = type;
		Make("ReadySteadyGo", typeof(AudioSource), typeof(ReadySteadyGo)).GetComponent<ReadySteadyGo>().Art();

		// The camera: a pivot (OrbitCamera) that follows the golem, the camera above and behind it.
		var orbit = Make("OrbitCamera", typeof(OrbitCamera)).GetComponent<OrbitCamera>();
		GameObject camGo = Child(orbit.gameObject, "Main Camera", typeof(Camera), typeof(AudioListener));
		camGo.tag = "MainCamera";
		camGo.transform.localPosition = new Vector3(0, 14, -14);
		orbit.cam = camGo.transform;
		orbit.sty = new GUIStyle(); orbit.sty2 = new GUIStyle();

		// Input with its pause button (the menu icon) and the pause menu, disabled until paused. Made before the
		// golem: its Update must see the mouse-up before GolemController.Update drops the drag.
		var input = Make("InputHandler", typeof(InputHandler)).GetComponent<InputHandler>();
		input.playTexture = Tex("playTexture"); input.pauseTexture = Tex("pauseTexture");
		GameObject icon = Child(input.gameObject, "MenuIcon");
		input.pauseButton = GuiTex(icon, 1, 0, "pauseTexture", new Rect(-80, 10, 70, 70));
		input.pauseButton.texture = input.pauseTexture;
		lsm.menuIcon = icon.transform;
		var menu = Add<InGameMenu>(Make("InGameMenu"));
		menu.Art();
		menu.levelButtons = Texs("levelButton", 7);
		menu.whiteFade = fade;
		menu.enabled = false;
		input.inGameMenu = menu.transform;

		// The friendly golem, walking +z from the origin.
		GameObject golemGo = new GameObject("Golem");
		Add<CharacterController>(golemGo).localCenter = new Vector3(0, 1, 0);
		Add<AudioSource>(golemGo);
		Add<GolemController>(golemGo);
		var golem = Add<Golem>(golemGo);
		golem.elementType = element;
		golem.elementType2 = element2;
		golem.respawnOneShot = oneShot;
		golem.splashOneShot = oneShot;
		golem.leftHandBone = Child(golemGo, "LeftHand").transform;
		golem.leftHandBone.localPosition = new Vector3(-0.3f, 1.2f, 0.4f);
		golem.rightHandBone = Child(golemGo, "RightHand").transform;
		golem.rightHandBone.localPosition = new Vector3(0.3f, 1.2f, 0.4f);
		golem.mesh = Child(golemGo, "GolemMesh", typeof(MeshRenderer)).transform;
		orbit.target = golemGo.transform;

		// A switch on the way (it lowers a gate beside the path), the rune, then the altar.
		GameObject gate = Box("Gate", new Vector3(6, 1, 10), new Vector3(2, 2, 2), false);
		Add<InstantaneousTranslationAndRotation>(gate).finalPosition = new Vector3(6, -3, 10);
		var sw = Box("Switch", new Vector3(0, 0, 3), new Vector3(2, 0.5f, 2), true).AddComponent<CommonSwitch>();
		sw.targets = new[] { gate.transform };
		sw.requires = new CommonSwitch[0];
		sw.failTips = new string[0];

		GameObject runeGo = Make("Rune", typeof(MeshRenderer));
		runeGo.transform.position = new Vector3(0, 0.5f, 7);
		Add<SphereCollider>(runeGo).isTrigger = true;
		var rune = Add<Rune>(runeGo);
		rune.elementType = element;
		rune.respawnOneShot = oneShot;
		GameObject bill = Child(runeGo, "RuneBillboard", typeof(Billboard), typeof(TranslateSine));
		bill.GetComponent<TranslateSine>().amplitude = new Vector3(0, 0.25f, 0);
		bill.GetComponent<TranslateSine>().frequency = new Vector3(0, 3, 0);
		rune.billboard = bill.transform;

		var altar = Box("Altar", new Vector3(0, 1, 15), new Vector3(2, 2, 2), true).AddComponent<Altar>();
		Add<AudioSource>(altar.gameObject);
		altar.elementType = element;
		altar.rune1Targets = new Transform[0]; altar.rune2Targets = new Transform[0]; altar.rune3Targets = new Transform[0];

		var glass = Make("InGameHourGlass", typeof(GUITexture), typeof(InGameHourGlass)).GetComponent<InGameHourGlass>();
		glass.textures = Texs("hourglass", 9);
		GuiTex(glass.gameObject, 0, 1, "hourglass0", new Rect(10, -90, 60, 80)).texture = glass.textures[0];
		lsm.hourGlass = glass;

		// The mini-bar (bottom left) with its three items, each with its count text.
		var bar = Make("MiniBar", typeof(GUITexture), typeof(MiniBar)).GetComponent<MiniBar>();
		GuiTex(bar.gameObject, 0, 0, "miniBar", new Rect(0, 0, 100, 60));
		var items = new List<Transform>();
		foreach (ShopItem kind in new[] { ShopItem.ExtraTime, ShopItem.DeathTouch, ShopItem.Telekinesis })
		{
			GameObject it = Child(bar.gameObject, "MiniBarItem" + kind, typeof(GUITexture), typeof(MiniBarItem));
			GuiTex(it, 0, 0, "item" + kind, new Rect(10, items.Count * 70, 60, 60));
			var item = it.GetComponent<MiniBarItem>();
			item.itemType = kind;
			item.text = Child(it, "Count", typeof(GUIText)).GetComponent<GUIText>();
			item.bigText = new Font(); item.smallText = new Font();
			items.Add(it.transform);
		}
		bar.items = items.ToArray();

		var score = Make("ScoreMenu", typeof(ScoreMenu)).GetComponent<ScoreMenu>();
		score.Art();
		score.levelButtons = Texs("levelButton", 7);
		score.levelState = lsm;
		score.whiteFade = fade;
		lsm.scoreMenu = score;
		var fail = Make("FailMenu", typeof(FailMenu)).GetComponent<FailMenu>();
		fail.Art();
		fail.levelStateMachine = lsm;
		fail.whiteFade = fade;
		lsm.failMenu = fail;
		return lsm;
	}

	/// <summary>A GUITexture object placed by its pixel inset from the screen point (x, y) (0..1).</summary>
	static GUITexture GuiTex(GameObject go, float x, float y, string texture, Rect inset)
	{
		go.transform.position = new Vector3(x, y, 0);
		go.transform.localScale = new Vector3(0, 0, 1);
		GUITexture t = Get<GUITexture>(go);
		t.texture = Tex(texture);
		t.pixelInset = inset;
		return t;
	}

	/// <summary>A box collider (a trigger when trigger) of that size at position.</summary>
	static GameObject Box(string name, Vector3 position, Vector3 size, bool trigger)
	{
		GameObject go = Make(name, typeof(MeshRenderer));
		go.transform.position = position;
		var box = Add<BoxCollider>(go);
		box.size = size;
		box.isTrigger = trigger;
		return go;
	}

	/// <summary>Blank placeholders for the script's unset textures (named after the field) and plain styles.</summary>
	static void Art(this MonoBehaviour script)
	{
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (f.GetValue(script) == null)
			{
				if (f.FieldType == typeof(Texture2D)) f.SetValue(script, Tex(f.Name));
				else if (f.FieldType == typeof(GUIStyle)) f.SetValue(script, Style(f.Name));
			}
	}
}
