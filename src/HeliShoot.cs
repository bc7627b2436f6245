/*
 * Fires hitscan shots at the ShootPoint-tagged object. Each frame it adds to a cooldown timer and
 * looks the target up again. It fires when the target is closer than 81 units, active, the
 * cooldown has passed and the game is not paused. A shot raycasts along the muzzle's forward
 * direction against the Hero layer only, damages any CharacterScript, CarDamage or
 * TronCharacterScript on the hit collider, and shows the line, light, sound and particles for 0.2
 * seconds.
 */
using UnityEngine;

public class HeliShoot : MonoBehaviour
{
	public GameObject Megatron;
	public float damagePerShot = 1f;
	public float timeBetweenBullets = 0.15f;
	public float range = 100f;
	float timer;
	Ray shootRay;
	RaycastHit shootHit;
	int shootableMask;
	public LineRenderer gunLine;
	Light gunLight;
	private float effectsDisplayTime = .2f;
	ParticleSystem gunParticles;
	AudioSource gunAudio;
	float distance;

	public NavMeshAgent nav;

	void Awake ()
	{
		shootableMask = LayerMask.GetMask ("Hero");
		gunLine = GetComponent<LineRenderer> ();
		gunLight = GetComponent<Light> ();
		gunParticles = GetComponent<ParticleSystem> ();
		gunAudio = GetComponent<AudioSource> ();
	}



	void Start(){
	}

	// Update is called once per frame
	public void Update ()
	{
		timer += Time.deltaTime;
		Megatron =  GameObject.FindGameObjectWithTag("ShootPoint");
		distance = Vector3.Distance (transform.position, Megatron.transform.position);
		EnemyAttackCar ();
	}

	void EnemyAttackCar(){
		// The timeScale check stops firing while the game is paused. Without it, a timer already
		// past timeBetweenBullets would keep passing, because a zero deltaTime never resets it.
		if (distance < 81 && Megatron.activeInHierarchy && timer >= timeBetweenBullets && Time.timeScale != 0) {
			transform.LookAt (Megatron.transform);

				ShootSettings ();
		}
	}



	public void ShootSettings(){
		Shoot ();
		Invoke ("DisableEffects", effectsDisplayTime);
	}

	public void Shoot ()
	{
		timer = 0f;

		gunAudio.Play ();

		gunLight.enabled = true;

		// Stopping before Play restarts the muzzle particles on each shot, even if the previous
		// burst is still playing.
		gunParticles.Stop ();
		gunParticles.Play ();

		gunLine.enabled = true;
		gunLine.SetPosition (0, transform.position);

		shootRay.origin = transform.position;
		shootRay.direction = transform.forward;

		// A hit can carry more than one of the three components, and each one found takes
		// damagePerShot.
		if (Physics.Raycast (shootRay, out shootHit, range, shootableMask)) {
			CharacterScript robot = shootHit.collider.GetComponent <CharacterScript> ();
			CarDamage car = shootHit.collider.GetComponent <CarDamage> ();
			TronCharacterScript tron = shootHit.collider.GetComponent <TronCharacterScript> ();

			if (robot != null) {
				robot.TakeDamage (damagePerShot, shootHit.normal);
			}
				
			if (car != null) {
				car.TakeDamage (damagePerShot, shootHit.point);
			}

			if (tron != null) {
				tron.TakeDamage (damagePerShot, shootHit.point);
			}

			gunLine.SetPosition (1, shootHit.point);
		} else {
			// On a miss, the line ends at full range along forward, for example 100 units out with
			// the default range.
			gunLine.SetPosition (1, shootRay.origin + shootRay.direction * range);
		}
	}
	public void DisableEffects ()
	{
		gunLight.enabled = false;
		gunLine.enabled = false;
	}


}
