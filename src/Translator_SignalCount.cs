/*
 * Moves this object between its start point and start plus translation, like the plain translator.
 * The motion runs every frame in Update, with no start delay and no self-disable, and can be gated
 * by a signal count. With signalsNeeded at zero, any change of state starts a move. Otherwise each
 * on signal adds one and each off signal subtracts one. The object goes out once the count reaches
 * signalsNeeded and returns as soon as it drops below while out. OnSwitch writes the timing, scale
 * and direction fields that Update reads.
 */
using UnityEngine;

[System.Serializable]
public class Translator_SignalCount : StateReporter
{
	public Vector3 translation = new Vector3(0, 2, 0);
	public float speed = 0.1f;
	public bool activated;
	public float reverseAfter;
	/// <summary>
	/// Zero disables counting; any positive value is the number of net on signals needed.
	/// </summary>
	public int signalsNeeded;
	
	/// <summary>
	/// Net count of on minus off signals; it has no lower bound.
	/// </summary>
	int signalsCounter;
	
	Vector3 startPosition;
	Vector3 endPosition;
	Vector3 lastPosition;
	float lastSwitch;
	bool canUpdate;
	bool isReversing;
	float nextReverse;
	
	float scale = 1;

	// This function is called before the first frame update.
	public override void  Start () {
        startPosition = transform.localPosition;
        endPosition = startPosition + translation;
        
		lastPosition = startPosition;
		lastSwitch = Time.time;
        
		// Nothing moves until OnSwitch sets canUpdate, unless activated was set in the inspector.
		canUpdate = activated;
		
		base.Start();
	}
		
	// This function is called every frame, if the MonoBehaviour is enabled.
	public virtual void Update ()
	{		
			if (canUpdate){
				float elapsed = Time.time - lastSwitch;
				// p runs 0 to 1; with speed 0.1 and scale 1 it reaches 1 after about 10.1 s.
				float p = Mathf.Min(elapsed * speed / (scale+0.01f), 1);
				
				if (activated) transform.localPosition = lastPosition + translation * p * scale;
				else transform.localPosition = lastPosition - translation * p * scale;
				
				// Fires once per switch, since isReversing stays true until a later state change
				// clears it.
				if (!isReversing && reverseAfter > 0 && Time.time > nextReverse){
					scale =  1;
					lastPosition = transform.localPosition;
					lastSwitch = Time.time;
					isReversing = true;
					activated = !activated;
					ShowNotificationMarker(false);
				}
			
				if (notificationHideTime > 0 && Time.time > hideAt) ShowNotificationMarker(false);
			}
	}
	
	public virtual void OnSwitch(Vector3 @params){
		// update transform
		
		bool isActivated = @params.x!=0;
			
		// Without counting, an off signal can always send the object back.
		if (signalsNeeded==0){
			if (activated!=isActivated){
				canUpdate = true;
				isReversing = false;
				lastSwitch = Time.time;
				activated = isActivated;
				
				lastPosition = transform.localPosition;
				
				// 0 = pos0, 1= pos1
				if (activated) scale = 1.0f - (lastPosition - startPosition).magnitude / (endPosition - startPosition).magnitude;
				else scale = (lastPosition - startPosition).magnitude / (endPosition - startPosition).magnitude;
			}
			
		}else{
			
			//isActivated es true, o sea, cuando recibe una señal sin intensidad es false
			if (isActivated) signalsCounter++;else signalsCounter--;
			// Example with signalsNeeded 2: on, on brings the count to 2 and the move starts; one
			// off drops it to 1 and the object returns; another on brings it to 2 and it goes out
			// again.
			if (signalsCounter >= signalsNeeded){
				// Only an on signal can start the outward move; an off signal that leaves the
				// count at or above the threshold changes nothing.
				if (activated != isActivated && isActivated){
					Debug.Log(activated + " != " + isActivated);
					canUpdate = true;
					isReversing = false;
					lastSwitch = Time.time;
					activated = isActivated;
					
					lastPosition = transform.localPosition;
					
					// 0 = pos0, 1= pos1
					if (activated) scale = 1.0f - (lastPosition - startPosition).magnitude / (endPosition - startPosition).magnitude;
					else scale = (lastPosition - startPosition).magnitude / (endPosition - startPosition).magnitude;
					
					if (notify) ShowNotificationMarker(true);
				}
			}else if(activated){
				activated = false;
				
				// scale becomes the fraction of the path already covered, so the return time is
				// proportional to the distance out.
				lastPosition = transform.localPosition;
				lastSwitch = Time.time;
				// Marking the return as a reversal keeps Update's automatic flip from sending the
				// object out again.
				isReversing = true;
				
				// 0 = pos0, 1= pos1
				if (activated) scale = 1.0f - (lastPosition - startPosition).magnitude / (endPosition - startPosition).magnitude;
				else scale = (lastPosition - startPosition).magnitude / (endPosition - startPosition).magnitude;
			}
		}
		
		// Unlike the plain translator, no delay is added here.
		if (reverseAfter > 0)
			nextReverse = Time.time + reverseAfter;
	}
		
    public override void OnDrawGizmos()
    {
        Gizmos.color = new Color(0, 1, 0, 1);

        float scale = 1;

        // Green arrow along translation from the world position, with its head 0.75 back from the
        // tip and spread 0.25 on z.
        Gizmos.DrawLine(transform.position, transform.position + translation * scale);

        Gizmos.DrawLine(transform.position + translation * scale, transform.position + translation.normalized * (translation.magnitude * scale - 0.75f) + new Vector3(0, 0, 0.25f));
        Gizmos.DrawLine(transform.position + translation * scale, transform.position + translation.normalized * (translation.magnitude * scale - 0.75f) + new Vector3(0, 0, -0.25f));
    }
	
	public virtual void OnDrawGizmosSelected()
    {
        
    }
}
