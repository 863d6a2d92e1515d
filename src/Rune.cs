/*
 * A collectable rune for one element. Start stores its respawn pose and registers with the
 * LevelStateMachine object. A qualifying golem that touches it calls RuneCollected, and
 * FollowGolem then keeps it between the carrier's hands in LateUpdate. Reset puts it back at the
 * stored pose and makes it collectable again. From 8 seconds after Start it checks every half
 * second whether to show its mesh or billboard, and at 8 seconds it stops the billboard's bounce.
 */
using UnityEngine;

public class Rune : MonoBehaviour {
	
	public Element elementType;
	public bool canBeCollected = true; 
	public GameObject respawnOneShot;
	public ParticleController respawnFX;
	public Transform billboard;
	/// <summary>
	/// When set, level of detail always shows the mesh and hides the billboard.
	/// </summary>
	public bool inAltar = false;
	
	private GameObject level;
	private LevelStateMachine levelState;
	private Vector3 respawnPosition;
	private Quaternion respawnRotation;
	private Transform respawnParent;
	private Transform leftHand;
	private Transform rightHand;
	private Vector3 velocity; 
	private Transform cam;
	private MeshRenderer mesh;
	
	// Use this for initialization
	void Start () {
		// The pose is kept relative to the parent when there is one, so a respawn follows a parent
		// that has moved.
		if(transform.parent) {
			respawnParent = transform.parent;
			respawnPosition = transform.localPosition;
			respawnRotation = transform.localRotation;
		} else {
			respawnParent = null;
			respawnPosition = transform.position;
			respawnRotation = transform.rotation;
		}
		
		level = GameObject.FindGameObjectWithTag("LevelStateMachine");
		levelState = (LevelStateMachine)level.GetComponent(typeof(LevelStateMachine));
		// Each rune registers once with the level's state machine; this needs an object tagged
		// LevelStateMachine in the scene.
		levelState.RegisterRune();
		
		// LateUpdate stays off until FollowGolem enables it.
		enabled = false;
		
		// Search camera
		OrbitCamera orbitCamera = (OrbitCamera)FindObjectOfType(typeof(OrbitCamera));
		if(orbitCamera)
			cam = orbitCamera.cam.transform;
		
		// Level of detail
		InvokeRepeating("LevelOfDetail", 8, 0.5f);
		
		mesh = (MeshRenderer)gameObject.GetComponent(typeof(MeshRenderer));
		
		Invoke("ShutdownBounce", 8);
	}
	
	public void ShutdownBounce() {
		// Only a billboard that has a TranslateSine is stopped and hidden.
		if(billboard && billboard.GetComponent(typeof(TranslateSine))) {
			((TranslateSine)billboard.GetComponent(typeof(TranslateSine))).enabled = false;
			((Billboard)billboard.GetComponent(typeof(Billboard))).Hide();
		}
	}
	
	public void LevelOfDetail() {
		if(!inAltar) {
			// Beyond 50 units, a collectable rune shows its mesh, while an uncollectable one, such
			// as a carried rune, activates its billboard. Nearer than that, the mesh is shown and
			// the billboard hidden. Without a camera the near branch is taken.
			if(cam && (cam.position - transform.position).magnitude > 50 && billboard) {
				if(billboard)
					if(canBeCollected)
						mesh.enabled = true;
					else
						billboard.gameObject.SetActiveRecursively(true);
			} else if(billboard) {
				mesh.enabled = true;
				((Billboard)billboard.GetComponent(typeof(Billboard))).Hide();
			}
		} else {
			mesh.enabled = true;
			if(billboard) 
				((Billboard)billboard.GetComponent(typeof(Billboard))).Hide();
		}
	}
	
	void LateUpdate() {
		if(leftHand) {
			// Placed at the midpoint of both hands after animation each frame; FollowGolem sets
			// rightHand together with leftHand.
			transform.position = (leftHand.position + rightHand.position)/2;
		}
	}
	
	void OnTriggerEnter(Collider hObject) {
		if(canBeCollected) {
			// Always golem has to collect the rune
			Golem golem = (Golem)hObject.GetComponent(typeof(Golem));
			  			
			if(golem != null) {
				// A friendly golem in AutoWalk without a rune takes it if the golem is Crystal or
				// either of its two elements matches. An enemy takes it only if it is a Wizard in
				// AutoWalk without a rune.
				if(golem.state == GolemState.AutoWalk && !golem.isEnemy && !golem.hasRune 
				&& (golem.elementType == Element.Crystal && golem.elementType == Element.Crystal
				|| (golem.elementType  == elementType || golem.elementType2  == elementType))) {
					golem.RuneCollected(transform);
				} else if(golem.state == GolemState.AutoWalk && golem.isEnemy && 
						(golem.enemyType == EnemyType.Wizard 
						&& !golem.hasRune)) {
					golem.RuneCollected(transform);
				}
			}
		}
	}
	
	public void FollowGolem(Transform leftHand2, Transform rightHand2) {
		// Blocks further pickups while the rune is carried.
		canBeCollected = false;
		leftHand = leftHand2;
		rightHand = rightHand2;
		enabled = true;
	}
	
	public void UnFollowGolem() {
		leftHand = null;
		rightHand = null;
		enabled = false;
	}
	
	public void Reset() {
		// The one-shot effect spawns where the rune was, before it moves back.
		Instantiate(respawnOneShot, transform.position, Quaternion.identity);
		UnFollowGolem();
		
		if(respawnParent) {
			transform.parent = respawnParent;
			transform.localPosition = respawnPosition;
			transform.localRotation = respawnRotation;
		} else {
			transform.parent = null;
			transform.position = respawnPosition;
			transform.rotation = respawnRotation;
		}
		// The rune becomes collectable again only after its pose is restored.
		canBeCollected = true;
		
		if(respawnFX)
			respawnFX.Fire();
	}
	
}
