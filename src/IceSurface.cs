using UnityEngine;

/* This class is attached to any ice floor/block.  If it is triggered by
 *the fire golem, it will switch the fire to the ice.  It looks up the hierarchy
 *in order to determine the scenario
 */
[System.Serializable]
public class IceSurface : MonoBehaviour
{
	public IceSurface() {}
	
	
	public virtual void OnTriggerEnter(Collider other) {
		var _golem = (Golem)other.GetComponent(typeof(Golem));
		if(_golem) {
			// Either of the golem's two elements being Fire is enough to trigger the switch on the
			// parent.
			if(_golem.elementType==Element.Fire || _golem.elementType2==Element.Fire)
				transform.parent.SendMessage("OnSwitch", new Vector3(0, 0, 0));
		}
	}
	
	public virtual void OnTriggerStay(Collider other) {
		var _gc = (GolemController)other.GetComponent(typeof(GolemController));
		if(_gc != null) {
			// Pushes the golem forward along its own facing for every physics step it stays on the
			// ice.
			_gc.AddForce(_gc.transform.forward*70);
		}
	}
	
}
