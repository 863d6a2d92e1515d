/*
 * Holds only a force vector, defaulting to ten units upward; it applies nothing itself.
 */
using UnityEngine;

public class ForceZone : MonoBehaviour {
	public Vector3 force = new Vector3(0, 10, 0);
	
	void Start () {
	}
	
	void Main () {
	}
}
