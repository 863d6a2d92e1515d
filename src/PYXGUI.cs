/*
 * Static immediate-mode GUI helpers that place textures and labels using screen fractions.
 * Position is a fraction of width or height. The box's height is its width times a factor, and
 * both are scaled by screen width, so a factor of 1 gives a square on any aspect ratio. The label
 * helpers temporarily override GUI.color and then restore it.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class PYXGUI : MonoBehaviour
{
	[NonSerialized] const float MARGIN = 0.01f;
	[NonSerialized] const float FADE_FACTOR = 0.75f;
	[NonSerialized] const string FADE_TEXTURE_NAME = "tex_rectangle";
	[NonSerialized] public const string CLOSE_BUTTON_TEXTURE_NAME = "btClose0";
	[NonSerialized] public static Color BLUE_COLOR = new Color(0.05f, 0.00f, 0.5f, 1f);
	[NonSerialized] public static Color SELECTED_DISABLED_COLOR = new Color(0.3f, 0.3f, 0.3f, 0.4f);
	[NonSerialized] public static Color DISABLED_COLOR = new Color(0.5f, 0.5f, 0.5f, 0.6f);
	
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public static void DrawTestRectangles(float positionX, float positionY, float sizeX, float sizeYFactor, float w, float h)
	{
		// Example: positionX 0.5, positionY 0.5, sizeX 0.2, factor 1 on 800x600 gives a 160x160
		// box from (320,220); the label shows these corner coordinates inset by MARGIN.
		float sizeY = sizeYFactor * sizeX;
		GUI.DrawTexture(new Rect(positionX * w - sizeX * w/2, positionY * h - sizeY * w/2, sizeX * w, sizeY * w), Localization.GetTextureByLanguageAndDevice(FADE_TEXTURE_NAME, true));
		string str = "(" + (positionX * w - sizeX * w/2) + ", " + (positionY * h - sizeY * w/2) + "), (" + (positionX * w + sizeX * w/2) + ", " + (positionY * h + sizeY * w/2) + ")";
		GUI.Label(new Rect(positionX * w - sizeX * w/2 + MARGIN * w, positionY * h - sizeY * w/2 +MARGIN * w, sizeX * w - 0.02f * w, sizeY * w  - 0.02f * w), str);
	}
	
	public static void DrawFade()
	{
		float w = Screen.width;
		float h = Screen.height;
		// The colour is saved and restored so the black translucent tint does not leak into later
		// GUI calls.
		Color orgColor = GUI.color;
		GUI.color = new Color(0, 0, 0, FADE_FACTOR);
		DrawCenteredTexture( w/2, h/2, w, h, w, h, Localization.GetTextureByLanguageAndDevice(FADE_TEXTURE_NAME, true));
		GUI.color = orgColor;
	}
	
	public static void DrawCenteredTexture(float positionX, float positionY, float sizeX, float sizeYFactor, float w, float h, Texture2D texture)
	{
		float sizeY = sizeYFactor * sizeX;
		GUI.DrawTexture(new Rect(positionX * w - sizeX * w/2, positionY * h - sizeY * w/2, sizeX * w, sizeY * w), texture);
	}
	
	/// <summary>
	/// Unlike DrawCenteredTexture, the height here is a direct fraction scaled by h, so the aspect
	/// follows the screen rather than staying square.
	/// </summary>
	public static void DrawCenteredTexture2(float positionX, float positionY, float sizeX, float sizeY, float w, float h, Texture2D texture)
	{
		GUI.DrawTexture(new Rect(positionX * w - sizeX * w/2, positionY * h - sizeY * h/2, sizeX * w, sizeY * h), texture);
	}
	
	public static void CenteredLabel(float positionX, float positionY, float sizeX, float sizeYFactor, string message, Color color)
	{
		float w = Screen.width;
		float h = Screen.height;
		// GUI.color is restored afterwards so only this label takes the given colour.
		Color orgColor = GUI.color;
		GUI.color = color;
		float sizeY = sizeYFactor * sizeX;
		GUI.Label(new Rect(positionX * w - sizeX * w/2, positionY * h - sizeY * w/2, sizeX * w, sizeY * w), message);
		GUI.color = orgColor;
	}
	
	public static void CenteredLabel(float positionX, float positionY, float sizeX, float sizeYFactor, string message, Color color, GUIStyle style)
	{
		float w = Screen.width;
		float h = Screen.height;
		Color orgColor = GUI.color;
		GUI.color = color;
		float sizeY = sizeYFactor * sizeX;
		GUI.Label(new Rect(positionX * w - sizeX * w/2, positionY * h - sizeY * w/2, sizeX * w, sizeY * w), message, style);
		GUI.color = orgColor;
	}
	
 virtual public void  Main  (){}
}
