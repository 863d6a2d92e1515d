/*
 * Pushes each GolemController in the trigger forward by 150 on every OnTriggerStay. A Golem
 * entering with Fire as either element spawns fireTrap if it is set, turns off this BoxCollider,
 * which stops further trigger calls, and hides the help marker.
 */
using UnityEngine;

[System.Serializable]
public class OilPuddle : HelpStateReporter
{
	public GameObject fireTrap;

	override public void Start ()
	{
	}

	override public void OnTriggerEnter (Collider other)
	{
		Golem golem = (Golem)other.GetComponent (typeof(Golem));
		if (golem) {
			if (golem.elementType == Element.Fire || golem.elementType2 == Element.Fire) {
				if (fireTrap)
					Instantiate (fireTrap, transform.position, Quaternion.identity);
				((BoxCollider)transform.GetComponent (typeof(BoxCollider))).enabled = false;
				ShowHelpMarker (false);
			}
		}
	}

	public virtual void OnTriggerStay (Collider other)
	{
		GolemController golemController = (GolemController)other.GetComponent (typeof(GolemController));
		if (golemController != null) {
			golemController.AddForce (golemController.transform.forward * 150);
		}
	}
}
