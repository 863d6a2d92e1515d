// Stand-in for the Unity 4 engine (UnityEngine): the attributes the game's scripts carry.
using System;

namespace UnityEngine
{
	/// <summary>
	/// The menu name is dropped; Unity uses it to list the script in the editor's Component menu.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { public ExecuteInEditMode() { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { internal Type type; public RequireComponent(Type requiredComponent) { type = requiredComponent; } }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { public SerializeField() { } }
}
