// Stand-in for the Unity 4 engine (UnityEngine): sound, animation, particles, renderers, lights, materials,
// textures, fonts and gizmos. They keep their state and show nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		/// <summary>
		/// Every texture reports 64 by 64 until set, whatever image its name stands for; Unity
		/// reports the imported image's real size.
		/// </summary>
		int w = 64, h = 64;
		public int width { get { return w; } set { w = value; } }
		public int height { get { return h; } set { h = value; } }
	}

	/// <summary>A blank placeholder texture: the art is not part of the game's files.</summary>
	public sealed class Texture2D : Texture
	{
		internal Texture2D(string name) { this.name = name; }
	}

	public sealed class Material : Object
	{
		internal readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset
		{
			get { return offsets.TryGetValue("_MainTex", out Vector2 v) ? v : new Vector2(0, 0); }
			set { offsets["_MainTex"] = value; }
		}
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
	}

	public sealed class Font : Object
	{
		public Material material = new Material();
	}

	public sealed class Mesh : Object { }
	public sealed class AudioClip : Object { }

	public class Renderer : Component
	{
		Material mat = new Material();
		public bool enabled = true;
		public Material material { get { return mat; } set { mat = value; } }
	}
	public sealed class MeshRenderer : Renderer { }
	public sealed class SkinnedMeshRenderer : Renderer { }
	public sealed class LineRenderer : Renderer
	{
		internal Color start, end;
		internal readonly Dictionary<int, Vector3> positions = new Dictionary<int, Vector3>();
		public void SetColors(Color start, Color end) { this.start = start; this.end = end; }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public sealed class Light : Behaviour
	{
		public float intensity = 0.5f;
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
	}

	public sealed class AudioSource : Behaviour
	{
		internal AudioClip clip;
		internal AudioClip lastOneShot;
		bool playing;
		public bool loop, mute;
		public float pitch = 1f, volume = 1f;
		public bool isPlaying { get { return playing; } }
		/// <summary>
		/// isPlaying stays true after Play until Stop, even for a clip that does not loop; Unity
		/// reports false once such a clip ends.
		/// </summary>
		public void Play() { playing = true; }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
		public void Stop() { playing = false; }
	}

	public sealed class AnimationState
	{
		internal string name;
		internal AnimationState() { }
		public WrapMode wrapMode;
		public int layer;
	}

	public sealed class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		internal string playing;
		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}
		/// <summary>
		/// Only records the clip name: the fade length and play mode are ignored, and nothing is
		/// blended as in Unity.
		/// </summary>
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { playing = animation; }
	}

	public sealed class ParticleEmitter : Component
	{
		internal int emitted;
		public bool emit = true;
		public void Emit() { emitted++; }
		public void Simulate(float deltaTime) { }
	}

	public sealed class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public struct Particle { }
	}

	public sealed class Gizmos
	{
		Gizmos() { }
		public static Color color { get; set; } = Color.white;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}
}
