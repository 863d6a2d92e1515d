/*
 * Pins the object's x and z to 1 at start and on every gizmo draw, so in edit mode it stays
 * snapped while moved.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class GridProjector : MonoBehaviour {
	
	
	public virtual void Start() {
		var position = this.transform.position;
		position.x = 1;
		this.transform.position = position;
		position.z = 1;
		this.transform.position = position;
	}

	
	public virtual void OnDrawGizmos() {
		var position = this.transform.position;
		position.x = 1;
		this.transform.position = position;
		position.z = 1;
		this.transform.position = position;
	}
}
