/*
 * Path waypoint: when an enemy Golem whose pathIndex matches this node enters its trigger, the
 * golem's controller is turned to the node's Y rotation. In the editor it draws a red marker and
 * arrow.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyPathNode : MonoBehaviour
{
    public int pathIndex;

    public virtual void Start()
    {
        // empty
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        Golem golem = (Golem) other.GetComponent(typeof(Golem));
        if (golem && golem.isEnemy && golem.pathIndex == pathIndex)
        {
            ((GolemController) golem.GetComponent(typeof(GolemController))).SetRotation(transform.eulerAngles.y);
        }
    }

    public virtual void OnDrawGizmos()
    {
        Gizmos.color = new Color (1, 0, 0, 1);
        // Drawing in local space makes the arrow, laid along local +z, turn with the node.
        Gizmos.matrix = transform.localToWorldMatrix;
        BoxCollider zone = (BoxCollider) gameObject.GetComponent(typeof(BoxCollider));
        if (zone)
        {
            Gizmos.DrawSphere(new Vector3(0, 1, 0) * 0.25f, 0.25f);
            Gizmos.DrawLine(new Vector3(0, 1, -3) * 0.25f, new Vector3(0, 1, 3) * 0.25f);
            Gizmos.DrawLine(new Vector3(0, 1, 3) * 0.25f, new Vector3(2, 1, 1) * 0.25f);
            Gizmos.DrawLine(new Vector3(0, 1, 3) * 0.25f, new Vector3(-2, 1, 1) * 0.25f);
        }
    }
}
