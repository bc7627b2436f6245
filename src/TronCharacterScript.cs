/*
 * Holds a health value starting at 100, which TakeDamage lowers by the amount given, with no
 * floor.
 */
using UnityEngine;

public class TronCharacterScript : MonoBehaviour {

	public float health = 100f;

	public void TakeDamage (float amount, Vector3 hitPoint) {
		health -= amount;
	}
}
