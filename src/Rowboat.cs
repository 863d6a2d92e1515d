/*
 * When a Golem enters the trigger, it is parented to this object's parent so it moves with it. An
 * enemy golem is also turned to the parent's Y angle and set to sit.
 */
using UnityEngine;

public class Rowboat : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	void OnTriggerEnter(Collider hObject) {
		Golem golem = (Golem)hObject.GetComponent(typeof(Golem));
		
		if(golem != null) {
			golem.transform.parent = transform.parent;
			
			if(golem.isEnemy) {
				GolemController controller = (GolemController)golem.GetComponent(typeof(GolemController));
				controller.SetRotation(transform.parent.eulerAngles.y);
				golem.SetState(GolemState.Sit);
			}
		}
	}
}
