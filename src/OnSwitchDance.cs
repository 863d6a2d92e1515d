using UnityEngine;

/*
    Trigger when a switch is pressed some actions
*/
[System.Serializable]
public class OnSwitchDance : MonoBehaviour
{
	/// <summary>
	/// Level state machine reference
	/// </summary>
	private LevelStateMachine levelState;

	/// <summary>
	/// Start this instance.
	/// </summary>
	public virtual void Start ()
	{
		// Only one LevelStateMachine is looked up; OnSwitch fails on a null reference if none is
		// in the scene.
		levelState = (LevelStateMachine)(UnityEngine.Object.FindObjectOfType (typeof(LevelStateMachine)));
	}

	/// <summary>
	/// Raises the switch event.
	/// </summary>
	/// <param name="qualifier">Qualifier.</param>
	public virtual void OnSwitch (Vector3 qualifier)
	{
		foreach (Golem hero in levelState.golems) {
			// Skips entries whose Golem has been destroyed.
			if (hero) {
				hero.Celebrate ();
			}
		}
	}

	public virtual void Main ()
	{
	}
}
