/*
 * Plays landing effects after a jump. isGrounded follows collision contact, and while the object
 * is airborne, Update casts a ray of length rayheight straight down. If JumpScript has set counter
 * to 1 and the ray hits an object tagged Ground, Env, Enemy or Water, Update resets the counter,
 * switches the animator to landing, shows Rock and quad, pushes nearby rigidbodies and plays three
 * particle systems.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GroundChecker : MonoBehaviour {

	//For checking ground
	public bool isGrounded;
	public Animator anim;
	public JumpScript jumpscript;
	public float rayheight;

	//For explosion
	public GameObject explosion;
	public float explosionForce = 4f;

	//Particles
	public ParticleSystem par1;
	public ParticleSystem par2;
	public ParticleSystem par3;
	public GameObject Rock;
	public GameObject quad;

	void Start () {
		Rock.SetActive (false);
		quad.SetActive (false);
	}

	void Update () {
		
		Ray ray = new Ray (transform.position, Vector3.down);
		RaycastHit hit;
		Debug.DrawRay (transform.position, Vector3.down * rayheight);

		if (!isGrounded) {
			if (jumpscript.counter == 1) {
				if (Physics.Raycast (ray, out hit, rayheight)) {
					if (hit.collider.tag == "Ground" || hit.collider.tag == "Env" || hit.collider.tag == "Enemy" || hit.collider.tag == "Water") {
						// Setting the counter back to 0 makes the landing run once per jump,
						// because later frames fail the check until JumpScript sets it to 1 again.
						jumpscript.counter = 0;
						anim.SetTrigger ("Jump2");
						anim.SetBool ("JumpBool", false);
						Rock.SetActive (true);
						quad.SetActive (true);
						StartCoroutine (DestroyParticle ());
						GroundExplosion ();
						par1.Play ();
						par2.Play ();
						par3.Play ();
					}
				}
			}
		}
	}

	IEnumerator DestroyParticle(){
		
		yield return new WaitForSeconds (3);
		Rock.SetActive (false);
		quad.SetActive (false);
	
	}

	void GroundExplosion() {
		float radius = 10f;
		Collider[] cols = Physics.OverlapSphere(transform.position, radius);
		List<Rigidbody> rigidbodies = new List<Rigidbody>();

		foreach (Collider col in cols) {
			// Several colliders can share one rigidbody, so each body is listed once and gets one
			// impulse rather than one per collider.
			if (col.attachedRigidbody != null && !rigidbodies.Contains(col.attachedRigidbody)) {
				rigidbodies.Add(col.attachedRigidbody);
			}
		}
			
		foreach (Rigidbody rb in rigidbodies) {
			rb.AddExplosionForce(explosionForce, transform.position, radius, 1.0f, ForceMode.Impulse);
		}


	}

	void OnCollisionStay(Collision col){
		isGrounded = true;
	}

	void OnCollisionExit(Collision col){
		isGrounded = false;
	}



}
