/*
 * Animates a dialog built from legacy GUITexture and GUIText children. On first activation it
 * scales the children's pixel insets and text offsets to the screen width and picks a font. It
 * then slides the dialog in from below the screen. Once Close is accepted, it either slides back
 * out or plays a shake-and-fade, and it destroys itself after delay seconds. OnEnable and Start
 * share alreadyResized so the scaling happens once, while startTime is reset by both and by Close
 * and drives every animation in Update. The parent's Dialog, when present, gates Close through
 * closeButton and is told to Hide on destruction.
 */
using System;
using UnityEngine;

[Serializable]
public class DialogManager : MonoBehaviour
{
    public GUIStyle textStyle;
    public GUIStyle textStyleBig;
    public bool specialClose;
    public GUITexture specialFrame;
    /// <summary>
    /// Set by whichever of OnEnable or Start runs first (Unity calls OnEnable first), so children
    /// are scaled once and a re-activation does not scale them again.
    /// </summary>
    private bool alreadyResized;
    private float startTime = 0f;
    /// <summary>
    /// Seconds the close animation runs before Destroy. With specialClose it becomes 1 in OnEnable
    /// and then 3 in Start, so the first close lasts 3 s and each later re-activation sets 1.
    /// </summary>
    private float delay = 0.6f;
    private bool isClosing;
    private Dialog dialog;

    public virtual void Start()
    {
        //    resize by screen
        float screenRatio = Screen.width/800.0f;
        if (!alreadyResized)
        {
            
            for (int i = 0; i < transform.GetChildCount(); i++)
            {
                Transform child = transform.GetChild(i);
                if (child.gameObject.guiTexture)
                {
                    Rect inset = child.gameObject.guiTexture.pixelInset;
                    inset.x      = inset.x * screenRatio;
                    inset.y      = inset.y * screenRatio;
                    inset.width  = inset.width * screenRatio;
                    inset.height = inset.height * screenRatio;
                    child.gameObject.guiTexture.pixelInset = inset;
                }
				
				if(child.gameObject.guiText) {
					Vector2 offset = child.gameObject.guiText.pixelOffset;
					offset.x = offset.x * screenRatio;
					offset.y = offset.y * screenRatio;
					child.gameObject.guiText.pixelOffset = offset;
					// Screens narrower than 600 px take textStyle's font, wider ones
					// textStyleBig's.
					if (Screen.width < 600)
						child.gameObject.guiText.font = textStyle.font;
					else
						child.gameObject.guiText.font = textStyleBig.font;
				}
            }
        }

        alreadyResized = true;

        startTime = Time.time;

        //    hide offscreen
        int offScreenY = -1;
        Vector3 p = transform.position;
        // A y of -1 parks the dialog below the viewport; Update then eases it up to 0.
        p.y = (float)offScreenY;
        transform.position = p;
		
		if(specialClose) {
			delay = 3.0f;
		}
		// Localization runs only here, not in OnEnable, so it happens once per instance.
		Localize();
		
		Transform parent = transform.parent;
		if(parent == null) {
			return;
		}
		
		// Stays null without a parent or without a Dialog on it; Close and OnDestroy both accept
		// that.
		dialog = (Dialog) parent.GetComponent(typeof(Dialog));
    }

    public virtual void OnEnable()
    {
        //    resize by screen
        float screenRatio = Screen.width/800.0f;
        if (!alreadyResized)
        {
            
            for (int i = 0; i < transform.GetChildCount(); i++)
            {
                Transform child = transform.GetChild(i);
                if (child.gameObject.guiTexture)
                {
                    Rect inset = child.gameObject.guiTexture.pixelInset;
                    inset.x      = inset.x * screenRatio;
                    inset.y      = inset.y * screenRatio;
                    inset.width  = inset.width * screenRatio;
                    inset.height = inset.height * screenRatio;
                    child.gameObject.guiTexture.pixelInset = inset;
                }
				
				if(child.gameObject.guiText) {
					Vector2 offset = child.gameObject.guiText.pixelOffset;
					offset.x = offset.x * screenRatio;
					offset.y = offset.y * screenRatio;
					child.gameObject.guiText.pixelOffset = offset;
					if (Screen.width < 600)
						child.gameObject.guiText.font = textStyle.font;
					else
						child.gameObject.guiText.font = textStyleBig.font;
				}
            }
        }

        alreadyResized = true;

        startTime = Time.time;

        //    hide offscreen
        int offScreenY = -1;
        Vector3 p = transform.position;
        p.y = (float)offScreenY;
        transform.position = p;
		
		if(specialClose) {
			delay = 1f;
		}
    }

    public virtual void Update()
    {
        // Because it starts at zero on every frame, each SmoothDamp step depends only on the
        // remaining distance and the 0.1 s smooth time.
        float velocity = 0f; // temporary dummy variable
        if (isClosing)
        {
            //    flying off
			
			if(specialClose) {
				// Seconds since Close. At 1.75 s, strength is 1 and elapsedTime is 0.5, so
				// children are full white at half alpha.
				float lifetime = Time.time-startTime;
				float strength = lifetime;
				// Brightness ramps from 0.5 grey to full over the first second.
				if(strength > 1f) {
					strength = 1.0f;
				}
				
				// Alpha holds at 1 until 1.5 s, then falls to 0 at 2 s.
				float elapsedTime = 2.0f*(lifetime-1.5f);
				if(elapsedTime > 1.0f) {
					elapsedTime = 1.0f;
				} else if(elapsedTime < 0.0f) {
					elapsedTime = 0.0f;
				}
				
				float shake = 0.05f*Mathf.Sin(35*lifetime);
					
				Vector3 p = transform.position;
				// Sets x outright, oscillating within ±0.05 of zero.
				p.x = shake;
				transform.position = p;
					
				for(int i=0; i<transform.GetChildCount(); i++) {
					Transform child = transform.GetChild(i);
					
					// The frame is left out here because it gets its own pulsing colour below.
					if(child.gameObject.guiTexture && child.gameObject.guiTexture != specialFrame) {
						child.gameObject.guiTexture.color = new Color(0.5f+strength/2.0f, 0.5f+strength/2.0f, 0.5f+strength/2.0f, 1-elapsedTime);
					}
					
					if(child.gameObject.guiText) {
						child.gameObject.guiText.font.material.color = new Color(0.5f+strength/2.0f, 0.5f+strength/2.0f, 0.5f+strength/2.0f, 1-elapsedTime);
					}
					
				}
				
				// Alpha pulses twice over delay: with delay 3 it peaks at 0.5 at 0.75 s and 2.25 s
				// and is 0 at 1.5 s and 3 s.
				specialFrame.color = new Color(0.5f,0.5f,0.5f,0.5f*(1-Mathf.Cos(lifetime/delay*4*Mathf.PI))/2);
			} else {
				float y = Mathf.SmoothDamp(transform.position.y, -1, ref velocity, 0.1f);
				Vector3 p = transform.position;
				p.y = y;
				transform.position = p;
			}
			
            //    destroy
            if (Time.time > startTime+delay)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            //    flying in
            if (Time.time > startTime)
            {
                float y = Mathf.SmoothDamp(transform.position.y, (float)0, ref velocity, 0.1f);
                Vector3 p = transform.position;
				p.y = y;
                transform.position = p;
            }
        }
    }
	
	public virtual void SwitchChildren() {
		foreach(Transform trans in transform) {
			// Only direct children receive it, and children without an OnSwitch handler are passed
			// over without error.
			trans.SendMessage("OnSwitch", new Vector3(0,0,0), SendMessageOptions.DontRequireReceiver);
		}
	}
	
    public virtual void Close()
    {
        // Without a Dialog a close is always accepted; with one, only while closeButton is true.
        // Each accepted call restarts startTime, so the close animation starts over.
        if (!dialog || (dialog && dialog.closeButton))
        {
            isClosing = true;
            startTime = Time.time;
        }
    }
	
	public virtual void OnDestroy() {
		if(dialog != null) {
			dialog.Hide();
		}
	}
	
	private void Localize() {
		LocalizeTextures();
		LocalizeGUIStyles();
	}
	
	private void LocalizeTextures() {
	}
	
	private void LocalizeGUIStyles() {
        // The second argument is false for the small style and true for the big one.
        Localization.LocalizeGUIStyle(textStyle, false);
        Localization.LocalizeGUIStyle(textStyleBig, true);
	}
}
