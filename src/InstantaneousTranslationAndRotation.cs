/*
 * Snaps the object's local position and rotation to fixed final values when OnSwitch receives a
 * nonzero x, and back to the pose recorded in Start on zero; Start applies the activated flag at
 * once.
 */
using UnityEngine;

[System.Serializable]
public class InstantaneousTranslationAndRotation : MonoBehaviour {
	
	public Vector3 finalPosition = new Vector3(0,0,0); //relative
	public Vector3 finalRotation = new Vector3(0,0,0);
	public bool activated = false;
	public string gizmoName = "ITR.png";
	
	private Vector3 pos0;
	private Quaternion rot0;
	
	public void Start() {
		pos0 = transform.localPosition;
		rot0 = transform.localRotation;
		if (activated) OnSwitch(new Vector3(1,0,0));
		else OnSwitch(new Vector3(0,0,0));
	}
	
	public void OnSwitch(Vector3 @params){
		if (@params.x != 0) {
			transform.localPosition = finalPosition;
			transform.localRotation = Quaternion.Euler(finalRotation);
		}
		else {
			transform.localPosition = pos0;
			transform.localRotation = rot0;
		}
	}
}
