/// <summary>
/// Shows a pulsing GUITexture for 0.75 seconds and then starts an asynchronous load of the scene
/// named by targetScene.
/// </summary>
[System.Serializable]
public class MemoryCleaningScreen : UnityEngine.MonoBehaviour
{
	public string targetScene;
	
	private UnityEngine.AsyncOperation loadOp;
	private UnityEngine.Vector2 s0;
	private UnityEngine.Vector2 pos0;
	
	public void Start()
	{
		s0.x = guiTexture.pixelInset.width;
		s0.y = guiTexture.pixelInset.height;
		pos0.x = guiTexture.pixelInset.x;
		pos0.y = guiTexture.pixelInset.y;
		// Invoke finds the method by name, so renaming GoToTargetScene means changing this string
		// too.
		Invoke("GoToTargetScene", 0.75f);
	}
	
	public void Update()
	{
		float time = UnityEngine.Time.time;
		UnityEngine.Rect inset = guiTexture.pixelInset;
		// Width and height grow by 6·sin(5t) while x and y shift back by half that, so the texture
		// pulses about its centre with a period of about 1.26 seconds. Rect is a struct, so each
		// change is made on a copy and assigned back.
		inset.width = s0.x + 6 * UnityEngine.Mathf.Sin(time * 5);
		guiTexture.pixelInset = inset;
		inset = guiTexture.pixelInset;
		inset.x = pos0.x - 3 * UnityEngine.Mathf.Sin(time * 5);
		guiTexture.pixelInset = inset;
		inset = guiTexture.pixelInset;
		inset.height = s0.y + 6 * UnityEngine.Mathf.Sin(time * 5);
		guiTexture.pixelInset = inset;
		inset = guiTexture.pixelInset;
		inset.y = pos0.y - 3 * UnityEngine.Mathf.Sin(time * 5);
		guiTexture.pixelInset = inset;
	}
	
	public virtual void GoToTargetScene()
	{
		loadOp = WELRETECApplication.LoadLevelAsync(targetScene);
	}
}
