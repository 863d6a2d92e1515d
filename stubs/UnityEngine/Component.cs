// Stand-in for the Unity 4 engine (UnityEngine): Component, Behaviour and MonoBehaviour (messages by name,
// coroutines, Invoke), WaitForSeconds and Coroutine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go == null ? null : go.transform; } }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
		public Component[] GetComponentsInChildren(Type type) { return go.GetComponentsInChildren(type); }

		/// <summary>
		/// (SendMessageOptions)0 is Unity's RequireReceiver, which the enum here leaves unnamed.
		/// </summary>
		public void SendMessage(string methodName) { SendMessage(methodName, null, (SendMessageOptions)0); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, (SendMessageOptions)0); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Runtime.Send(go, methodName, value) && options != SendMessageOptions.DontRequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, (SendMessageOptions)0); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			var all = new List<GameObject>();
			go.Collect(all);
			bool any = false;
			foreach (GameObject g in all) if (g.activeInHierarchy) any |= Runtime.Send(g, methodName, parameter);
			if (!any && options != SendMessageOptions.DontRequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				Runtime.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnabled;
		internal int guiDepth;

		public Coroutine StartCoroutine(IEnumerator routine) { return Runtime.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Runtime.FindMethod(GetType(), methodName, 0);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return StartCoroutine(m.Invoke(this, null) as IEnumerator);
		}
		public void Invoke(string methodName, float time) { Runtime.AddInvoke(this, methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Runtime.AddInvoke(this, methodName, time, repeatRate); }
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal object wait;
		internal float until;
		internal bool done;
		internal int steppedFrame = -1;
		internal Coroutine() { }
	}
}
