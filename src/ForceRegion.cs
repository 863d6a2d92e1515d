/*
 * Pushes up to four golems inside this trigger with a constant force every physics step while the
 * region is activated. Trigger enter and exit fill and clear four golem slots. OnSwitch sets the
 * state from a switch message and arms an optional timed reversal, which FixedUpdate performs
 * once, re-syncing the particle emitter through UpdateState.
 */
using UnityEngine;

public class ForceRegion : MonoBehaviour {
	
	public bool activated = true;
	
	public Vector3		force = new Vector3(0, 10, 0);
	public float		reverseAfter;
	public Transform	emitter;

	/// <summary>
	/// Four fixed slots; a fifth golem entering while all are filled gets no force.
	/// </summary>
	public GolemController targetGolem = null;
	public GolemController targetGolem2 = null;
	public GolemController targetGolem3 = null;
	public GolemController targetGolem4 = null;
	
	bool canUpdate = false;
	bool isReversing = false;
	float nextReverse;

	void Start() {
		UpdateState();
	}

	void FixedUpdate () {
		if (!isReversing && canUpdate) {
			// Runs only after OnSwitch changed state, and isReversing makes the flip happen once
			// per switch; with reverseAfter 5 and a switch at time 10, the state flips back just
			// after time 15.
			if (reverseAfter > 0 && Time.time > nextReverse) {
				isReversing = true;
				activated = !activated;
				UpdateState();
			}
		}
		
		if (targetGolem && activated) {
			targetGolem.AddForce(force);
		}
		if (targetGolem2 && activated) {
			targetGolem2.AddForce(force);
		}
		if (targetGolem3 && activated) {
			targetGolem3.AddForce(force);
		}
		if (targetGolem4 && activated) {
			targetGolem4.AddForce(force);
		}
	}

	void OnTriggerEnter (Collider hObject) {
		GolemController golem = hObject.GetComponent(typeof(GolemController)) as GolemController;
		if (golem != null) {
			if (!targetGolem) {
				targetGolem = golem;
			} else if (!targetGolem2) {
				targetGolem2 = golem;
			} else if (!targetGolem3) {
				targetGolem3 = golem;
			} else if (!targetGolem4) {
				targetGolem4 = golem;
			}
		}
	}

	void OnTriggerExit (Collider hObject) {
		GolemController golem = hObject.GetComponent(typeof(GolemController)) as GolemController;
		if (golem != null) {
			// Comparing transforms clears every slot holding this golem, so a golem held in two
			// slots is fully released.
			if(targetGolem!=null && golem.transform == targetGolem.transform) {
				targetGolem = null;	
			}
			if(targetGolem2!=null && golem.transform == targetGolem2.transform) {
				targetGolem2 = null;	
			}
			if(targetGolem3!=null && golem.transform == targetGolem3.transform) {
				targetGolem3 = null;	
			}
			if(targetGolem4!=null && golem.transform == targetGolem4.transform) {
				targetGolem4 = null;	
			}
			
		}
	}

	void OnDrawGizmos() {
		Collider collider = this.GetComponent(typeof(Collider)) as Collider;
		if (collider) {
			BoxCollider boxCollider = this.gameObject.GetComponent(typeof(BoxCollider)) as BoxCollider;
			if (boxCollider) {
				// The arrow spans two units along the force direction around the box centre; the
				// head normal is picked far from parallel to the force, so (0,10,0) uses the x
				// axis.
				Vector3 start = boxCollider.center - (force.normalized * 1) + transform.position;
				Vector3 end = boxCollider.center + (force.normalized * 1) + transform.position;

				Vector3 headNormal;
				if (Mathf.Abs(force.normalized.y) < 0.5f) {
					headNormal = new Vector3(0, 1, 0);
				} else {
					headNormal = new Vector3(1, 0, 0);
				}

				Gizmos.color = new Color(0, 1, 1, 1);
				Gizmos.DrawLine(start, end);
				Gizmos.DrawLine(end, start + (end - start) * 0.8f + headNormal * 0.25f);
				Gizmos.DrawLine(end, start + (end - start) * 0.8f - headNormal * 0.25f);

				Gizmos.color = new Color(0, 1, 1, 0.25f);
				Gizmos.matrix = transform.localToWorldMatrix;
				Gizmos.DrawCube(boxCollider.center, boxCollider.size);
				
				Gizmos.color = new Color(0, 1, 1, 1);
				Gizmos.DrawWireCube(boxCollider.center, boxCollider.size);
			}
		}
	}

	void OnSwitch(Vector3 @params) {
		// Any nonzero x in the message means on; zero means off.
		bool isActivated = @params.x == 0 ? false : true;

		if (activated != isActivated) {
			activated = isActivated;

			canUpdate = true;
			isReversing = false;

			UpdateState();
		}

		// The reversal timer restarts on every switch message, even one that leaves the state
		// unchanged.
		if (reverseAfter > 0) {
			nextReverse = Time.time + reverseAfter;
		}
	}
	
	void UpdateState() {
		if (emitter.particleEmitter) {
			emitter.particleEmitter.emit = activated;
		} else if (emitter.particleSystem) {
			emitter.particleSystem.enableEmission = activated;
		}
	}

	void Main () {
	}
}
