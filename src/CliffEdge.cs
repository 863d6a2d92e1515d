/*
 * Tells a walking or rune-running golem that it has reached this edge when it enters the trigger
 * facing roughly the same way as the edge, and draws the trigger box with a facing arrow in the
 * editor.
 */
using UnityEngine;
using System;

[System.Serializable]
public class CliffEdge : MonoBehaviour {
	public int type = 1;
		
	public virtual void Start () {
	}

	public virtual void OnTriggerEnter(Collider hObject){
		var golem = hObject.GetComponent(typeof(Golem)) as Golem;
		if(golem!=null){
			if(golem.state==GolemState.AutoWalk||golem.state==GolemState.GetRuneRun){
				// Quaternion.Angle already returns 0..180, so the test passes for any rotation
				// within 45 degrees of the edge's, about any axis.
				var angleDiff = Quaternion.Angle(transform.rotation, golem.transform.rotation);
				while(angleDiff>180) angleDiff-=360;
				while(angleDiff<-180) angleDiff+=360;
				if(angleDiff>-45 && angleDiff<45) golem.OnEdge(transform,type);
			}
		}
	}
	
	public virtual void OnDrawGizmos () {
		Gizmos.color = new Color(1,0,0,1);
		Gizmos.matrix = transform.localToWorldMatrix;
		var bc = gameObject.GetComponent(typeof(BoxCollider)) as BoxCollider;
		if(bc){
		Gizmos.DrawCube(new Vector3(0,0,0),bc.size);
		Gizmos.DrawLine(new Vector3(0,0,bc.size.z/2),new Vector3(0,0,bc.size.z/2+1.5f));
		Gizmos.DrawLine(new Vector3(0,0,bc.size.z/2+1.5f),new Vector3(0.5f,0,bc.size.z/2+1));
		Gizmos.DrawLine(new Vector3(0,0,bc.size.z/2+1.5f),new Vector3(-0.5f,0,bc.size.z/2+1));
		}
	}
	
}
