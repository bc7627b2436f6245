/*
 * Each call to OnClick flips the public shift flag between true and false.
 */
using UnityEngine;

public class GunChanger : MonoBehaviour {

	public bool shift;

	void Start(){
	}

	void Update(){
	}

	// Function for UI Button

	public void OnClick(){

		if(shift == false){
			shift = true;
		}
		else{
			shift = false;
		}
	}
}
