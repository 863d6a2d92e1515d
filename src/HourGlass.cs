/*
 * Scales the top and bottom bulbs of a 3D hourglass from t, clamped into 0..t_max, once at Start
 * and then every second.
 */
using UnityEngine;

[System.Serializable]
public class HourGlass : MonoBehaviour
{
	public Transform top;
	
	public Transform bottom;
	
	public Transform grains;
	
	public float t = -1f;
	
	public float t_max = 1.5f; //Must be the same as in MainStateMachine
	
	public virtual void Start()
	{
		SlowUpdate();
		InvokeRepeating("SlowUpdate", 1f, 1f);
	}
	
	public virtual void SlowUpdate()
	{
		if(t>=t_max) {
			t = t_max;
			top.localScale = new Vector3(0, 0, 0);
			bottom.localScale = 1.5f*new Vector3(1, 1, 1);
			grains.gameObject.active = false;
		} else if(t<=0) {
				t = 0;
				top.localScale = 1.5f*new Vector3(1, 1, 1);
				bottom.localScale = new Vector3(0, 0, 0);
				grains.gameObject.active = false;
		} else {
				
			// The 1.5 scale is split between the bulbs: t 0.75 of 1.5 gives each 0.75, and the
			// grains show only while t is strictly between the limits.
			top.localScale = 1.5f*new Vector3(1, 1, 1)*(1-t/t_max);
			bottom.localScale = 1.5f*new Vector3(1, 1, 1)*(t/t_max);
			grains.gameObject.active = true;
		}	
	}
}
