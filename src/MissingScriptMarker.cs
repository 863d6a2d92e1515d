/*
 * Draws a yellow editor gizmo above the object: a 0.25x2x0.25 box centred 2.5 up and a sphere 1
 * up.
 */
using System;
using UnityEngine;

[Serializable]
public  class MissingScriptMarker : MonoBehaviour
{
	    public virtual void  OnDrawGizmos (){
	Vector3 size = new Vector3(0.25f,2,0.25f );
	Gizmos.color = new Color(1,1,0,1);
	Gizmos.DrawCube(transform.position-new Vector3(0, -size.y*1.25f, 0),size);
	Gizmos.DrawSphere(transform.position-new Vector3(0, -1, 0),0.25f);
}
}
