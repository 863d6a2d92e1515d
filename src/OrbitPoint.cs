/*
 * Registers this transform with the scene's OrbitCamera when it starts, and hands itself to any
 * GolemController whose collider enters its trigger.
 */
using System;
using UnityEngine;

[Serializable]
public class OrbitPoint : MonoBehaviour
{
	public bool isMain;
	public float maxDistance;
	public float minDistance;
	
	public virtual void Start()
	{
		var cam = FindObjectOfType(typeof(OrbitCamera)) as OrbitCamera;
		if(cam)
		{
			cam.RegisterOrbitPoint(transform);
			// Only the first main point to start claims the camera; later ones find a target
			// already set.
			if(isMain && cam.target == null)
			{
				cam.target = transform;
				cam.SetNewOrbitPoint(transform.position);
			}
		}
	}
	
	public virtual void OnTriggerEnter(Collider hObject)
	{
		var p = (GolemController)hObject.GetComponent(typeof(GolemController));
		if(p != null)
			p.SetOrbitPoint(transform);
	}
	
 virtual public void  Main  (){}
}
