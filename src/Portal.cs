/*
 * Teleports a golem that enters this trigger to the target transform. The golem must have Darkness
 * as either of its two elements, be past its teleport cooldown, and face roughly against the
 * portal's rotation.
 */
using UnityEngine;

[System.Serializable]
public class Portal : HelpStateReporter {
	public Transform target;
	public override void Start () {
	
	}
	public override void OnTriggerEnter (Collider hObject) {
		if (target) {
		
			Golem golem = (Golem) hObject.GetComponent(typeof(Golem));
			
			if (golem != null) {
				bool canTeleport = Time.time > golem.GetGolemCanTeleportAt();
				if (golem.elementType == Element.Darkness || golem.elementType2 == Element.Darkness) {		
					if (canTeleport) {
						Debug.Log("Darkness golem");
						//only allow going through the portal if the character is going into it and not trying to retrieve an item from the other side
						float angleToPortal = Quaternion.Angle(transform.rotation, golem.transform.rotation);
						
						angleToPortal += 180;
						while (angleToPortal > 180) angleToPortal -= 360;
    					while (angleToPortal < -180) angleToPortal += 360;
						
						// Quaternion.Angle gives 0 to 180, so after the shift and wrap only angles
						// above 135 pass. For example, 170 becomes 350, then -10, and passes,
						// while 30 becomes 210, then -150, and fails.
						if (angleToPortal > -45 && angleToPortal < 45) {
							Quaternion golemRotation = golem.transform.rotation;
							Vector3 golemEuler = golemRotation.eulerAngles;
							// Only the yaw comes from the target; the golem keeps its pitch and
							// roll.
							golemEuler.y = target.transform.rotation.eulerAngles.y;
							golemRotation.eulerAngles = golemEuler;
							golem.transform.rotation = golemRotation;
							golem.transform.position = target.transform.position + target.forward * 0.25f;
							
							// Blocks another teleport of this golem for 0.2 seconds.
							golem.SetGolemCanTeleportAt(Time.time + 0.2f);	
							this.ShowHelpMarker(false);
						}

					}
				} 
			}
		}
	}
}
