/*
 * Draws a label over a world position on each GUI pass, centered in a 300×200 rectangle and hidden
 * behind the camera; with distScale the font shrinks with distance.
 */
using System;
using UnityEngine;

[Serializable]
public class FloatingText : MonoBehaviour
{
    public string text;
    public GUIStyle textStyle;
    public Vector3 offset = Vector3.zero;
    public Transform cam;
    public bool distScale;
    public float scaleLength = 1f;
    private float fontSize;

    public virtual void Start()
    {
        fontSize = textStyle.fontSize;
    }

    public virtual void OnGUI()
    {
        Vector3 pos = cam.camera.WorldToScreenPoint(transform.position + offset);
        if (pos.z > 0)
        {
            int screenHeight = Screen.height;
            int width = 300;
            int height = 200;
            if (distScale)
            {
				// Angle the length subtends, applied to the cached size so sizes don't compound:
				// fontSize 20, scaleLength 1, z 1 gives 15.7, then 15.
				float scaledFontSize = fontSize * Mathf.Atan2(scaleLength, pos.z);
                Debug.Log(scaledFontSize);
				textStyle.fontSize = (int) scaledFontSize;
            }
            // Screen points count y from the bottom and GUI rectangles from the top, hence the
            // flip.
            Rect area = new Rect (pos.x - width / 2, screenHeight - pos.y - height / 2, width, height);
            GUI.Label(area, text, textStyle);
        }
    }
}
