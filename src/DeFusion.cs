/*
 * Trigger that kills any Golem entering it while its gestalt1 or gestalt2 is set; before Die, it
 * calls IncrementDeathCount(-1) on the level state if one was found at Start.
 */
using UnityEngine;

[System.Serializable]
public class DeFusion : MonoBehaviour {

    public LevelStateMachine levelState;
	
	// Use this for initialization
	public void Start () {
		
        levelState = (LevelStateMachine) FindObjectOfType(typeof(LevelStateMachine));
	}
	
    public void OnTriggerEnter(Collider hObject) {
        Golem golem = (Golem)hObject.GetComponent(typeof(Golem));
        if (golem != null)
            if (golem.gestalt1 || golem.gestalt2)
            {
                if(levelState)
                    levelState.IncrementDeathCount(-1);
                golem.Die();
            }
    }

    public void Main() {
    }
}
