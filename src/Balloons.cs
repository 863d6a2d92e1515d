/*
 * A balloon bunch that a friendly golem grabs. On trigger it attaches to the golem's right hand
 * bone, puts the golem in Hang, and is enabled so FixedUpdate lifts the golem in proportion to the
 * balloons left. Pop removes one balloon. At zero, Die releases the golem into walking or rune
 * running, and Respawn follows 1 s later to restore the original parent, pose, count of 6 and
 * small collider, then disable the component again.
 */
using System;
using UnityEngine;

[Serializable]
public class Balloons : MonoBehaviour {

	public Vector3 force;

	public Transform[] balloons;
	public GolemController targetGolem;
	public int nBalloons = 6;
	public Transform popFX;
	private Vector3 respawnPosition;
	private Quaternion respawnRotation;
	private Transform respawnParent;

	public virtual void Start () {
		// The original local pose is saved so Respawn can put the bunch back after it has been
		// carried on the hand bone.
		respawnParent = transform.parent;
		respawnPosition = transform.localPosition;
		respawnRotation = transform.localRotation;
		UpdateModel();
		this.enabled = false;

		// The collider is 4x4x3.5 while idle and is enlarged to 12 on each side once a golem is
		// attached.
		if(gameObject.GetComponent(typeof(BoxCollider)) != null)
			(gameObject.GetComponent(typeof(BoxCollider)) as BoxCollider).size = new Vector3(4,4,3.5f);
	}

	public virtual void LateUpdate ()
	{
		// While carried, the world rotation is held at zero and the scale at 1, overriding the
		// hand bone's motion.
		if (targetGolem != null) {
			Quaternion rotation = transform.rotation;
			rotation.eulerAngles = new Vector3 (0, 0, 0);
			transform.rotation = rotation;
			transform.localScale = new Vector3 (1, 1, 1);
		}

	}


	public virtual void FixedUpdate() {
		if (targetGolem)
			targetGolem.AddForce( force/6 * nBalloons );
	}

	public virtual void OnTriggerEnter (Collider hObject) {
		
		if (nBalloons > 0) {
			var golemController = hObject.GetComponent(typeof(GolemController)) as GolemController;
			var golem = hObject.GetComponent(typeof(Golem)) as Golem;
			
			if (golemController != null && golem != null) 
			{
				// A golem that already holds balloons is ignored, and enemy golems cannot grab
				// them.
				if (golem.balloons != null)
					return;
				if (this.targetGolem == null && golem.isEnemy == false) {
					golem.balloons = gameObject.GetComponent(typeof(Balloons)) as Balloons;
					this.targetGolem = golemController;
					transform.parent = golem.rightHandBone;
					transform.localPosition = new Vector3(0,0,0);
					golem.SetState(GolemState.Hang);
					this.enabled = true;
					if(gameObject.GetComponent(typeof(BoxCollider)) != null)
						(gameObject.GetComponent(typeof(BoxCollider)) as BoxCollider).size = new Vector3(12,12,12);
				}
			}
		}
	}
	
	public virtual void Pop()
	{
		if ( nBalloons > 0) {
			nBalloons --;
			// The last pop calls Die instead of refreshing the model.
			if(nBalloons < 1)
				Die();
			else
				UpdateModel();
			if (popFX != null && popFX.GetComponent(typeof(ParticleEmitter)) != null)
				(popFX.GetComponent(typeof(ParticleEmitter)) as ParticleEmitter).Emit();
		}
	}

	public virtual void Die()
	{
		nBalloons = 0;
		UpdateModel();
		
		if (targetGolem != null) {
			(targetGolem.gameObject.GetComponent(typeof(Golem)) as Golem).balloons = null;
			

			// Only a golem still in Hang has its state reset. A golem carrying a rune goes to
			// GetRuneRun, and one without a rune goes to AutoWalk.
			if( targetGolem._golemState == GolemState.Hang)
			{
				if( !(targetGolem.gameObject.GetComponent(typeof(Golem)) as Golem).hasRune)
					(targetGolem.gameObject.GetComponent(typeof(Golem)) as Golem).SetState(GolemState.AutoWalk);
				else
					(targetGolem.gameObject.GetComponent(typeof(Golem)) as Golem).SetState(GolemState.GetRuneRun); 
			}
			
			targetGolem = null;
		}

		Invoke ("Respawn", 1);
	}

	public virtual void Respawn()
	{
		if(gameObject.GetComponent(typeof(BoxCollider)) != null)
			(gameObject.GetComponent(typeof(BoxCollider)) as BoxCollider).size = new Vector3(4,4,3.5f);
		nBalloons = 6;
		transform.parent = respawnParent;
		transform.localPosition = respawnPosition;
		transform.localRotation = respawnRotation;
		UpdateModel();
		if (popFX != null && popFX.GetComponent(typeof(ParticleEmitter)) != null)
			(popFX.GetComponent(typeof(ParticleEmitter)) as ParticleEmitter).Emit();
		this.enabled = false;
	}

	public virtual void UpdateModel()
	{
		// Exactly one child is made active, the one at nBalloons - 1, and none is active at zero.
		// This happens only when the count fits within the array.
		if (nBalloons <= balloons.Length ) {
			for( int i=0; i<balloons.Length; i++)
				balloons[i].gameObject.active = (i == nBalloons-1);
		}
	}
}
