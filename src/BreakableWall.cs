/*
 * Destroys the wall when a golem with Earth as either element touches it, spawning the explosion 1
 * unit higher and hiding the help marker. Any other golem is turned back. Start is overridden with
 * an empty body.
 */
using System;
using UnityEngine;

[Serializable]
public class BreakableWall : HelpStateReporter {

	public GameObject explosion;
	
	public override void Start () {
	
	}

	public override void OnTriggerEnter (Collider other) {
		Golem golem = other.GetComponent(typeof(Golem)) as Golem;
		
		if (golem) {
			if (golem.elementType == Element.Earth ||
			    golem.elementType2 == Element.Earth) {
				
				if (explosion) {
					Instantiate(explosion,transform.position + new Vector3(0,1,0),Quaternion.identity);
				}
				
				Destroy(gameObject);

				ShowHelpMarker(false);
				
			} else {
				(golem.GetComponent(typeof(GolemController)) as GolemController).ReverseMovement();
			}
		}
	}
}
