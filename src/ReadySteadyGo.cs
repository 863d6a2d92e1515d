/*
 * Plays a countdown sound and draws ready, steady and go images in the middle of the screen on a
 * fixed timeline, then deactivates its own object. The timeline is measured from levelStart, which
 * StartLevel sets. Awake calls StartLevel at once unless a DialogCloseButton exists in the scene;
 * in that case the countdown waits until StartLevel is called. Start localizes the three textures
 * before OnGUI, which reads them, first runs.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class ReadySteadyGo : MonoBehaviour
{
	public Texture2D ready;
	public Texture2D steady;
	public Texture2D go;
	
	/// <summary>
	/// Time.time when StartLevel ran; every phase in OnGUI is measured from it.
	/// </summary>
	private float levelStart;
	/// <summary>
	/// Stays false until StartLevel runs, so OnGUI draws nothing before then.
	/// </summary>
	private bool countdown;

		
	/// <summary>
	/// Awake has already run. With no DialogCloseButton, StartLevel has started the audio and this
	/// keeps it enabled; with a dialog present the source stays off until StartLevel enables it
	/// again.
	/// </summary>
	void Start () {
		Localize();
		if (!FindObjectOfType(typeof(DialogCloseButton)))
			audio.enabled = true;
		else
			audio.enabled = false;
	}
	
	void Awake () {
		if (!FindObjectOfType(typeof(DialogCloseButton)))
			StartLevel();
	}
	
	/// <summary>
	/// Calling it again restarts the countdown from the current time.
	/// </summary>
	public void StartLevel() {
		levelStart = Time.time;
		countdown = true;
		audio.enabled = true;
		audio.Play();
	}
	
	void OnGUI() {
		if (countdown) {
			float now = Time.time - levelStart;
			float textureAnimationTime = 1;
			// Phase boundaries in seconds after levelStart: ready runs from 1 to 2.25, its fade to
			// 2.5, steady to 3.75, its fade to 4, go to 5, and the object is deactivated once 8 is
			// passed. The comparisons are strict, so no branch draws at an exact boundary.
			float readyTime = textureAnimationTime + 1.25f;
			float fadeReadyTime = textureAnimationTime + 1.5f;
			float steadyTime = textureAnimationTime + 2.75f;
			float fadeSteadyTime = textureAnimationTime + 3.0f;
			float goTime = textureAnimationTime + 4.0f;
			float endTime = textureAnimationTime + 7;
			float playerActivation = textureAnimationTime + 15;
			
			// Peak tilt in degrees passed to RotateAroundPivot.
			int amplitude = 2;
			int textureWidth = 0;
			int textureHeight = 0;
			Rect rect = new Rect();
			
			int screenWidth = Screen.width;
			int screenHeight = Screen.height;
			float scale = 1.0f;
			
			if (!(now <= textureAnimationTime || now >= readyTime)) { // Ready texture animation
				textureWidth = ready.width;
				textureHeight = ready.height;
				// Centres the texture on the screen; the halves are integer divisions, so odd
				// sizes round down.
				rect = new Rect(screenWidth / 2 - (textureWidth / 2) * scale, screenHeight / 2 - (textureHeight / 2) * scale, textureWidth * scale, textureHeight * scale);
				
				// Wobbles the image around the screen centre by up to 2 degrees. The sine argument
				// grows by 16π/2.25 ≈ 22.3 radians per second, which is about 3.6 swings a second.
				// RotateAroundPivot changes GUI.matrix for the rest of this OnGUI pass.
				GUIUtility.RotateAroundPivot(amplitude * Mathf.Sin((now / readyTime) * playerActivation * Mathf.PI), new Vector2(screenWidth / 2, screenHeight / 2));
		    	GUI.DrawTexture(rect, ready);
			} else if (!(now <= readyTime || now >= fadeReadyTime)) { // Ready texture fade
				// Alpha follows a quarter cosine from 1 to 0 over the 0.25 s fade. Halfway
				// through, at now = 2.375, it is cos(π/4) ≈ 0.71. GUI.color stays set for the GUI
				// calls that follow in this pass.
				GUI.color = new Color(1, 1, 1, Mathf.Cos( ( (now-readyTime) / (fadeReadyTime-readyTime) ) * Mathf.PI/2 ) );
				
				textureWidth = (int)(ready.width * (1 + 0 * (now-readyTime) / (fadeReadyTime - readyTime) ));
				textureHeight = (int)(ready.height * (1 + 0 * (now-readyTime) / (fadeReadyTime - readyTime) ));
				rect = new Rect(screenWidth / 2 - (textureWidth / 2) * scale, screenHeight / 2 - (textureHeight / 2) * scale, textureWidth * scale, textureHeight * scale);
				
				GUIUtility.RotateAroundPivot(amplitude * Mathf.Sin((now / readyTime) * playerActivation * Mathf.PI), new Vector2(screenWidth / 2, screenHeight / 2));
		    	GUI.DrawTexture(rect, ready);
			} else if (!(now <= fadeReadyTime || now >= steadyTime)) { // Steady texture animation
				textureWidth = steady.width;
				textureHeight = steady.height;
				rect = new Rect(screenWidth / 2 - (textureWidth / 2) * scale, screenHeight / 2 - (textureHeight / 2) * scale, textureWidth * scale, textureHeight * scale);
				
				GUIUtility.RotateAroundPivot(amplitude * Mathf.Sin((now / readyTime) * playerActivation * Mathf.PI), new Vector2(screenWidth / 2, screenHeight / 2));
		    	GUI.DrawTexture(rect, steady);
			} else if (!(now <= steadyTime || now >= fadeSteadyTime)) { // Steady texture fade
				GUI.color = new Color(1, 1, 1, Mathf.Cos( ( (now-steadyTime) / (fadeSteadyTime-steadyTime) ) * Mathf.PI/2 ) );
				
				textureWidth = (int)(steady.width * (1 + 0 * (now-steadyTime) / (fadeSteadyTime - steadyTime) ));
				textureHeight = (int)(steady.height * (1 + 0 * (now-steadyTime) / (fadeSteadyTime - steadyTime) ));
				rect = new Rect(screenWidth / 2 - (textureWidth / 2) * scale, screenHeight / 2 - (textureHeight / 2) * scale, textureWidth * scale, textureHeight * scale);
				
				GUIUtility.RotateAroundPivot(amplitude * Mathf.Sin((now / readyTime) * playerActivation * Mathf.PI), new Vector2(screenWidth / 2, screenHeight / 2));
		    	GUI.DrawTexture(rect, steady);
			} else if (!(now <= fadeSteadyTime || now >= goTime)) { // Go texture animation
				// Go pulses between 1.25 and 1.75 times its size, with two full sine cycles in its
				// one-second phase. An eighth of the way in, sin(π/2) = 1 gives 1.75; a quarter of
				// the way in, sin(π) = 0 gives 1.5.
				textureWidth = (int)(go.width * (1.5f + 0.25f * Mathf.Sin( ( (now-fadeSteadyTime) / (goTime-fadeSteadyTime) ) * Mathf.PI * 4) ) );
				textureHeight = (int)(go.height * (1.5f + 0.25f * Mathf.Sin( ( (now-fadeSteadyTime) / (goTime-fadeSteadyTime) ) * Mathf.PI * 4) ) );
				rect = new Rect(screenWidth / 2 - (textureWidth / 2) * scale, screenHeight / 2 - (textureHeight / 2) * scale, textureWidth * scale, textureHeight * scale);
				
		    	GUI.DrawTexture(rect, go);
			} else if (!(now <= goTime || now >= endTime)) { // Go texture fade
			} else if (now > endTime) { // Activate player and transform to gameplay
				// Deactivating the object stops further OnGUI calls and ends the countdown.
				if (now > endTime)
					gameObject.active = false;
			}
		}	
	}
	
	/*
		Se localizan todas las texturas del script.
	*/
	void Localize() {
		// Replaces each inspector texture with the result of Localization.LocalizeImage;
		// LocalizeGUIStyles has an empty body.
		LocalizeTextures();
		LocalizeGUIStyles();
	}

	void LocalizeTextures() {
		ready = Localization.LocalizeImage(ready);
		steady = Localization.LocalizeImage(steady);
		go = Localization.LocalizeImage(go);
	}
	
	void LocalizeGUIStyles() {
	}	
}
