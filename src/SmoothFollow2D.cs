/*
 * Moves this object's x and y toward the target's each frame with Mathf.SmoothDamp, leaving z
 * untouched. velocity carries each axis's current speed from frame to frame.
 */
using System;
using UnityEngine;

[Serializable]
public class SmoothFollow2D : MonoBehaviour
{
	public Transform target;

	public float smoothTime;

	private Transform thisTransform;

	private Vector2 velocity;

	public SmoothFollow2D()
	{
		smoothTime = 0.3f;
	}

	public virtual void Start()
	{
		// Update relies on this cached transform, so Start must run before the first Update.
		thisTransform = transform;
	}

	public virtual void Update()
	{
		var newX = Mathf.SmoothDamp(thisTransform.position.x, target.position.x, ref velocity.x, smoothTime);
		var vector = thisTransform.position;
		vector.x = newX;
		thisTransform.position = vector;
		var newY = Mathf.SmoothDamp(thisTransform.position.y, target.position.y, ref velocity.y, smoothTime);
		var vector2 = thisTransform.position;
		vector2.y = newY;
		thisTransform.position = vector2;
	}
}
