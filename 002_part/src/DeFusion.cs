using UnityEngine;

[System.Serializable]
public class DeFusion : MonoBehaviour {

    public LevelStateMachine levelState;
	
	// Use this for initialization
	public void Start () {
		
        levelState = (LevelStateMachine) FindObjectOfType(typeof(LevelStateMachine));
	}
	
    public void OnTriggerEnter(Collider hObject) {
        // Only golems with either gestalt flag set are killed here.
        Golem go = (Golem)hObject.GetComponent(typeof(Golem));
        if (go != null)
            if (go.gestalt1 || go.gestalt2)
            {
                // The death count is lowered by one before Die so this kill does not count as a
                // loss.
                if(levelState)
                    levelState.IncrementDeathCount(-1);
                go.Die();
            }
    }

    public void Main() {
    }
}
