/*
 * Moves a helicopter toward the Player-tagged object and handles its defeat. While undefeated and
 * more than 80 units away, it faces the player and moves toward them at speed units per second. A
 * hit from a BulletH-tagged object defeats it at once, while each Fire-tagged particle hit costs
 * 10 health. Defeat turns on gravity, stops all shooting and rotation, blackens the mesh, removes
 * the minimap item and adds score, then deactivates the object 8 seconds later.
 */
using UnityEngine;


public class HeliScript : MonoBehaviour {

	public GameObject mat;

	public GameObject Megatron2;
	public float speed;
	public ParticleSystem par;
	Rigidbody rigi;
	public bool defeat;

	float distance;

	public GameObject Surrender;

	public HeliShoot[] helishoot;
	public HeliRotation helirotate;

	public int scoreValue = 10;
	public float StartingHealth = 200f;
	public float HeliHealth;
	bool saw;
	// Use this for initialization
	void Start () {
		HeliHealth = StartingHealth;
		par = GetComponent<ParticleSystem> ();
		rigi = GetComponent<Rigidbody> ();
	}

	// Update is called once per frame
	void Update () {

		Megatron2 = GameObject.FindGameObjectWithTag("Player");
		distance = Vector3.Distance (transform.position, Megatron2.transform.position);

		if (defeat == true) {
			// After defeat, the helicopter spins at 90 degrees per second while it falls.
			transform.Rotate(new Vector3(0,90,0) * Time.deltaTime);
		}

		if (defeat == false && (distance > 80)) {
			transform.LookAt (Megatron2.transform);
			float step = speed * Time.deltaTime;
			transform.position = Vector3.MoveTowards (transform.position, Megatron2.transform.position, step);
		}

	}

	void OnCollisionEnter(Collision col){
		if (col.gameObject.tag == "BulletH") {
			rigi.useGravity = true;
			par.Play ();
			defeat = true;
			// Indices 0 to 3 are used directly, so helishoot must hold at least four entries.
			helishoot [0].enabled = false;
			helishoot [1].enabled = false;
			helishoot [2].enabled = false;
			helishoot [3].enabled = false;
			helirotate.enabled = false;
			mat.GetComponent<Renderer> ().material.color = Color.black;
			Surrender.SetActive(false);
			GetComponent<bl_MiniMapItem> ().DestroyItem (saw);
			GetComponent<BoxCollider> ().enabled = false;

			ScoreManager.score += scoreValue;
			Invoke ("falsing", 8);
		}
	}

	void OnParticleCollision( GameObject other){
		if (other.tag == "Fire") {
			Debug.Log ("collideHeli");
			laserHeli (10);
		}
	}

	public void laserHeli( float amount){
		HeliHealth -= amount;
		// With StartingHealth at 200 and 10 per hit, the twentieth Fire particle hit takes health
		// to 0 and triggers defeat.
		if (HeliHealth <= 0) {
			GetComponent<BoxCollider> ().enabled = false;
			rigi.useGravity = true;
			par.Play ();
			defeat = true;
			helishoot [0].enabled = false;
			helishoot [1].enabled = false;
			helishoot [2].enabled = false;
			helishoot [3].enabled = false;
			helirotate.enabled = false;
			mat.GetComponent<Renderer> ().material.color = Color.black;
			Surrender.SetActive(false);
			GetComponent<bl_MiniMapItem> ().DestroyItem (saw);
			ScoreManager.score += scoreValue;
			Invoke ("falsing", 8);
		}
	}

	void falsing(){
		gameObject.SetActive(false);
	}



}
