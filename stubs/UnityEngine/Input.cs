// Stand-in for the Unity 4 engine (UnityEngine): Input (the host's mouse and keys for the frame), Touch, Screen,
// Resolution, SystemInfo and Time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Input
	{
		Input() { }
		static Vector3 mouse, lastMouse, delta;
		static bool held, wasHeld, nextHeld;
		internal static bool down, up;
		/// <summary>The mouse button the host holds: 0 the left one (the one the GUI answers), 1 the right one.</summary>
		internal static int button;
		static readonly HashSet<string> keys = new HashSet<string>(), nextKeys = new HashSet<string>();

		internal static void Reset() { mouse = lastMouse = delta = new Vector3(0, 0, 0); held = wasHeld = nextHeld = down = up = false; button = 0; keys.Clear(); nextKeys.Clear(); }
		/// <summary>The host sets the mouse (screen pixels, y from the bottom) and the left button for the next frame.</summary>
		internal static void SetMouse(float x, float y, bool button) { mouse = new Vector3(x, y, 0); nextHeld = button; }
		/// <summary>The host presses a key (Unity's key name: "escape", "return", "a", ...) for the next frame.</summary>
		internal static void PressKey(string key) { nextKeys.Add(key.ToLowerInvariant()); }
		internal static void BeginFrame()
		{
			wasHeld = held; held = nextHeld;
			down = held && !wasHeld && button == 0; up = !held && wasHeld && button == 0;
			delta = mouse - lastMouse; lastMouse = mouse;
			keys.Clear();
			foreach (string k in nextKeys) keys.Add(k);
			nextKeys.Clear();
			Event.cur.keyCode = 0;
			foreach (string k in keys) Event.cur.keyCode = KeyCodeOf(k);
		}
		internal static KeyCode KeyCodeOf(string k)
		{
			switch (k)
			{
				case "escape": return KeyCode.Escape;
				case "return": return KeyCode.Return;
				case "menu": return KeyCode.Menu;
				case "backspace": return (KeyCode)8;
				case "space": return (KeyCode)32;
			}
			return k.Length == 1 ? (KeyCode)k[0] : 0;
		}
		static string NameOf(KeyCode k)
		{
			if (k == KeyCode.Escape) return "escape";
			if (k == KeyCode.Return) return "return";
			if (k == KeyCode.Menu) return "menu";
			return ((char)(int)k).ToString();
		}

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButton(int button) { return button == Input.button && held; }
		public static bool GetMouseButtonDown(int button) { return button == Input.button && held && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return button == Input.button && !held && wasHeld; }
		/// <summary>
		/// A key pressed by the host counts as held for one frame only, so GetKey and GetKeyDown
		/// give the same answer; a key cannot stay held across frames as it can in Unity.
		/// </summary>
		public static bool GetKey(string name) { return keys.Contains(name.ToLowerInvariant()); }
		public static bool GetKeyDown(string name) { return keys.Contains(name.ToLowerInvariant()); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(NameOf(key)); }
		/// <summary>
		/// Returns the raw value, without the smoothing Unity applies to keyboard axes.
		/// </summary>
		public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }
		public static float GetAxisRaw(string axisName)
		{
			switch (axisName)
			{
				case "Mouse X": return delta.x * 0.1f;
				case "Mouse Y": return delta.y * 0.1f;
				case "Horizontal": return (Has("right", "d") ? 1 : 0) - (Has("left", "a") ? 1 : 0);
				case "Vertical": return (Has("up", "w") ? 1 : 0) - (Has("down", "s") ? 1 : 0);
			}
			return 0;
		}
		static bool Has(string a, string b) { return keys.Contains(a) || keys.Contains(b); }
		public static Touch[] touches { get { return new Touch[0]; } }
		public static int touchCount { get { return 0; } }
	}

	public struct Touch
	{
		public Vector2 position, deltaPosition;
	}

	public struct Resolution
	{
		public int width, height;
	}

	public sealed class Screen
	{
		Screen() { }
		internal static int w = 1024, h = 768;
		public static int width { get { return w; } }
		public static int height { get { return h; } }
		public static Resolution currentResolution { get { return new Resolution { width = w, height = h }; } }
		public static Resolution[] resolutions
		{
			get
			{
				return new[] { new Resolution { width = 800, height = 600 }, new Resolution { width = 1024, height = 768 },
					new Resolution { width = 1280, height = 720 }, new Resolution { width = 1920, height = 1080 } };
			}
		}
		public static bool lockCursor { get; set; }
		public static bool showCursor { get; set; } = true;
	}

	public sealed class SystemInfo
	{
		SystemInfo() { }
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }
	}

	public sealed class Time
	{
		Time() { }
		public static float time { get { return Runtime.time; } }
		public static float deltaTime { get { return Runtime.Step; } }
	}
}
