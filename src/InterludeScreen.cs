using UnityEngine;
 
[System.Serializable]
public class InterludeScreen : MonoBehaviour {
    private AsyncOperation loadOp = null;
    private Vector2 s0;
    private Vector2 pos0;
	public MainStateMachine main;
    
public void Start () {
	// When several valid MainStateMachines exist, the last one found is used.
	foreach (MainStateMachine main0 in FindObjectsOfType(typeof(MainStateMachine)))      
		if (main0.valid) main = main0;

	s0.x = guiTexture.pixelInset.width;
	s0.y = guiTexture.pixelInset.height;
	pos0.x = guiTexture.pixelInset.x;
	pos0.y = guiTexture.pixelInset.y;
	// Plays the pulsing animation for 0.75 seconds before the scene load starts.
	Invoke("GoToTargetScene",0.75f);

}

public void Update(){
	float t = Time.time;
	// Width grows by up to 6 pixels while x shifts by 3 the other way, so the image pulses about
	// its centre; the height and y do the same.
	float s = s0.x+6*Mathf.Sin(t*5);
	Rect inset = guiTexture.pixelInset;
	inset.width = s;
	guiTexture.pixelInset = inset;
	float p = pos0.x - 3*Mathf.Sin(t*5);
	inset = guiTexture.pixelInset;
	inset.x = p;
	guiTexture.pixelInset = inset;

	float sh = s0.y+6*Mathf.Sin(t*5);
	inset = guiTexture.pixelInset;
	inset.height = sh;
	guiTexture.pixelInset = inset;
	float an = pos0.y - 3*Mathf.Sin(t*5);
	inset = guiTexture.pixelInset;
	inset.y = an;
	guiTexture.pixelInset = inset;
}

public void GoToTargetScene() {
	// Skips loading when there is no valid MainStateMachine or its target name is empty.
	if (main && main.targetLevelName != "")
	loadOp = WELRETECApplication.LoadLevelAsync(main.targetLevelName);
	}
}
