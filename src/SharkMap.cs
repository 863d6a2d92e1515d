/*
 * Makes the shark jump when the player clicks near it on screen, and hides and locks the cursor
 * while it does. After 1.5 s it crossfades back to swimming, and 4.5 s after the jump the cursor
 * returns.
 */
using System;
using UnityEngine;

[Serializable]
public class SharkMap : MonoBehaviour
{
    public Transform cam;
    private bool jump;
    private float lastJump;
    private bool cursorEaten;

    public SharkMap()
    {
    }

    public void Start()
    {
    }

    public void Update()
    {
        if (!this.jump)
        {
            if (Input.GetMouseButtonDown(0))
            {
                float x = Input.mousePosition.x;
                float y = Input.mousePosition.y;
                Vector3 mousePosition = Input.mousePosition;
                Vector3 from = new Vector3(x, y, mousePosition.z);
                Vector3 sharkScreenPos = this.cam.camera.WorldToScreenPoint(this.transform.position);
                Vector3 to = sharkScreenPos - from;
                // The shark's screen-point z is its depth in front of the camera, so a shark
                // behind the camera cannot be hit.
                if (to.z > 0f)
                {
                    to.z = 0f;
                    // Hit radius is Screen.width / 30 in integer pixels, e.g. 30 px on a 900 px
                    // screen, measured in x and y only.
                    if (to.magnitude < (float)(Screen.width / 30))
                    {
                        this.jump = true;
                        this.lastJump = Time.time;
                        this.cursorEaten = true;
                        this.animation.CrossFade("Jump", 0.5f, PlayMode.StopAll);
                        Screen.lockCursor = true;
                        Screen.showCursor = false;
                    }
                }
            }
        }
        else if (Time.time > this.lastJump + 1.5f)
        {
            this.jump = false;
            this.animation.CrossFade("Swim", 0.75f, PlayMode.StopAll);
        }
        // Restores the cursor 3 s after the swim animation resumes.
        if (this.cursorEaten && Time.time > this.lastJump + 4.5f)
        {
            Screen.lockCursor = false;
            Screen.showCursor = true;
        }
    }
}
