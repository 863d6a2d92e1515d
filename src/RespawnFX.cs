/*
 * Turns particle emission on for a limited time. Fire records the time and enables every emitter,
 * and Update switches them all off once lifeTime seconds have passed. Emitters are taken from this
 * object, or from its children when it has none.
 */
using UnityEngine;

public class RespawnFX : MonoBehaviour {
	
	public float lifeTime = 1;
	public bool isActive = true;
	
	private float lastFire;
	private Component[] emitters;
	private int nEmitters;
	
	void Start () {
		emitters = gameObject.GetComponents(typeof(ParticleEmitter));
		if (emitters.Length == 0)
			emitters = gameObject.GetComponentsInChildren(typeof(ParticleEmitter));
		nEmitters = emitters.Length;
	}
		
	void Update () {
		// isActive starts true and lastFire starts at 0, so emitters are also switched off
		// lifeTime seconds after the scene starts, even without a call to Fire.
		if (isActive && Time.time > lastFire + lifeTime) {
			isActive = false;
			Enable(isActive);
		}
	}
	
	public void Enable(bool enable) {
		foreach (ParticleEmitter emitter in emitters)
			emitter.emit = enable;
	}

	public void Fire() {
		lastFire = Time.time;	
		isActive = true;
		Enable(true);
	}
}
