/*
 * Scrolls the bump map vertically at vScroll per second and turns the object to face the orbit
 * camera found at start.
 */
using UnityEngine;

[System.Serializable]
public class HeatRefraction : MonoBehaviour {
	
	public float vScroll = 0;
	
	private Transform cam;
	
	public virtual void Start() {
		var orbitCamera = (OrbitCamera)Object.FindObjectOfType(typeof(OrbitCamera));
		if (orbitCamera) {
			this.cam = orbitCamera.cam.transform;
		}
	}

	
	public virtual void Update() {
		this.renderer.material.SetTextureOffset("_BumpMap", new Vector2(0, -Time.time * this.vScroll));
		this.transform.LookAt(this.cam);
		var eulerAngles = this.transform.eulerAngles;
		// Zeroing x and z after LookAt keeps only rotation about the vertical axis.
		eulerAngles.x = 0;
		this.transform.eulerAngles = eulerAngles;
		eulerAngles.z = 0;
		this.transform.eulerAngles = eulerAngles;
	}
}
