// The host: starts the engine stand-in on a data folder and a scene, runs frames, passes the mouse and keys in,
// and reports what the last frame drew. Program.cs reads its commands from standard input; tests call it directly.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

internal static class Host
{
	static float mx, my;   // mouse in screen pixels, y from the bottom (as Input.mousePosition)
	static bool quitDone;
	/// <summary>True once the game called Application.Quit or the host quit.</summary>
	internal static bool Stopped { get { return Runtime.quitRequested; } }

	/// <summary>Resets the engine, loads the prefs of dataDir and builds scene (default: the splash).</summary>
	internal static void Start(string dataDir, string scene)
	{
		Runtime.Reset();
		quitDone = false;
		Resources.prefabs.Clear();
		Debug.lines.Clear();
		Application.dataDir = Path.GetFullPath(dataDir ?? "PlayerData");
		Directory.CreateDirectory(Application.dataDir);
		PlayerPrefs.Load();
		Runtime.SceneBuilder = Scenes.Build;
		mx = UnityEngine.Screen.width / 2f; my = UnityEngine.Screen.height / 2f;
		Runtime.LoadNow(scene ?? Scenes.First);
		Frame();
	}

	/// <summary>Runs one frame with the current mouse.</summary>
	internal static void Frame() { Frame(false); }
	static void Frame(bool button)
	{
		Input.SetMouse(mx, my, button);
		Runtime.Frame();
	}
	internal static void Frames(int n) { for (int i = 0; i < n && !Stopped; i++) Frame(); }

	/// <summary>Runs frames for that many seconds of game time.</summary>
	internal static void Wait(float seconds) { Frames(Math.Max(1, (int)Math.Ceiling(seconds / Runtime.Step - 1e-3))); }

	/// <summary>Where a target is, in screen pixels with y from the bottom: the newest drawn item of that name
	/// (texture, label or button text), else an active game object of that name seen by the main camera, else
	/// "X Y" (GUI pixels, y from the top, as Screen() prints). Null when not found.</summary>
	internal static Vector2? Locate(string target)
	{
		target = target.Trim();
		GuiItem item = Item(target);
		if (item != null) return new Vector2(item.rect.x + item.rect.width / 2, UnityEngine.Screen.height - (item.rect.y + item.rect.height / 2));
		foreach (GameObject g in Runtime.objects)
			if (g.name == target && !g.destroyed && g.activeInHierarchy && Camera.mainCamera != null)
			{
				Vector3 p = Camera.mainCamera.WorldToScreenPoint(g.transform.position);
				return new Vector2(p.x, p.y);
			}
		string[] xy = target.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
		if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
			&& float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
			return new Vector2(x, UnityEngine.Screen.height - y);
		return null;
	}
	static GuiItem Item(string name)
	{
		List<GuiItem> items = Gui.lastItems;
		for (int i = items.Count - 1; i >= 0; i--) if (items[i].name == name) return items[i];
		for (int i = items.Count - 1; i >= 0; i--) if (string.Equals(items[i].name, name, StringComparison.OrdinalIgnoreCase)) return items[i];
		return null;
	}

	/// <summary>Moves the mouse onto the target (one frame), presses (one frame), releases (one frame), then runs
	/// three more frames. False when the target is not found.</summary>
	internal static bool Click(string target)
	{
		Vector2? p = Locate(target);
		if (p == null) return false;
		mx = p.Value.x; my = p.Value.y;
		Frame(false);
		Frame(true);
		Frame(false);
		Frames(3);
		return true;
	}

	/// <summary>Presses on the target, moves by dx, dy (GUI pixels, y down) over five frames, releases.</summary>
	internal static bool Drag(string target, float dx, float dy, int button = 0)
	{
		Vector2? p = Locate(target);
		if (p == null) return false;
		mx = p.Value.x; my = p.Value.y;
		Frame(false);
		Input.button = button;
		Frame(true);
		for (int i = 0; i < 5; i++) { mx += dx / 5; my -= dy / 5; Frame(true); }
		Frame(false);
		Input.button = 0;
		Frames(3);
		return true;
	}

	/// <summary>Presses a key (Unity's names: escape, return, a, ...; backspace also deletes in the text field
	/// with focus) for one frame, then runs two more frames.</summary>
	internal static void Key(string key)
	{
		key = key.Trim().ToLowerInvariant();
		Input.PressKey(key);
		if (key == "backspace") Gui.typed = "\b";
		Frame();
		Frames(2);
	}

	/// <summary>Types text into the text field that has focus (the newest one drawn), then runs two frames.</summary>
	internal static void Type(string text)
	{
		Gui.typed = text;
		Frame();
		Frames(2);
	}

	/// <summary>What the last frame drew, one line an item: kind, name or text, x y width height (GUI pixels).</summary>
	internal static List<string> Screen()
	{
		var lines = new List<string>();
		foreach (GuiItem i in Gui.lastItems) lines.Add(i.ToString());
		return lines;
	}

	/// <summary>Ends: OnApplicationQuit on every script, prefs saved (once).</summary>
	internal static void Quit()
	{
		if (quitDone) return;
		quitDone = true;
		foreach (GameObject g in Runtime.objects.ToArray())
			if (!g.destroyed)
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour mb && !mb.destroyed) Runtime.Call(mb, "OnApplicationQuit");
		PlayerPrefs.Save();
		Runtime.quitRequested = true;
	}
}
