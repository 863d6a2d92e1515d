// Stand-in for the Unity 4 engine (UnityEngine): the immediate-mode GUI (GUI, GUIStyle, GUISkin, GUIUtility,
// Event) records what each frame draws so the host can show it; GUIText and GUITexture keep their state.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>One thing drawn by the GUI in a frame: kind (texture, label, button, textfield), name or text,
	/// and the rect on the screen (after GUI.matrix, y from the top).</summary>
	internal sealed class GuiItem
	{
		internal string kind, name;
		internal Rect rect;
		internal int depth;
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2:0.#} {3:0.#} {4:0.#} {5:0.#}", kind,
				string.IsNullOrEmpty(name) ? "\"\"" : name.Replace("\n", "\\n"), rect.x, rect.y, rect.width, rect.height);
		}
	}

	internal static class Gui
	{
		internal static List<GuiItem> items = new List<GuiItem>(), lastItems = new List<GuiItem>();
		internal static string typed;          // text the host types this frame (\b deletes a character)
		static MonoBehaviour owner;
		static int controlIndex;
		static (MonoBehaviour, int) hot, focus, lastField;
		static readonly List<(int depth, int order, MonoBehaviour mb, int index)> pressed = new List<(int, int, MonoBehaviour, int)>();
		static bool clicked;
		internal static readonly GUISkin defaultSkin = new GUISkin { name = "DefaultSkin" };

		internal static void Reset()
		{
			items = new List<GuiItem>(); lastItems = new List<GuiItem>(); typed = null;
			hot = focus = lastField = (null, 0); pressed.Clear();
			GUI.color = Color.white; GUI.matrix = Matrix4x4.identity; GUI.enabled = true; GUI.depth = 0; GUI.skin = defaultSkin;
		}
		internal static void BeginFrame()
		{
			items = new List<GuiItem>(); pressed.Clear(); clicked = false;
			float W = Screen.width, H = Screen.height;
			foreach (GameObject go in Runtime.objects)
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				Vector3 p = go.transform.position, sc = go.transform.localScale;
				foreach (Component c in go.components)
				{
					if (c is GUITexture t && t.enabled && !t.destroyed && t.texture != null)
					{
						Rect i = t.pixelInset;
						float w = sc.x * W + i.width, h = sc.y * H + i.height, x = p.x * W - sc.x * W / 2 + i.x, y = p.y * H - sc.y * H / 2 + i.y;
						items.Add(new GuiItem { kind = "guitexture", name = t.texture.name, rect = new Rect(x, H - y - h, w, h) });
					}
					else if (c is GUIText g && g.enabled && !g.destroyed)
						items.Add(new GuiItem { kind = "guitext", name = g.text, rect = new Rect(p.x * W + g.pixelOffset.x, H - p.y * H - g.pixelOffset.y, 0, 0) });
				}
			}
		}
		internal static void BeginOwner(MonoBehaviour mb)
		{
			owner = mb; controlIndex = 0;
			GUI.depth = mb.guiDepth; GUI.enabled = true; GUI.color = Color.white; GUI.matrix = Matrix4x4.identity; GUI.skin = defaultSkin;
		}
		internal static void EndOwner(MonoBehaviour mb) { mb.guiDepth = GUI.depth; owner = null; }
		internal static void EndFrame()
		{
			if (Input.down)
			{
				hot = (null, 0);
				if (pressed.Count > 0)
				{
					pressed.Sort((a, b) => a.depth != b.depth ? a.depth.CompareTo(b.depth) : a.order.CompareTo(b.order));
					hot = (pressed[0].mb, pressed[0].index);
				}
			}
			if (Input.up) hot = (null, 0);
			focus = lastField;
			lastItems = items;
			typed = null;
		}

		internal static Rect ToScreen(Rect r)
		{
			Matrix4x4 m = GUI.matrix;
			// Only the scale and translation entries of GUI.matrix are used, so a rotation from
			// GUIUtility.RotateAroundPivot does not turn the recorded rect; Unity draws with the
			// full matrix.
			return new Rect(r.x * m.m00 + m.m03, r.y * m.m11 + m.m13, r.width * m.m00, r.height * m.m11);
		}
		internal static Rect Record(string kind, string name, Rect r)
		{
			Rect s = ToScreen(r);
			items.Add(new GuiItem { kind = kind, name = name, rect = s, depth = GUI.depth });
			return s;
		}
		internal static Vector2 GuiMouse { get { Vector3 p = Input.mousePosition; return new Vector2(p.x, Screen.height - p.y); } }

		internal static bool Button(Rect r, string text, GUIStyle style)
		{
			string name = !string.IsNullOrEmpty(text) ? text : style != null && style.normal.background != null ? style.normal.background.name : style != null ? style.name : "";
			Rect s = Record("button", name, r);
			var id = (owner, controlIndex++);
			if (!GUI.enabled || !s.Contains(GuiMouse)) return false;
			if (Input.down) pressed.Add((GUI.depth, pressed.Count, owner, id.Item2));
			if (Input.up && !clicked && hot == id) { clicked = true; return true; }
			return false;
		}
		internal static string TextField(Rect r, string text, int maxLength)
		{
			var id = (owner, controlIndex++);
			lastField = id;
			// Typed text always goes to the last text field drawn in the previous frame; clicking
			// a field does not focus it as it does in Unity.
			if (typed != null && focus == id && GUI.enabled)
			{
				foreach (char ch in typed)
				{
					if (ch == '\b') { if (text.Length > 0) text = text.Substring(0, text.Length - 1); }
					else if (text.Length < maxLength) text += ch;
				}
			}
			Record("textfield", text, r);
			return text;
		}
	}

	public sealed class GUI
	{
		GUI() { }
		public static Color color { get; set; } = Color.white;
		public static GUISkin skin { get; set; } = Gui.defaultSkin;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static bool enabled { get; set; } = true;
		public static int depth { get; set; }

		public static bool Button(Rect position, string text) { return Gui.Button(position, text, null); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Gui.Button(position, text, style); }
		public static string TextField(Rect position, string text, int maxLength) { return Gui.TextField(position, text ?? "", maxLength); }
		public static void Label(Rect position, string text) { Gui.Record("label", text, position); }
		/// <summary>
		/// The style is ignored; only the text and rect are recorded.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { Gui.Record("label", text, position); }
		/// <summary>
		/// The scale mode here, and the alpha-blend flag below, are not applied; the rect is
		/// recorded as given.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image) { DrawTexture(position, image, ScaleMode.StretchToFill); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
		{
			if (image == null) { Debug.LogWarning("null texture passed to GUI.DrawTexture"); return; }
			Gui.Record("texture", image.name, position);
		}
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { DrawTextureWithTexCoords(position, image, texCoords, true); }
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords, bool alphaBlend)
		{
			if (image == null) { Debug.LogWarning("null texture passed to GUI.DrawTexture"); return; }
			Gui.Record("texture", string.Format(CultureInfo.InvariantCulture, "{0}({1:0.###},{2:0.###},{3:0.###},{4:0.###})",
				image.name, texCoords.x, texCoords.y, texCoords.width, texCoords.height), position);
		}
	}

	public sealed class GUIUtility
	{
		GUIUtility() { }
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Matrix4x4 m = GUI.matrix;
			Vector3 p = m.MultiplyPoint(new Vector3(pivotPoint.x, pivotPoint.y, 0));
			Matrix4x4 rot = Matrix4x4.TRS(p, Quaternion.Euler(0, 0, angle), new Vector3(1, 1, 1));
			Matrix4x4 back = Matrix4x4.TRS(-p, Quaternion.identity, new Vector3(1, 1, 1));
			GUI.matrix = Matrix4x4.Mul(Matrix4x4.Mul(rot, back), m);
		}
	}

	public sealed class GUIStyleState
	{
		public Texture2D background;
	}

	public sealed class GUIStyle
	{
		internal string name = "";
		public GUIStyle() { }
		public Font font;
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState();
		public TextAnchor alignment;
		public bool stretchHeight, stretchWidth, wordWrap;
		public int fontSize;
	}

	public sealed class GUISkin : Object
	{
		public GUIStyle[] customStyles = new GUIStyle[0];
	}

	public sealed class Event
	{
		/// <summary>
		/// One shared event whose only field is the last key pressed this frame; Unity gives OnGUI
		/// a separate current event for each input event, each with its own type.
		/// </summary>
		internal static readonly Event cur = new Event();
		public KeyCode keyCode;
		public static Event current { get { return cur; } }
	}

	public sealed class GUIText : Behaviour
	{
		public Font font;
		public TextAlignment alignment;
		public TextAnchor anchor;
		public Vector2 pixelOffset;
		public string text = "";
	}

	public sealed class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		public Texture texture;
	}
}
