/*
 * Counts golems inside a trigger volume, starting from a configured baseline. The JailBird
 * achievement unlocks when an entering golem pushes the count above that baseline, or when the
 * trigger is switched off while the count is above it. levelState must be assigned before any
 * golem enters.
 */
using UnityEngine;

[System.Serializable]
public class JailTrigger : MonoBehaviour {

	public LevelStateMachine levelState;
	public int numberOfGolemsInTheBeginning;
	private int numberOfGolemsInside;

public void Start () {
	numberOfGolemsInside = numberOfGolemsInTheBeginning;
}

public void OnTriggerEnter(Collider hObject) {
	Debug.Log("OnTriggerEnter "+hObject);
	Golem g = hObject.GetComponent<Golem>();
	if (g != null) {
		Debug.Log("OnTriggerEnter++");
		numberOfGolemsInside++;
		if (numberOfGolemsInside>numberOfGolemsInTheBeginning) {
			Debug.Log("UnlockAchievement JailBird");
			levelState.main.UnlockAchievement(Achievement.JailBird);
		}
	}
}

public void OnTriggerExit(Collider hObject) {
	Debug.Log("OnTriggerExit "+hObject);
	Golem g = hObject.GetComponent<Golem>();
	// Decrements only above the baseline, so the count never falls below it; with a baseline of 2
	// and a count of 3, one exit gives 2 and a second exit leaves it at 2.
	if ((g != null)&&(numberOfGolemsInside>numberOfGolemsInTheBeginning)) {
		Debug.Log("OnTriggerExit--");
		numberOfGolemsInside--;
	}
}

public void OnSwitch(Vector3 @params) {
	bool switchedOn = @params.x != 0;
	Debug.Log("----->UnlockAchievement JailBird "+switchedOn);
	if (!switchedOn)
	if (numberOfGolemsInside>numberOfGolemsInTheBeginning) {
			Debug.Log("UnlockAchievement JailBird");
			levelState.main.UnlockAchievement(Achievement.JailBird);
		}
}
}
