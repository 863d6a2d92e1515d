using System;
using UnityEngine;
using Array = UnityScript.Lang.Array;

[Serializable]
public class ScreenSpaceObjects : MonoBehaviour
{
    public OrbitCamera orbitCamera;
    public Texture2D[] clutter;
    public int n;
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
            // Spreads n sprites evenly over 360 degrees; with n 100 each sits 3.6 degrees apart.
            this.theta[index] = index * 1f / (this.n * 1f) * 360f;
            this.phi[index] = 0;
            // Rounding the random index makes the first and last textures half as likely as the
            // others; clutter must not be empty.
            int num = Mathf.RoundToInt(UnityEngine.Random.value * (float)(this.clutter.Length - 1));
            this.index[index] = num;
        }
    }

    public void OnGUI()
    {
        Matrix4x4 matrix = GUI.matrix;
        GUIStyle gUIStyle = new GUIStyle();
        int num = Screen.width / 2;
        int num2 = Screen.height / 2;
        float num3 = this.orbitCamera.theta;
        float num4 = this.orbitCamera.phi - this.orbitCamera.phiMinLimit;
        float num5 = 0f;
        int num6 = 0;
        int num7 = 0;
        int num8 = 0;
        int num9 = 0;
        float num10 = 750f / 1000f;
        for (int index = 0; index < this.n; index++)
        {
            gUIStyle.normal.background = this.clutter[(int)this.index[index]];
            num8 = (int)((float)gUIStyle.normal.background.width * num10);
            num9 = (int)((float)gUIStyle.normal.background.height * num10);
            float num11 = (float)this.theta[index];
            num5 = (float)(num3 - num11);
            // Wraps the angle difference into -180 to 180 so sprites behind the camera land on the
            // nearer side.
            while (num5 > 180f)
            {
                num5 -= 360f;
            }
            while (num5 < -180f)
            {
                num5 += 360f;
            }
            // nWrap scales how far horizontally one degree of orbit moves a sprite.
            num6 = (int)((float)num + num5 / 360f * (float)num * this.nWrap - (float)(num8 / 2));
            // Sprites sink lower as the camera pitches and rise as it zooms in, since distance /
            // maxDistance shrinks.
            num7 = (int)((float)num2 * 2f - (float)num9 * 0.75f + (num4 - 10f) / 360f * (float)num2 * this.nWrap / 2f + (float)num2 * (1f - this.orbitCamera.distance / this.orbitCamera.maxDistance));
            GUIUtility.RotateAroundPivot(45f, new Vector2((float)num6, (float)num7));
            if (GUI.Button(new Rect((float)num6, (float)num7, (float)num8, (float)num9), string.Empty, gUIStyle))
            {
            }
            // Restores the matrix so each sprite's 45 degree rotation does not build on the last.
            GUI.matrix = matrix;
        }
    }
}
