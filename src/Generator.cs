/*
 * Shows a generator's on or off state by toggling smoke emission, the lightning object and the
 * bulb material. OnSwitch sets the state from a switch message and may arm a timed reversal, which
 * Update carries out once, flipping the state back after reverseAfter seconds.
 */
using UnityEngine;

public class Generator : MonoBehaviour {
	
	public bool activated = false;
	public float reverseAfter = 0; //e.g, Buttons on and reverses with range
	
	public Transform bulb;
	public Transform smoke;
	public Transform lightObj;
	public Transform lightning;
	
	public Material bulbOn;
	public Material bulbOff;
	
	bool canUpdate = false;
	bool isReversing = false;
	float nextReverse;
	
	void Start () {
		UpdateState();
	}
	
	void Update () {
		if (!isReversing && canUpdate) {
			if (reverseAfter > 0 && Time.time > nextReverse) {
				isReversing = true;
				activated = !activated;
				UpdateState();
			}
		}
	}
	
	void OnSwitch (Vector3 @params) {
		// Nonzero x switches on; the reversal timer restarts even when the state is unchanged.
		bool enabled = @params.x == 0 ? false : true;
		    
		if (activated != enabled) {
	        activated = enabled;
	    	
			canUpdate = true;
			isReversing = false;
			
			UpdateState();
	    }
		
		if (reverseAfter > 0)
		{
			nextReverse = Time.time + reverseAfter;
		}
	}
	
	void UpdateState () {
		smoke.particleEmitter.emit = activated;
		lightning.gameObject.active = activated;

		if (activated) {
			bulb.renderer.material = bulbOn;
		} else {
			bulb.renderer.material = bulbOff;
		}
	
	}
	
	void Main () {
	}
}
