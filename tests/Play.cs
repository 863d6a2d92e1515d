// Shared by the tests: starts the host on a fresh data folder, as `dotnet run --project Player -- --data DIR`.
// Each start is a new run of the game: the static fields of the game and of the plug-in stand-ins go back to the
// values they had before the first start, as in a new process.
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

static class Play
{
	static List<KeyValuePair<FieldInfo, object>> statics;

	/// <summary>Starts the host on a new empty data folder (or the one given) at scene (default: the splash); returns the folder.</summary>
	internal static string Start(string scene = null, string dataDir = null)
	{
		if (statics == null)
		{
			statics = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Type t in typeof(MainStateMachine).Assembly.GetTypes().Concat(typeof(TapjoyAndroid).Assembly.GetTypes()))
			{
				if (t.Namespace == "UnityEngine" || t.ContainsGenericParameters) continue;
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) statics.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
			}
		}
		else
		{
			Host.Quit();
			foreach (var s in statics) s.Key.SetValue(null, Copy(s.Value));
		}
		dataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "golems-test-" + Guid.NewGuid().ToString("N"));
		Host.Start(dataDir, scene);
		return dataDir;
	}

	/// <summary>A fresh copy of a list or array kept in a static, so a run's changes don't reach the next one.</summary>
	static object Copy(object v)
	{
		if (v is Array a) return a.Clone();
		if (v is System.Collections.IList l && v.GetType().IsGenericType) return Activator.CreateInstance(v.GetType(), l);
		return v;
	}

	/// <summary>Whether the last frame drew an item of that kind and name (texture name, label or button text).</summary>
	internal static bool Drawn(string kind, string name) { return Shows(kind + " " + name + " "); }

	/// <summary>Whether a line of what the last frame drew (Host.Screen) starts so.</summary>
	internal static bool Shows(string line) { return Host.Screen().Any(l => l.StartsWith(line)); }

	/// <summary>The saved file of the first profile in the data folder dir.</summary>
	internal static string Profile(string dir) { return File.ReadAllText(Path.Combine(dir, "Profile1_SaveData.xml")); }

	/// <summary>The state machine that the game keeps across scenes.</summary>
	internal static MainStateMachine Main { get { return MainStateMachine.GetMainStateMachine(); } }
}
