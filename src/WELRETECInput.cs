/*
 * Mouse helpers that match PYXGUI's layout convention, where height is a factor of width and both
 * are scaled by screen width. IsMouseInRectangle tests the pointer against such a box, flipping
 * GUI's top-down y into Input's bottom-up y by subtracting from h. DrawMousePosition shows the
 * pointer position in pixels and as screen fractions.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class WELRETECInput : MonoBehaviour
{
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public static bool IsMouseInRectangle(float positionX, float positionY, float sizeX, float sizeYFactor, float w, float h)
	{
		float sizeY = sizeYFactor * sizeX;
		return (
			Input.mousePosition.x > (positionX * w - sizeX * w/2) &&
			Input.mousePosition.x < (positionX * w + sizeX * w/2) &&
			Input.mousePosition.y < h - (positionY * h - sizeY * w/2) &&
			Input.mousePosition.y > h - (positionY * h + sizeY * w/2)
		);
	}
	
	public static void DrawMousePosition()
	{
		String str = "(" + Input.mousePosition.x + "," + (Screen.height - Input.mousePosition.y) + ") = (" + (Input.mousePosition.x / Screen.width) + "·w," + (1 - Input.mousePosition.y / Screen.height) + "·h)";
		// The text is drawn in black and then in white, offset by a thousandth of the screen, to
		// give a shadowed readable label.
		PYXGUI.CenteredLabel(0.5f, 0.5f, 0.5f, 1, str, new Color(0, 0, 0, 1));
		PYXGUI.CenteredLabel(0.501f, 0.501f, 0.5f, 1, str, new Color(1, 1, 1, 1));
	}
	
 virtual public void  Main  (){}
}
