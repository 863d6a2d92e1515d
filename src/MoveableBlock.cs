using System;
using UnityEngine;

[Serializable]
public  class MoveableBlock : HelpStateReporter
{
	    // When the block has ended moving on the grid, snap it back on the grid.
            public float gridSize  = 2.0f;
            public  bool isBeingPushed ;
            // We need to remember where it was pushed to.
            // So when balance is not really on the grid, we still know where to go.
            public Vector3 lastDirection  = new Vector3(1, 0, 0);
            public float pushEndedAt ;
            public bool activated  = true;
            public override void  Start (){
	base.Start();
	if (!rigidbody)
		enabled = false;
	else
		SetActive(activated);
}

            public virtual void  SetActive ( bool active  ){
	activated = active;
	rigidbody.useGravity = active;
	// An inactive block is kinematic and without gravity, so it stays fixed until activated.
	rigidbody.isKinematic = !active;
	enabled = active;
}

            public virtual void  FixedUpdate (){
	if (!isBeingPushed)
	{
		// This is the signed distance to the nearest grid line. With a grid of 2 and x at 3.4, it
		// is 4 - 3.4 = 0.6.
		float gridFractionX = Mathf.Round(transform.position.x / gridSize) * gridSize - transform.position.x;
		float gridFractionZ = Mathf.Round(transform.position.z / gridSize) * gridSize - transform.position.z;
		
		// Compute a "virtual direction" based on the moveable block coordinates.
		// This switches inversed if the block is too far from the grid,
		// so it avoids it'll roll too far and get stuck between grid cells.
		Vector3 vVirtualDir = new Vector3 (gridFractionX, 0, gridFractionZ);
		// Within 0.5 s of a push, a pull against the push direction is flipped, so the block keeps
		// moving on to the next cell instead of sliding back.
		if (Vector3.Dot (lastDirection, vVirtualDir) < 0 && !(vVirtualDir.magnitude <= 0.1f) && !(Time.time >= pushEndedAt + 0.5f))
			vVirtualDir = -vVirtualDir;
		
		// If the block is close enough to the grid (and the virtual direction is null), zero out the velocity.
		if (vVirtualDir.magnitude < 0.05f && gridFractionX < 0.1f && gridFractionZ < 0.1f)
		{
			// Once settled, horizontal motion and all rotation are frozen; only vertical movement
			// remains free.
			rigidbody.constraints = RigidbodyConstraints.FreezePositionX 
								  | RigidbodyConstraints.FreezePositionZ 
								  | RigidbodyConstraints.FreezeRotationX 
								  | RigidbodyConstraints.FreezeRotationY 
								  | RigidbodyConstraints.FreezeRotationZ;
			rigidbody.isKinematic = false;
		}
		// We keep on going toward the virtual direction. Otherwise.
		else
		{
			Vector3 velocity = rigidbody.velocity;
			// The speed is proportional to the distance left: 0.6 units off gives 3 units per
			// second.
			velocity.x = vVirtualDir.x * 5;
			velocity.z = vVirtualDir.z * 5;
			rigidbody.velocity = velocity;
		}
	}
	else
	{
		rigidbody.isKinematic = false;
		if (rigidbody.velocity.magnitude > 0)
		{
			// Remember where the moveable block had actually been.
			lastDirection = rigidbody.velocity.normalized;
			// A small upward component keeps lastDirection non-zero in y; only its x and z matter
			// for the dot product.
			lastDirection.y = 0.05f;
			ShowHelpMarker(false);
		}
	}
}
}
