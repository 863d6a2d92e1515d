/*
 * Close control for a dialog under a DialogManager parent. A click or autoCloseAfter seconds
 * switches it to the highlight texture, and 0.25 s later DelayedClose runs. DelayedClose either
 * activates the targets or, when there are none or the first is null, invokes StartLevel on the
 * level state 4 s later and starts the countdown. It then closes the manager. When a level is
 * being retried, SnapShot starts the level at once and destroys the parent.
 */
using UnityEngine;

[System.Serializable]
public class DialogCloseButton : MonoBehaviour {

	public Texture2D highlight;
	public Transform[] targets;
	private bool closingSoon =false;
	public LevelStateMachine levelState;
	public ReadySteadyGo countdown;
	public float autoCloseAfter = 10;  // close button active count-up after this benevolent period
	float snapShotTakenAt=-1;
	Vector2 pos0;
	Vector2 size0;
	private float startTime;

	public void Start()
	{
		// Hidden here and activated recursively again in DelayedClose.
		foreach(Transform target in targets)
		{
			if(target)
				target.gameObject.SetActiveRecursively(false);
		}

		levelState = (LevelStateMachine) FindObjectOfType(typeof(LevelStateMachine));
        countdown = (ReadySteadyGo) FindObjectOfType(typeof(ReadySteadyGo));
		guiTexture.enabled = false;
	}

	public void OnEnable()
	{
		// Re-fetched when there are no targets or the first one is null, the same cases in which
		// DelayedClose starts the level.
		if(targets.Length < 1) {
			levelState = (LevelStateMachine) FindObjectOfType(typeof(LevelStateMachine));
			countdown = (ReadySteadyGo) FindObjectOfType(typeof(ReadySteadyGo));
		}
		else if(targets[0] == null) {
			levelState = (LevelStateMachine) FindObjectOfType(typeof(LevelStateMachine));
			countdown = (ReadySteadyGo) FindObjectOfType(typeof(ReadySteadyGo));
		}
		startTime = Time.time;

		// The retry check runs 0.1 s after enabling.
		Invoke("SnapShot",0.1f);
	}

	public void SnapShot()
	{
		if(levelState && levelState.main && levelState.main.isRetryingLevel)
		{
			levelState.Invoke("StartLevel", 4.0f); // For Special Levels
			if(countdown)
				countdown.StartLevel(); // For all others
			
			Destroy(transform.parent.gameObject);
		}
	}
	
	public void Update()
	{
        if (Input.GetMouseButtonDown(0) || Time.time > startTime + autoCloseAfter)
        {
			if(!closingSoon) { // workaround for unwanted multiple activation
				closingSoon = true;
				// Disabling stops Update, and closingSoon is never reset, so the close path runs
				// only once.
				this.enabled = false;
				if(highlight)
					guiTexture.texture = highlight;
				Invoke("DelayedClose",0.25f);
				
				DialogManager dm = (DialogManager) transform.parent.GetComponent(typeof(DialogManager));
				if(dm)
					dm.SwitchChildren();
			}
        }
	}
	
	public void DelayedClose()
	{
		if(targets.Length > 0)
		{
			// A null first target makes this behave like a dialog with no targets.
			if(targets[0] == null) {
				if(levelState) {
					levelState.Invoke("StartLevel", 4.0f);
					if(countdown) countdown.StartLevel();
				}
			} else {
				foreach(Transform target in targets) {
					if(target)
						target.gameObject.SetActiveRecursively(true);
				}
			}	
		}

		else if(levelState)
		{
			levelState.Invoke("StartLevel", 4.0f);
			if(countdown) countdown.StartLevel();
		}
		
		((DialogManager) transform.parent.GetComponent(typeof(DialogManager))).Close();	
	}

 
	public void Main() { }
}
