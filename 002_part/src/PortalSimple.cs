using UnityEngine;

[System.Serializable]
public class PortalSimple : MonoBehaviour {
	
	/// <summary>
	/// Empty override with no start-up work.
	/// </summary>
	public override void Start () {
	
	}
	

}
