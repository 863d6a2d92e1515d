// Stand-in for the Unity 4 engine (UnityEngine): the enumerations the game uses, with Unity's values
// (only the members the game names).
using System;

namespace UnityEngine
{
	[Flags] public enum CollisionFlags { Below = 4 }
	public enum DeviceType { Handheld = 1, Console = 2, Desktop = 3 }
	public enum FullScreenMovieControlMode { CancelOnInput = 2, Hidden = 3 }
	public enum FullScreenMovieScalingMode { AspectFit = 1 }
	public enum KeyCode { Return = 13, Escape = 27, Menu = 319 }
	public enum PlayMode { StopAll = 4 }
	[Flags] public enum RigidbodyConstraints { FreezePositionX = 2, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112 }
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
	public enum ScaleMode { StretchToFill = 0 }
	/// <summary>
	/// Unity's RequireReceiver, value 0, is not named here.
	/// </summary>
	public enum SendMessageOptions { DontRequireReceiver = 1 }
	public enum Space { Self = 1 }
	public enum SystemLanguage { English = 10, Faroese = 12, French = 14, German = 15, Japanese = 22, Korean = 23, Spanish = 34, Turkish = 37 }
	public enum TextAlignment { Center = 1 }
	public enum TextAnchor { UpperCenter = 1, MiddleCenter = 4 }
	public enum WrapMode { ClampForever = 8 }
}
