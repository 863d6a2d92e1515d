/*
 * Draws a lightning bolt from this object to an offset target point with a line renderer,
 * scrolling its texture while active. Activate stamps the time, and Update switches the bolt off
 * three seconds later.
 */
using UnityEngine;

public class GeneratorLightning : MonoBehaviour {
	public Transform source;
	public Vector3 sourceOffset;
	
	public Transform target;
	public Vector3 targetOffset;
	
	public float scrollSpeed = 0.25f;

	LineRenderer line;
	bool activated = false;
	float lastFired;
	
	void Start () {
		line = GetComponent(typeof(LineRenderer)) as LineRenderer;
		Activate(activated);
	}
	
	// Gross code to get the lightning shader working
	void Update() {

		if (activated) {		
			float offset = Time.time * scrollSpeed;
			Vector2 textureOffset = renderer.material.mainTextureOffset;
			textureOffset.x = offset;
			renderer.material.mainTextureOffset = textureOffset;
		
			line.SetPosition(0, Vector3.zero);
			// The end point is converted into local space to match the first point at this
			// object's origin.
			line.SetPosition(1, transform.InverseTransformPoint(target.position + targetOffset));

			float timeToClose = lastFired + 3;
			if (Time.time > timeToClose) {
				Activate(false);
			}
		}
	}
	
	public void Activate(bool signal) {
		lastFired = Time.time;
		activated = signal;
		if (signal) {
			Debug.Log("Switching on lightning!");
		} else {
			// Collapsing the end onto the origin hides the bolt when it is switched off.
			line.SetPosition(1, Vector3.zero);
		}
	}

	void Main () {
	}
}
