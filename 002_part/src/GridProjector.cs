using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class GridProjector : MonoBehaviour {
	
	
	public virtual void Start() {
		var gvc_position = this.transform.position;
		var gvc_position_x = 1;
		gvc_position.x = gvc_position_x;
		this.transform.position = gvc_position;
		var gvc_position_z = 1;
		gvc_position.z = gvc_position_z;
		this.transform.position = gvc_position;
	}

	
	/// <summary>
	/// Also runs in the editor, so a moved object is snapped back when gizmos are drawn.
	/// </summary>
	public virtual void OnDrawGizmos() {
		var gvc_position = this.transform.position;
		var gvc_position_x = 1;
		gvc_position.x = gvc_position_x;
		this.transform.position = gvc_position;
		var gvc_position_z = 1;
		gvc_position.z = gvc_position_z;
		this.transform.position = gvc_position;
	}
}
