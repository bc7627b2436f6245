/*
 * Holds the player's health from 100, which TakeDamage lowers and the example prints.
 */
using UnityEngine;

public class CharacterScript : MonoBehaviour {

	public float health = 100f;

	public void TakeDamage (float amount, Vector3 hitNormal) {
		health -= amount;
	}
}
