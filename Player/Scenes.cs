// The host's scene registry: each scene the game loads by name is built in code by a static method of this
// partial class marked [Scene("Name", ...)] (signature: static void X(string sceneName)), or, for families of
// names, [SceneMatch] (signature: static bool X(string sceneName), true when it built the scene).
// Other files (Scenes<Topic>.cs) add more parts of the class. Awake/OnEnable of what a builder makes run when the
// builder returns (as on a scene load in Unity), so builders set Inspector values right after Make/Add.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[AttributeUsage(AttributeTargets.Method)]
internal sealed class SceneAttribute : Attribute
{
	internal readonly string[] names;
	internal SceneAttribute(params string[] names) { this.names = names; }
}

[AttributeUsage(AttributeTargets.Method)]
internal sealed class SceneMatchAttribute : Attribute { }

internal static partial class Scenes
{
	/// <summary>The scene the player starts with: the splash that plays the first movie.</summary>
	internal const string First = "Movie1";

	static Dictionary<string, MethodInfo> named;
	static List<MethodInfo> matchers;

	static void Init()
	{
		if (named != null) return;
		named = new Dictionary<string, MethodInfo>();
		matchers = new List<MethodInfo>();
		foreach (MethodInfo m in typeof(Scenes).GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		{
			var s = m.GetCustomAttribute<SceneAttribute>();
			if (s != null) foreach (string n in s.names) named[n] = m;
			if (m.GetCustomAttribute<SceneMatchAttribute>() != null) matchers.Add(m);
		}
	}

	/// <summary>Builds the named scene; false when no builder knows the name (the engine then logs the error).</summary>
	internal static bool Build(string sceneName)
	{
		Init();
		if (named.TryGetValue(sceneName, out MethodInfo m)) { Call(m, sceneName); return true; }
		foreach (MethodInfo f in matchers) if ((bool)Call(f, sceneName)) return true;
		return false;
	}
	static object Call(MethodInfo m, string sceneName)
	{
		try { return m.Invoke(null, new object[] { sceneName }); }
		catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
	}

	// ---- helpers for builders

	/// <summary>A new active root object with these components added in order.</summary>
	internal static GameObject Make(string name, params Type[] components)
	{
		var go = new GameObject(name);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}
	/// <summary>A new object, inactive (its scripts wake when it is activated).</summary>
	internal static GameObject MakeInactive(string name, params Type[] components)
	{
		var go = new GameObject(name, false);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}
	/// <summary>A prefab: an object outside the scene (its scripts never run) that Instantiate copies, also
	/// returned by Resources.Load(path) when path is given.</summary>
	internal static GameObject Prefab(string name, string path, params Type[] components)
	{
		var go = new GameObject(name) { asset = true };
		Runtime.objects.Remove(go);
		foreach (Type t in components) go.AddComponent(t);
		if (path != null) Resources.prefabs[path] = go;
		return go;
	}
	/// <summary>A new object under parent (local position zero); under a prefab it is part of the prefab.</summary>
	internal static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		var go = new GameObject(name);
		if (parent.transform.root.gameObject.asset) Runtime.objects.Remove(go);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}
	internal static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }
	/// <summary>The component T of the object, added if missing.</summary>
	internal static T Get<T>(GameObject go) where T : Component { return go.GetComponent<T>() ?? go.AddComponent<T>(); }

	/// <summary>A blank placeholder texture with that name (the art is not in the game's files).</summary>
	internal static Texture2D Tex(string name) { return new Texture2D(name); }
	/// <summary>n placeholders named prefix0 .. prefix(n-1).</summary>
	internal static Texture2D[] Texs(string prefix, int n)
	{
		var a = new Texture2D[n];
		for (int i = 0; i < n; i++) a[i] = Tex(prefix + i);
		return a;
	}
	/// <summary>A style named so, with placeholder backgrounds name, name_hover, name_active.</summary>
	internal static GUIStyle Style(string name)
	{
		var s = new GUIStyle { name = name };
		s.normal.background = Tex(name);
		s.hover.background = Tex(name + "_hover");
		s.active.background = Tex(name + "_active");
		return s;
	}
	/// <summary>A skin whose customStyles are styles named prefix0 .. prefix(n-1).</summary>
	internal static GUISkin Skin(string prefix, int n)
	{
		var skin = new GUISkin { name = prefix };
		skin.customStyles = new GUIStyle[n];
		for (int i = 0; i < n; i++) skin.customStyles[i] = Style(prefix + i);
		return skin;
	}

	/// <summary>An empty scene (nothing in it), to start the host with no game scene.</summary>
	[Scene("Empty")]
	static void Empty(string sceneName) { }
}
