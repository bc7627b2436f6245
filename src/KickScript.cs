/*
 * Each call to OnClick plays the strike state on the assigned Animator.
 */
using UnityEngine;

public class KickScript : MonoBehaviour
{
	public Animator anim;

	void Start ()
	{
	}

	void Update ()
	{
	}

	public void OnClick(){
		anim.Play("strike");
	}
}
