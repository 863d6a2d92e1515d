/*
 * Works as a trigger under a parent that carries a CharacterController and a Golem. Two different
 * Golems touching start fusing with each other. When canPushBlocks is on, non-kinematic
 * rigidbodies inside the trigger are driven by the parent's motion, and MoveableBlocks are flagged
 * as pushed while inside.
 */
using UnityEngine;

[System.Serializable]
public class PushSensor : MonoBehaviour
{
  public  bool   canPushBlocks;
  
  public virtual void  Start (){}


  public virtual void  OnTriggerStay ( Collider other  ){
    if( canPushBlocks && other.attachedRigidbody && !other.attachedRigidbody.isKinematic ){
      // Locks the block to the axis the sensor mostly faces. For forward (0.8, 0, 0.6), |x| > |z|,
      // so Z position is frozen and the block slides along X.
      if( Mathf.Abs(transform.forward.x) > Mathf.Abs(transform.forward.z) )
        other.attachedRigidbody.constraints = (RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ);
      else
        other.attachedRigidbody.constraints = (RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX);

      Vector3 v;
      v = other.attachedRigidbody.velocity;
      // Horizontal velocity becomes twice the parent controller's, while y keeps the rigidbody's
      // own value.
      v.x = ((CharacterController) transform.parent.GetComponent(typeof(CharacterController))).velocity.x*2;
      other.attachedRigidbody.velocity = v;
      v = other.attachedRigidbody.velocity;
      v.z = ((CharacterController) transform.parent.GetComponent(typeof(CharacterController))).velocity.z*2;
      other.attachedRigidbody.velocity = v;			
    }
  }

  public virtual void  OnTriggerEnter ( Collider other  ){
    Golem og1 = (Golem) other.GetComponent(typeof(Golem));
    Golem og2 = (Golem) transform.parent.GetComponent(typeof(Golem));
    if( og1 && og2 && og1!=og2 ){
      og1.BeginFusion(og2);
      og2.BeginFusion(og1);
    }
    if( canPushBlocks && other.attachedRigidbody && other.GetComponent(typeof(MoveableBlock)) ){
      ((MoveableBlock) other.GetComponent(typeof(MoveableBlock))).isBeingPushed = true;

    }
  }

  public virtual void OnTriggerExit ( Collider other  ) {
    if( canPushBlocks && other.attachedRigidbody && other.GetComponent(typeof(MoveableBlock)) ){
      ((MoveableBlock) other.GetComponent(typeof(MoveableBlock))).isBeingPushed = false;
      ((MoveableBlock) other.GetComponent(typeof(MoveableBlock))).pushEndedAt = Time.time;
    }
  }

    public new void Main() { }
}
