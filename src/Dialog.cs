/*
 * Immediate-mode GUI dialog whose close button either slides in with a damped wobble or fades in,
 * depending on hideStyle, and reverses when hidden. OnEnable and Hide both restart the animation
 * clock in startTime. Pressing the button calls Hide, which schedules DelayedDisable to deactivate
 * the object and send DialogCloseCallback to closeCallbackObject.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode()]
public class Dialog : MonoBehaviour {

	public Texture2D image;
	public bool closeButton = true;
	public GUIStyle closeButtonStyle;
	public Transform closeCallbackObject;
	
	public ButtonHideStyle hideStyle;
	
	private float startTime;
	public bool hide;
    
	// Use this for initialization
	public void Start () { }

	public void OnGUI() {
		int screenW = Screen.width;
		int screenH = Screen.height;

	    float elapsed = Time.time - startTime;
		float targetPositionOfCloseButton = 0;
		switch(hideStyle)
		{
			case ButtonHideStyle.Down:
			if(hide)
			{
				// When hiding, the button moves down two screen widths per second, stopping at
				// half a width below its resting place.
				targetPositionOfCloseButton = elapsed*screenW*2; 
				if(targetPositionOfCloseButton > screenW / 2)
					targetPositionOfCloseButton = screenW / 2;
			}
			else
			{
				targetPositionOfCloseButton = screenW / 2 - elapsed*screenW*2; 
				if(targetPositionOfCloseButton < 0)
					targetPositionOfCloseButton = 0;
				// Wobble of screenW / 3 * e^(-15t) * t * sin(50t); it is 0 at t = 0 and dies out
				// quickly.
				targetPositionOfCloseButton += (screenW/3) * Mathf.Exp(-15*elapsed)*elapsed*Mathf.Sin(elapsed*50);
			}
			break;
			case ButtonHideStyle.Fade:
			
			float alpha = 1.0f;
			
			if(hide)
				alpha = 1-elapsed;
			else
				alpha = elapsed;
			
			if(alpha > 1)
				alpha = 1;
			else if(alpha < 0)
				alpha = 0;
			
			GUI.color = new Color(1,1,1,alpha);
			break;
		}
		
		if(closeButton)
		{
			// Button size pulses by 0.3% of the screen width around 10%.
			float closeButtonRectH = (screenW*(0.1f+0.003f*Mathf.Sin(elapsed*5)));
			if(GUI.Button(new Rect(screenW*0.82f-closeButtonRectH/2, screenH-screenW*0.04f-closeButtonRectH/2+targetPositionOfCloseButton, closeButtonRectH, closeButtonRectH), string.Empty, closeButtonStyle))
			{
				//Avoid user crazy clicking the button
				if(!hide && closeButton)
					Hide();
			}
		}
		
		// Restored so later GUI drawing is not faded.
		GUI.color = new Color(1,1,1,1);
		
	}

	public void OnEnable() {
		startTime = Time.time;
		hide = false;
	}

	public void Hide () {
		if(!hide)
		{
			hide = true;
			startTime = Time.time;
			Invoke("DelayedDisable", 0);
		}
	}
	
	public void DelayedDisable () {
		this.gameObject.active = false;
		if(closeCallbackObject)
			closeCallbackObject.SendMessage("DialogCloseCallback");
	}
	
 
	public void Main() {
	}
}
