using UnityEngine;

[System.Serializable]
public class Corner : MonoBehaviour {

	// Use this for initialization
	public void Start () {
		
	}
	
    public void OnTriggerEnter(Collider hObject) {
        // Only golems react; any other collider entering the corner is ignored.
        Golem go = (Golem)hObject.GetComponent(typeof(Golem));
		if(go != null)
            go.HitCorner(this.transform);
    }

    public void Main() {
    }	
}
