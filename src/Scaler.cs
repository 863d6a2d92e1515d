using System;
using UnityEngine;
[Serializable]
public class Scaler : MonoBehaviour {
	public Vector3 targetScale = new Vector3(1, 1, 1);
	public float duration = 1.0f;

	private Vector3 originalScale;
	private float lastSwitch;
	private bool activated;

	public virtual void Start() {
		// Records the starting scale and disables the component, so Update runs only after a
		// switch.
		originalScale = transform.localScale;
		enabled = false;
	}

	public virtual void Update() {
		// Elapsed share of duration since the last switch; for example, 0.5 s into a 1 s duration
		// gives 0.5.
		var timeFraction = (Time.time - lastSwitch) / duration;
		// Switched off, it scales back from the target to the original.
		if (timeFraction > 1) {
			// Snaps to the exact endpoint, then stops updating.
			transform.localScale = activated ? targetScale : originalScale;
			enabled = false;
		} else if (activated) {
			transform.localScale = (targetScale - originalScale) * timeFraction + originalScale;
		} else {
			transform.localScale = (originalScale - targetScale) * timeFraction + targetScale;
		}
	}

	public virtual void OnSwitch(Vector3 @params) {
		// Any nonzero x activates and zero deactivates; a repeat of the current state keeps the
		// timer unchanged.
		var newActivated = (@params.x != 0 ? true : false);
		if (activated != newActivated) {
			lastSwitch = Time.time;
			activated = newActivated;
			enabled = true;
		}
	}

	public virtual void Main() {}
}
