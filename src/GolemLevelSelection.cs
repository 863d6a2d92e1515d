/*
 * Drives a golem on a level-selection screen through a cycle of animations, one step per click in
 * a middle band of the screen's left third. Update detects the click, and NextState picks the clip
 * and a hold time in seconds (revert). When that time has passed since the last step, Update
 * reverts the golem once to an idle pose.
 */
using UnityEngine;

[System.Serializable]
public class GolemLevelSelection : MonoBehaviour {
	
	public int state;
	
	private float lastStateChange;
	
	private int statePhase;
	
	private float revert = 4;
	
	public virtual void Start() {
		// Shifts the golem left on screens wider than 3:2. For example, at 16:9 the ratio is about
		// 1.778, so newDif = 1.5 × 0.278 ≈ 0.417 and x ≈ -3.97. At exactly 3:2 the offset is zero.
		float newDif = 1.5f * (Screen.width * 1.0f / (Screen.height * 1.0f) - 1.5f);
		this.transform.position = new Vector3(-3.55f - newDif, -1.9f, 6.74f);
		this.transform.eulerAngles = new Vector3(0, 147, 0);
		this.transform.localScale = new Vector3(2, 2, 2);
		this.animation.CrossFade("Idle", 0.25f, PlayMode.StopAll);
		// ClampForever holds the last WallCrash frame, so the golem stays crashed until Update
		// switches to Sit_idle.
		this.animation["WallCrash"].wrapMode = WrapMode.ClampForever;
	}
	
	public virtual void Update() {
		if (Input.GetMouseButtonDown(0)) {
			if (Input.mousePosition.x < Screen.width * 0.33f) {
				if (Input.mousePosition.y < Screen.height * 0.75f) {
					if (Input.mousePosition.y > Screen.height * 0.25f) {
						this.NextState();
					}
				}
			}
		}
		// statePhase makes this fire only once per step. State 3 moves to Sit_idle, and state 4
		// keeps its current clip.
		if (Time.time > this.lastStateChange + this.revert && this.statePhase == 0) {
			this.statePhase++;
			if (this.state != 4 && this.state != 3) {
				this.animation.CrossFade("Idle", 1, PlayMode.StopAll);
			}
			if (this.state == 3) {
				this.animation.CrossFade("Sit_idle", 0.75f, PlayMode.StopAll);
			}
		}
	}
	
	/// <summary>
	/// Because state starts at 0, the first click plays Dance_01. Case 0 is reached only if state
	/// held -1 beforehand.
	/// </summary>
	public virtual void NextState() {
		this.state++;
		this.statePhase = 0;
		this.lastStateChange = Time.time;
		switch (this.state) {
		case 0:
			this.animation.CrossFade("Idle", 1.5f, PlayMode.StopAll);
			break;
		case 1:
			this.animation.CrossFade("Dance_01", 0.25f, PlayMode.StopAll);
			this.revert = 5.5f;
			break;
		case 2:
			this.animation.CrossFade("Run", 1, PlayMode.StopAll);
			this.revert = 4;
			break;
		case 3:
			this.animation.CrossFade("WallCrash", 0.5f, PlayMode.StopAll);
			this.revert = 2;
			break;
		case 4:
			this.animation.CrossFade("Idle", 0.25f, PlayMode.StopAll);
			this.revert = 0.5f;
			break;
		case 5:
			this.animation.CrossFade("Dance_02", 1, PlayMode.StopAll);
			this.revert = 5.5f;
			break;
		case 6:
			this.animation.CrossFade("Jump", 0.25f, PlayMode.StopAll);
			this.revert = 3;
			break;
		case 7:
			this.animation.CrossFade("Patinar", 0.25f, PlayMode.StopAll);
			this.revert = 2.5f;
			break;
		case 8:
			this.animation.CrossFade("Electro", 0.25f, PlayMode.StopAll);
			this.revert = 2.5f;
			break;
		case 9:
			this.animation.CrossFade("Levitate", 0.25f, PlayMode.StopAll);
			this.revert = 2.5f;
			break;
		}
		// A click past 9 wraps the cycle to 0 with a slow Idle blend. That step leaves revert
		// unchanged from the previous state.
		if (this.state < 0 || this.state > 9) {
			this.state = 0;
			this.animation.CrossFade("Idle", 1.5f, PlayMode.StopAll);
		}
	}
}
