using UnityEngine;

[System.Serializable]
public class PortalSimple : MonoBehaviour {
	
	/// <summary>
	/// Empty, with no start-up work.
	/// </summary>
	public virtual void Start () {
	
	}
	

}
