/*
 * Trigger that calls HitCorner with this corner's transform on any Golem entering it; other
 * colliders are ignored.
 */
using UnityEngine;

[System.Serializable]
public class Corner : MonoBehaviour {

	// Use this for initialization
	public void Start () {
		
	}
	
    public void OnTriggerEnter(Collider hObject) {
        Golem golem = (Golem)hObject.GetComponent(typeof(Golem));
		if(golem != null)
            golem.HitCorner(this.transform);
    }

    public void Main() {
    }	
}
