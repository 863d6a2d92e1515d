/*
 * Scatters n clickable sprites in a band around the camera's orbit and draws them in screen space,
 * so they slide horizontally as the OrbitCamera turns. Start gives each sprite an evenly spaced
 * angle and a random texture. OnGUI maps the angle difference to an x position, and the camera
 * pitch and zoom to a y position. It draws each sprite rotated and resets the GUI matrix after
 * each one.
 */
using System;
using UnityEngine;
using Array = UnityScript.Lang.Array;

[Serializable]
public class ScreenSpaceObjects : MonoBehaviour
{
    public OrbitCamera orbitCamera;
    public Texture2D[] clutter;
    public int n;
    /// <summary>
    /// How many times the full 360° circle spans half the screen width: with 3, a 120° turn moves a
    /// sprite by half the screen width.
    /// </summary>
    public float nWrap;
    private Array theta;
    private Array phi;
    private Array index;

    public ScreenSpaceObjects()
    {
        this.n = 100;
        this.nWrap = 3f;
        this.theta = new Array();
        this.phi = new Array();
        this.index = new Array();
    }

    public void Start()
    {
        int width = Screen.width;
        int height = Screen.height;
        for (int index = 0; index < this.n; index++)
        {
            // Evenly spaced: with n = 100, sprite 25 sits at 90°.
            this.theta[index] = index * 1f / (this.n * 1f) * 360f;
            this.phi[index] = 0;
            // Scales a random value in [0, 1] to 0..Length-1, so any texture can be chosen; the
            // two end indices are chosen half as often as the others.
            int num = Mathf.RoundToInt(UnityEngine.Random.value * (float)(this.clutter.Length - 1));
            this.index[index] = num;
        }
    }

    public void OnGUI()
    {
        Matrix4x4 matrix = GUI.matrix;
        GUIStyle style = new GUIStyle();
        int halfWidth = Screen.width / 2;
        int halfHeight = Screen.height / 2;
        float cameraTheta = this.orbitCamera.theta;
        float cameraPitch = this.orbitCamera.phi - this.orbitCamera.phiMinLimit;
        float angleDelta = 0f;
        int spriteX = 0;
        int spriteY = 0;
        int spriteWidth = 0;
        int spriteHeight = 0;
        float spriteScale = 750f / 1000f;
        for (int index = 0; index < this.n; index++)
        {
            style.normal.background = this.clutter[(int)this.index[index]];
            spriteWidth = (int)((float)style.normal.background.width * spriteScale);
            spriteHeight = (int)((float)style.normal.background.height * spriteScale);
            float spriteTheta = (float)this.theta[index];
            angleDelta = cameraTheta - spriteTheta;
            // Wraps the angle difference into [-180, 180], so each sprite takes the shorter way
            // round to the camera.
            while (angleDelta > 180f)
            {
                angleDelta -= 360f;
            }
            while (angleDelta < -180f)
            {
                angleDelta += 360f;
            }
            // Half width 400 px, nWrap 3 and a difference of 90° give 400 + 0.25 × 400 × 3 = 700
            // px, minus half the sprite width.
            spriteX = (int)((float)halfWidth + angleDelta / 360f * (float)halfWidth * this.nWrap - (float)(spriteWidth / 2));
            // Sits near the bottom edge, raised by 0.75 of the sprite height; pitch above 10°
            // moves it down, and zooming in moves it down by up to half the screen.
            spriteY = (int)((float)halfHeight * 2f - (float)spriteHeight * 0.75f + (cameraPitch - 10f) / 360f * (float)halfHeight * this.nWrap / 2f + (float)halfHeight * (1f - this.orbitCamera.distance / this.orbitCamera.maxDistance));
            GUIUtility.RotateAroundPivot(45f, new Vector2((float)spriteX, (float)spriteY));
            if (GUI.Button(new Rect((float)spriteX, (float)spriteY, (float)spriteWidth, (float)spriteHeight), string.Empty, style))
            {
            }
            // Restores the saved matrix, so each 45° rotation applies to one sprite only.
            GUI.matrix = matrix;
        }
    }
}
