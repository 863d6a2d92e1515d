/*
 * Slides this object in local space between its starting point and that point plus translation, in
 * response to on/off signals sent to OnSwitch. Start records the endpoints. FixedUpdate moves from
 * the position held at the last switch. OnSwitch scales the remaining travel to the distance still
 * left, so a move reversed halfway takes proportionally less time. With reverseAfter above zero,
 * each switch schedules one automatic flip back; with it at zero, the component disables itself on
 * arrival.
 */
using System;
using System.Linq;
using UnityEngine;

[Serializable]
public class Translator : StateReporter
{
public Vector3 translation = new Vector3(0, 2, 0);
public float speed = 0.1f;
public bool activated;
public float reverseAfter;
public float delay;
public bool canReverse = true;

private Vector3 startPosition;
private Vector3 endPosition;
private Vector3 lastPosition;
private float lastSwitch;

private bool canUpdate;
public bool isReversing;
private float nextReverse;

private float scale = 1;

	// This function is called before the first frame update.
	public override void  Start () {
        // Endpoints are fixed here, in local space. endPosition only feeds the distance ratio in
        // OnSwitch, so editing translation later changes the move but not that ratio.
        startPosition = transform.localPosition;
        endPosition = startPosition + translation;

        lastPosition = startPosition;
        lastSwitch = Time.time;

        // A translator that starts inactive stays still until OnSwitch sets canUpdate.
        canUpdate = activated;
        nextReverse = Time.time + reverseAfter + delay;

        base.Start();
	}
	
	// This function is called every fixed framerate frame, if the MonoBehaviour is enabled.
	public virtual void  FixedUpdate () {
        if (canUpdate)
        {
            float elapsed = Time.time - lastSwitch;

            // The delay only holds back moves toward the end point; while elapsed is still
            // negative, the frame does nothing.
            if (activated) elapsed -= delay;

            if (elapsed > 0)
            {
                // scale is the fraction of the path left to cover, so the move keeps one speed.
                // With speed 0.1 and scale 0.5, p hits 1 when elapsed * 0.1 / 0.51 = 1, about 5.1
                // s later, after moving half a translation. The 0.01 keeps the divisor above zero
                // when scale is 0.
                float p = Mathf.Min(elapsed * speed / (scale + 0.01f), 1);

                if (activated)
                {
                    transform.localPosition = lastPosition + translation * p * scale;
                    // Disabling stops FixedUpdate until OnSwitch sets enabled again.
                    if (p == 1 && reverseAfter == 0) enabled = false;
                }
                else
                {
                    transform.localPosition = lastPosition - translation * p * scale;
                    if (p == 1 && reverseAfter == 0) enabled = false;
                }

                // isReversing limits this flip to once per switch until OnSwitch clears it; the
                // flip resets scale to 1, so it travels a whole translation from wherever the
                // object stands.
                if (isReversing == false && reverseAfter > 0 && Time.time > nextReverse)
                {
                    scale =  1;
                    lastPosition = transform.localPosition;
                    lastSwitch = Time.time;
                    isReversing = true;
                    activated = !activated;
                    ShowNotificationMarker(false);
                }

                if (notificationHideTime > 0 && Time.time > hideAt)
                    ShowNotificationMarker(false);
            }
        }
    }

    public virtual void OnSwitch(Vector3 @params)
    {
        // update transform

        bool isActivated = @params.x != 0;

        // With canReverse off, off signals are ignored entirely, including the reverse timer
        // refresh below.
        if (!isActivated && !canReverse) return;

        // A signal repeating the current state leaves the motion untouched.
        if (activated != isActivated)
        {
            enabled = true;

            canUpdate = true;
            isReversing = false;
            lastSwitch = Time.time;
            activated = isActivated;
        
            // Example: start (0,0,0), translation (0,2,0), object at (0,0.5,0). Turning on gives
            // scale 1 - 0.25 = 0.75; turning off gives 0.25.
            lastPosition = transform.localPosition;

            // 0 = pos0, 1= pos1
            if (activated)
                scale = 1.0f - (lastPosition - startPosition).magnitude / (endPosition - startPosition).magnitude;
            else
                scale = (lastPosition - startPosition).magnitude / (endPosition - startPosition).magnitude;

            if (notify) ShowNotificationMarker(true);
        }


        // Any accepted signal, even one that changes nothing, pushes the automatic flip further
        // back.
        if (reverseAfter > 0)
            nextReverse = Time.time + reverseAfter + delay;
    }

    public override void OnDrawGizmos()
    {
        Gizmos.color = new Color(0, 1, 0, 1);

        float scale = 1;

        // Draws a green arrow along translation from the world position: a shaft plus two head
        // strokes set 0.75 back from the tip and 0.25 either side on z.
        Gizmos.DrawLine(transform.position, transform.position + translation * scale);

        Gizmos.DrawLine(transform.position + translation * scale, transform.position + translation.normalized * (translation.magnitude * scale - 0.75f) + new Vector3(0, 0, 0.25f));
        Gizmos.DrawLine(transform.position + translation * scale, transform.position + translation.normalized * (translation.magnitude * scale - 0.75f) + new Vector3(0, 0, -0.25f));
    }
}
