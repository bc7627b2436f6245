/*
 * Starting spawnTime seconds after Start and repeating every spawnTime seconds, it creates a copy
 * of heli at a randomly chosen spawn point.
 */
using UnityEngine;

public class HeliSpawn : MonoBehaviour {

	public GameObject heli;
	public Transform[] spawnPoints;
	public float spawnTime = 3f;

	void Start () {
		InvokeRepeating ("Spawn", spawnTime, spawnTime);
	}
	
	// Update is called once per frame
	void Update () {
	}

	void Spawn(){
		// The integer Random.Range excludes its upper bound, so the index runs from 0 to Length
		// minus 1. At least one spawn point is needed.
		int spawnPointIndex = Random.Range (0, spawnPoints.Length);
		Instantiate (heli, spawnPoints [spawnPointIndex].position, spawnPoints [spawnPointIndex].rotation);
	}
}
