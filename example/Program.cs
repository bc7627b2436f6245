// The host's part: builds the scene that the editor would hold, then plays it from standard input.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each Make call sets the parent before the position, so the position given is a world position.
/// The Transform setter stores it as an offset from the parent it has at that moment.
/// </summary>
public class Program {

	static GameObject Make (string name, Vector3 position, Transform parent, params Type[] components) {
		var made = new GameObject (name, components);
		made.transform.parent = parent;
		made.transform.position = position;
		return made;
	}

	static ParticleSystem Particles (string name) => Make (name, Vector3.zero, null, typeof (ParticleSystem)).GetComponent<ParticleSystem> ();

	/// <summary>
	/// Engine.Load calls this on an emptied scene. Scripts get no Awake or Start here; those come
	/// only once frames are run.
	/// </summary>
	public static void Build () {
		// A 1 high box centred at y -0.5 puts the ground's top face at y 0.
		var ground = Make ("Ground", new Vector3 (0, -0.5f, 0), null, typeof (BoxCollider));
		ground.tag = "Ground";
		ground.GetComponent<BoxCollider> ().size = new Vector3 (1000, 1, 1000);

		// The 2 high box centred at y 1 spans 0 to 2, so the player starts standing on the
		// ground's top face.
		var player = Make ("Megatron", Vector3.up, null, typeof (Rigidbody), typeof (BoxCollider), typeof (Animator), typeof (CharacterScript), typeof (GroundChecker), typeof (JumpScript), typeof (KickScript), typeof (GunChanger));
		player.tag = "Player";
		player.layer = LayerMask.NameToLayer ("Hero");
		player.GetComponent<BoxCollider> ().size = new Vector3 (1, 2, 1);
		// Aimed at from afar, a point above the 2 high box would pass over it, so it sits 1.5 above the feet.
		Make ("ShootPoint", new Vector3 (0, 1.5f, 0), player.transform).tag = "ShootPoint";
		// The 'laser' command finds this child by its Fire tag and passes it as the colliding
		// object.
		Make ("Laser", Vector3.up, player.transform).tag = "Fire";
		var anim = player.GetComponent<Animator> ();
		var jumpscript = player.GetComponent<JumpScript> ();
		var gc = player.GetComponent<GroundChecker> ();
		// The player's scripts reach each other and the effect objects only through these fields,
		// so each link is set by hand.
		gc.anim = anim;
		gc.jumpscript = jumpscript;
		gc.rayheight = 2;
		gc.Rock = new GameObject ("Rock");
		gc.quad = new GameObject ("quad");
		gc.par1 = Particles ("par1");
		gc.par2 = Particles ("par2");
		gc.par3 = Particles ("par3");
		jumpscript.player = player.GetComponent<Rigidbody> ();
		jumpscript.anim = anim;
		jumpscript.gc = gc;
		jumpscript.Megatron2 = player.transform;
		jumpscript.groundImpact = new GameObject ("GroundImpact", typeof (GroundImpact));
		player.GetComponent<KickScript> ().anim = anim;

		var spawn = new GameObject ("HeliSpawn", typeof (HeliSpawn)).GetComponent<HeliSpawn> ();
		// Each point is 150 out and 30 up, so a helicopter appears about 152.8 from a player at
		// height 1: the square root of 150² + 29².
		spawn.spawnPoints = new[] { Make ("SpawnPoint", new Vector3 (150, 30, 0), null).transform, Make ("SpawnPoint", new Vector3 (0, 30, -150), null).transform };
		// Object.Instantiate on this template calls Helicopter to build a new one. It is
		// deactivated so that lookups, which skip inactive objects, pass it over.
		spawn.heli = new GameObject ("Heli") { asset = Helicopter };
		spawn.heli.SetActive (false);
	}

	static GameObject Helicopter () {
		var heli = new GameObject ("Heli", typeof (Rigidbody), typeof (BoxCollider), typeof (ParticleSystem), typeof (bl_MiniMapItem), typeof (HeliScript));
		heli.tag = "Enemy";
		heli.GetComponent<Rigidbody> ().useGravity = false;
		heli.GetComponent<BoxCollider> ().size = new Vector3 (4, 2, 6);
		var script = heli.GetComponent<HeliScript> ();
		script.speed = 10;
		script.mat = Make ("Body", Vector3.zero, heli.transform, typeof (Renderer));
		script.Surrender = Make ("Surrender", Vector3.zero, heli.transform);
		script.helirotate = Make ("Rotor", Vector3.up, heli.transform, typeof (HeliRotation)).GetComponent<HeliRotation> ();
		script.helishoot = new HeliShoot[4];
		// i % 2 * 4 - 2 gives x -2, 2, -2, 2, and i / 2 * 4 - 2 gives z -2, -2, 2, 2. That puts a
		// gun at each corner of a 4 by 4 square, 1.2 below the centre.
		for (int i = 0; i < 4; i++)
			script.helishoot [i] = Make ("Gun", new Vector3 (i % 2 * 4 - 2, -1.2f, i / 2 * 4 - 2), heli.transform, typeof (LineRenderer), typeof (Light), typeof (ParticleSystem), typeof (AudioSource), typeof (HeliShoot)).GetComponent<HeliShoot> ();
		return heli;
	}

	/// <summary>
	/// Picks the active, undefeated helicopter closest to the player, or gives null when none is
	/// left.
	/// </summary>
	static GameObject NearestFlying (GameObject player) => GameObject.FindObjectsOfType<HeliScript> ().Where (h => !h.defeat).OrderBy (h => Vector3.Distance (h.transform.position, player.transform.position)).FirstOrDefault ()?.gameObject;

	/// <summary>
	/// Words are split on single spaces. 'wait' and 'laser' parse the second word, so they need
	/// one.
	/// </summary>
	public static void Command (string line) {
		var player = GameObject.FindGameObjectWithTag ("Player");
		var words = line.Split (' ');
		switch (words [0]) {
		case "jump":
			player.GetComponent<JumpScript> ().OnClick ();
			break;
		case "kick":
			player.GetComponent<KickScript> ().OnClick ();
			break;
		case "gun":
			player.GetComponent<GunChanger> ().OnClick ();
			break;
		case "wait":
			Engine.Run (float.Parse (words [1]));
			break;
		case "bullet":
			var target = NearestFlying (player);
			if (target == null)
				break;
			// The bullet is placed inside the target, so the next physics step sends the
			// helicopter a collision message. After that one frame it is deactivated so it touches
			// nothing more.
			var bullet = Make ("Bullet", target.transform.position, null, typeof (Rigidbody), typeof (BoxCollider));
			bullet.tag = "BulletH";
			bullet.GetComponent<Rigidbody> ().useGravity = false;
			Engine.Run (1 / 60f);
			bullet.SetActive (false);
			break;
		case "laser":
			// Each hit picks the nearest undefeated helicopter again, so once one is defeated the
			// remaining hits go to the next.
			for (int i = int.Parse (words [1]); i > 0; i--)
				NearestFlying (player)?.SendMessage ("OnParticleCollision", GameObject.FindGameObjectWithTag ("Fire"));
			break;
		default:
			// An empty line gives an empty first word and also ends up here.
			Console.WriteLine ("commands: jump, kick, gun, wait S, bullet, laser N");
			break;
		}
	}

	static void Main () {
		Engine.Load (Build);
		// Only 'wait' and 'bullet' run frames; the other commands change state without moving the
		// clock.
		for (string line; (line = Console.ReadLine ()) != null;) {
			Command (line);
			var player = GameObject.FindGameObjectWithTag ("Player");
			var gc = player.GetComponent<GroundChecker> ();
			Console.WriteLine ($"t={Time.time:F2} player {player.transform.position} grounded={gc.isGrounded} state={gc.anim.state} rock={gc.Rock.activeSelf} health={player.GetComponent<CharacterScript> ().health} shift={player.GetComponent<GunChanger> ().shift} score={ScoreManager.score}");
			foreach (var heli in GameObject.FindObjectsOfType<HeliScript> ())
				Console.WriteLine ($"heli {heli.transform.position} health={heli.HeliHealth} defeat={heli.defeat}");
		}
	}
}
