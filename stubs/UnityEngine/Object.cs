// Stand-in for the Unity 4 engine (UnityEngine): Object (names, fake null, Instantiate as a copy, Destroy at the
// end of the frame, DontDestroyOnLoad, FindObject(s)OfType) and GameObject (components, activity, tags).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objName = "";
		internal bool destroyed;
		public string name
		{
			get { Component c = this as Component; return c != null && c.go != null ? c.go.name : objName; }
			set { Component c = this as Component; if (c != null && c.go != null) c.go.name = value; else objName = value ?? ""; }
		}
		/// <summary>
		/// For a component this stub prints its own stored name, which stays empty because the
		/// setter writes to the game object instead, whereas Unity prints the game object's name.
		/// </summary>
		public override string ToString() { return objName + " (" + GetType().Name + ")"; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : (o == null && IsNull(this)); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

		public static Object Instantiate(Object original) { return Runtime.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Runtime.Instantiate(original, position, rotation); }
		public static void Destroy(Object obj) { Runtime.Destroy(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.gameObject : target as GameObject;
			if (go) go.transform.root.gameObject.keep = true;
		}
		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in Runtime.objects)
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
				foreach (Component c in go.components)
					if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			Array arr = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
			return (Object[])arr;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true, keep;
		/// <summary>A prefab (an asset, not in the scene): never active, copied by Instantiate.</summary>
		internal bool asset;
		internal string tag = "Untagged";
		internal int layer;
		Transform tf;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool active)
		{
			this.name = name;
			activeSelf = active;
			tf = new Transform();
			tf.go = this;
			components.Add(tf);
			Runtime.objects.Add(this);
		}

		public Transform transform { get { return tf; } }
		internal bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && !asset && (tf.parent == null || tf.parent.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			Runtime.ActivityChanged(this, was);
		}
		public void SetActiveRecursively(bool state)
		{
			var all = new List<GameObject>();
			Collect(all);
			var was = new List<bool>();
			foreach (GameObject g in all) was.Add(g.activeInHierarchy);
			foreach (GameObject g in all) g.activeSelf = state;
			for (int i = 0; i < all.Count; i++) Runtime.ActivityChangedSingle(all[i], was[i]);
		}
		internal void Collect(List<GameObject> list)
		{
			list.Add(this);
			foreach (Transform c in tf.children) c.gameObject.Collect(list);
		}

		/// <summary>
		/// Internal here, whereas Unity's GameObject.AddComponent is public, so code outside this
		/// assembly cannot add components through it.
		/// </summary>
		internal T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		/// <summary>Adds a component (and first those its [RequireComponent] asks for); Awake runs as in Unity.</summary>
		internal Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			var c = (Component)Activator.CreateInstance(type);
			c.go = this;
			components.Add(c);
			Runtime.Added(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component[] GetComponents(Type type) { return Typed(type, components.FindAll(c => !c.destroyed && type.IsInstanceOfType(c))); }
		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy) return null;
			Component c = GetComponent(type);
			if (c) return c;
			foreach (Transform t in tf.children)
			{
				c = t.gameObject.GetComponentInChildren(type);
				if (c) return c;
			}
			return null;
		}
		public Component[] GetComponentsInChildren(Type type)
		{
			var list = new List<Component>();
			var all = new List<GameObject>();
			Collect(all);
			foreach (GameObject g in all)
				if (g.activeInHierarchy) list.AddRange(g.components.FindAll(c => !c.destroyed && type.IsInstanceOfType(c)));
			return Typed(type, list);
		}
		internal static Component[] Typed(Type type, List<Component> list)
		{
			Array arr = Array.CreateInstance(typeof(Component).IsAssignableFrom(type) ? type : typeof(Component), list.Count);
			for (int i = 0; i < list.Count; i++) arr.SetValue(list[i], i);
			return (Component[])arr;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		/// <summary>
		/// A tag that was never defined gives an empty array here (and null from
		/// FindGameObjectWithTag) in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Runtime.objects.FindAll(g => !g.destroyed && g.activeInHierarchy && g.tag == tag).ToArray();
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
	}
}
