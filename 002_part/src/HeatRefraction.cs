using UnityEngine;

[System.Serializable]
public class HeatRefraction : MonoBehaviour {
	
	public float vScroll = 0;
	
	private Transform cam;
	
	public virtual void Start() {
		var cam = (OrbitCamera)Object.FindObjectOfType(typeof(OrbitCamera));
		// With no OrbitCamera, cam stays unset.
		if (cam) {
			this.cam = cam.cam.transform;
		}
	}

	
	public virtual void Update() {
		this.renderer.material.SetTextureOffset("_BumpMap", new Vector2(0, -Time.time * this.vScroll));
		this.transform.LookAt(this.cam);
		// Keeps only the yaw so the quad stays upright while turning to face the camera.
		var gvc_eulerAngles = this.transform.eulerAngles;
		var gvc_eulerAngles_x = 0;
		gvc_eulerAngles.x = gvc_eulerAngles_x;
		this.transform.eulerAngles = gvc_eulerAngles;
		var gvc_eulerAngles_z = 0;
		gvc_eulerAngles.z = gvc_eulerAngles_z;
		this.transform.eulerAngles = gvc_eulerAngles;
	}
}
