/*
 * Checks the game's scripts against the scene Program.Build makes. xUnit makes a new instance for
 * each test, so the constructor reloads the scene, clock and timeScale, then runs one second,
 * starting each test at time 1. ScoreManager.score survives reloads, so the score test reads it
 * first and compares against that.
 */
using UnityEngine;
using Xunit;

public class GameTests {

	GameObject player;

	public GameTests () {
		Engine.Load (Program.Build);
		player = GameObject.FindGameObjectWithTag ("Player");
		Engine.Run (1);
	}

	HeliScript[] Helis => GameObject.FindObjectsOfType<HeliScript> ();

	[Fact]
	public void JumpLiftsOnlyFromTheGround () {
		var jump = player.GetComponent<JumpScript> ();
		jump.OnClick ();
		jump.OnClick ();
		Assert.True (player.GetComponent<Animator> ().GetBool ("JumpBool"));
		// At timeScale 2, Run(0.3) runs 18 frames of 1/30 s, which is 0.6 s of game time.
		Time.timeScale = 2;
		Engine.Run (0.3f);
		Assert.InRange (player.transform.position.y, 40, 60);
		Engine.Run (0.05f);
		jump.OnClick ();
		Engine.Run (0.3f);
		Assert.True (player.transform.position.y < 50);
	}

	[Fact]
	public void LandingShowsTheBlastOnce () {
		var gc = player.GetComponent<GroundChecker> ();
		player.GetComponent<JumpScript> ().OnClick ();
		Engine.Run (3);
		Assert.True (gc.isGrounded && gc.Rock.activeSelf && gc.quad.activeSelf && gc.par1.isPlaying && gc.par3.isPlaying);
		Assert.False (gc.anim.GetBool ("JumpBool"));
		Assert.Equal (0, gc.jumpscript.counter);
		Engine.Run (3);
		Assert.False (gc.Rock.activeSelf || gc.quad.activeSelf);
	}

	[Fact]
	public void KickPlaysStrike () {
		player.GetComponent<KickScript> ().OnClick ();
		Assert.Equal ("strike", player.GetComponent<Animator> ().state);
	}

	[Fact]
	public void GunButtonFlipsShift () {
		var gun = player.GetComponent<GunChanger> ();
		gun.OnClick ();
		Assert.True (gun.shift);
		gun.OnClick ();
		Assert.False (gun.shift);
	}

	[Fact]
	public void RotorTurnsAQuarterEachFrame () {
		// This brings the clock to 3.1, past the moment the spawn test expects a first helicopter.
		Engine.Run (2.1f);
		var rotor = Helis [0].helirotate.transform;
		float before = rotor.rotation.eulerAngles.y;
		Engine.Run (1 / 60f);
		Assert.Equal (before + 90, rotor.rotation.eulerAngles.y);
	}

	[Fact]
	public void HelicoptersSpawnEveryThreeSeconds () {
		// The clock reaches 2.9 with no helicopter, then 3.1 with one about 152.8 away from its
		// spawn point.
		Engine.Run (1.9f);
		Assert.Empty (Helis);
		Engine.Run (0.2f);
		Assert.InRange (Vector3.Distance (Assert.Single (Helis).transform.position, player.transform.position), 150, 153);
		Engine.Run (3);
		Assert.Equal (2, Helis.Length);
	}

	[Fact]
	public void HelicopterClosesInToEighty () {
		Engine.Run (12);
		Assert.InRange (Vector3.Distance (Helis [0].transform.position, player.transform.position), 79.8f, 80);
	}

	[Fact]
	public void HelicopterShotsHurtThePlayer () {
		Engine.Run (12);
		Assert.True (player.GetComponent<CharacterScript> ().health < 100);
	}

	[Fact]
	public void LaserAndBulletDownHelicopters () {
		// At time 6.1 the spawn test expects two helicopters.
		Engine.Run (5.1f);
		int score = ScoreManager.score;
		// Nineteen hits are expected to down none. A twentieth plus a bullet are expected to down
		// every helicopter present and add 20 to the score.
		Program.Command ("laser 19");
		Assert.DoesNotContain (Helis, h => h.defeat);
		Program.Command ("laser 1");
		Program.Command ("bullet");
		Engine.Run (0.1f);
		var downed = Helis;
		Assert.All (downed, h => Assert.True (h.defeat && !h.helishoot [3].enabled && !h.helirotate.enabled));
		Assert.Equal (score + 20, ScoreManager.score);
		Engine.Run (8);
		Assert.All (downed, h => Assert.False (h.gameObject.activeSelf));
	}
}
