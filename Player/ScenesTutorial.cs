// The host's tutorial scenes (JOBS row 12): what Crystal01_Tutorial1 and Crystal02_Tutorial2 add on top of the
// plain level (ScenesLevel.cs calls TutorialExtras after PlainLevel): the tutorial script with its dialogs (each a
// Dialog with its close button, over a DialogManager speech bubble whose DialogText reads the tutorial text) and
// its markers. Art is blank placeholders; flags keep their code defaults.
using UnityEngine;

internal static partial class Scenes
{
	/// <summary>Adds the tutorial of the scene, if it is one (then true); the plain level is already built.</summary>
	internal static bool TutorialExtras(string sceneName)
	{
		if (sceneName == "Crystal01_Tutorial1")
		{
			var t = Make("Tutorial", typeof(Tutorial1)).GetComponent<Tutorial1>();
			t.tutorialDialogs = Dialogs(t.transform, 1, 7);
			t.markers = Markers("Marker", 3);
			t.markers2 = Markers("Marker2_", 2);
			t.inputHandler = Newest<InputHandler>();
			t.golemController = Newest<GolemController>();
			t.levelState = Newest<LevelStateMachine>();
			t.whiteFade = t.levelState.whiteFade;
			return true;
		}
		else if (sceneName == "Crystal02_Tutorial2")
		{
			var t = Make("Tutorial", typeof(Tutorial2)).GetComponent<Tutorial2>();
			t.tutorialDialogs = Dialogs(t.transform, 8, 9);
			t.markers = Markers("Marker", 7);
			t.inputHandler = Newest<InputHandler>();
			t.golemController = Newest<GolemController>();
			t.levelState = Newest<LevelStateMachine>();
			t.orbitCam = Newest<OrbitCamera>();
			t.cam = t.orbitCam.cam;
			t.whiteFade = t.levelState.whiteFade;
			return true;
		}
		return false;
	}

	/// <summary>This scene's T: while a scene is built the old scene's objects are still there, the newest is ours.</summary>
	static T Newest<T>() where T : Object
	{
		Object[] all = Object.FindObjectsOfType(typeof(T));
		return (T)all[all.Length - 1];
	}

	/// <summary>n hidden dialogs reading the texts tutorial_in_game_ios_NN from first on; closing one tells the
	/// tutorial (DialogCloseCallback).</summary>
	static Dialog[] Dialogs(Transform tutorial, int first, int n)
	{
		var font = new Font();
		var dialogs = new Dialog[n];
		for (int i = 0; i < n; i++)
		{
			GameObject d = MakeInactive("Dialog" + i, typeof(Dialog));
			dialogs[i] = d.GetComponent<Dialog>();
			dialogs[i].closeButtonStyle = Style("dialogClose");
			dialogs[i].closeCallbackObject = tutorial;
			var manager = Child(d, "DialogManager", typeof(DialogManager)).GetComponent<DialogManager>();
			manager.textStyle = new GUIStyle { font = font };
			manager.textStyleBig = new GUIStyle { font = font };
			GuiTex(Child(manager.gameObject, "SpeechBubble"), 0.5f, 0.5f, "dialog_box_01", new Rect(-200, -60, 400, 120));
			GameObject text = Child(manager.gameObject, "Text", typeof(GUIText), typeof(DialogText));
			text.transform.localPosition = new Vector3(0.5f, 0.5f, 0);
			text.GetComponent<DialogText>().textKey = "tutorial_in_game_ios_" + (first + i).ToString("00");
		}
		return dialogs;
	}

	/// <summary>n hidden markers (billboards over the level).</summary>
	static Billboard[] Markers(string prefix, int n)
	{
		var markers = new Billboard[n];
		for (int i = 0; i < n; i++)
		{
			markers[i] = MakeInactive(prefix + i, typeof(MeshRenderer), typeof(Billboard)).GetComponent<Billboard>();
			markers[i].transform.position = new Vector3(0, 2, 3 + 4 * i);
		}
		return markers;
	}
}
