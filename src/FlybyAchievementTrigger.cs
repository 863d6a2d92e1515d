/*
 * Unlocks the FlyBy achievement through the level state whenever a collider carrying a Golem
 * component leaves this trigger.
 */
using UnityEngine;

public class FlybyAchievementTrigger : MonoBehaviour {

	public LevelStateMachine levelState;

	void OnTriggerExit(Collider hObject) {
		if (hObject.GetComponent(typeof(Golem))) {
			Debug.Log("UnlockAchievement FlyBy");
			levelState.main.UnlockAchievement(Achievement.FlyBy);
		}
	}

	void Main () {
	}
}
