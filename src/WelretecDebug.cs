/*
 * Keeps a static on-screen log. Log appends lines to one shared string trimmed to its last 300
 * characters, and OnGUI draws it in a fixed rectangle on top of other GUI.
 */
using System;
using UnityEngine;

[Serializable]
public class WelretecDebug : MonoBehaviour
{
	
	[NonSerialized]
	public static string informationStr = string.Empty;

	[NonSerialized]
	public const int DEBUG_STRING_BUFFER_SIZE = 300;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnGUI()
	{
		GUI.depth = -10000;
		PrintDebugGUI();
	}

	public virtual void PrintDebugGUI()
	{
		GUI.Label(new Rect(50, 50, 400, 500), informationStr);
	}

	public static void Log(string message)
	{
		informationStr += "\n>>" + message;
		if (informationStr.Length > DEBUG_STRING_BUFFER_SIZE)
		{
			// Keeps only the newest 300 characters; for example, a 310-character string loses its
			// first 10, which can cut a message mid-line.
			informationStr = informationStr.Substring(informationStr.Length - DEBUG_STRING_BUFFER_SIZE,
			                                          DEBUG_STRING_BUFFER_SIZE);
		}
	}
}
