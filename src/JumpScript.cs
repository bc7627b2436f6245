/*
 * OnClick runs a timed jump, but only when GroundChecker reports ground and no jump is pending. It
 * sets JumpBool, then lifts Megatron2 at 0.6 seconds and adds a downward force at 0.9 seconds. At
 * 1 second it sets counter to 1 and clears testing, which arms GroundChecker's landing effects and
 * allows the next jump.
 */
using UnityEngine;

public class JumpScript : MonoBehaviour
{
	public Rigidbody player;
	public Animator anim;
	public bool testing;
	public CharacterScript ch;
	public GroundChecker gc;
	public Vector3 position;
	public ParticleSystem booster1;
	public ParticleSystem booster2;
	public GameObject groundImpact;
	public float counter;
	public Transform Megatron2;

	public int jumpForce = 3000;
	private bool jumping = true;
	private Vector3 movedirection = Vector3.zero;
	public Vector3 force = Physics.gravity;
	public float downforce = 1000;

	void Start ()
	{
	}

	void Update ()
	{
	}

	public void OnClick(){
		
		if (gc.isGrounded == true && !testing) {
			
				// testing blocks repeated clicks until counteraddition clears it one second later.
				testing = true;
				anim.SetBool ("JumpBool", true);
				Invoke ("jump", 0.6f);
				Invoke ("counteraddition", 1f);
				Invoke ("gravity", 0.9f);
			}
	}

	void jump()
	{
		// This is one fixed step of jumpForce, so the lift is the same at any frame rate.
		Megatron2.Translate(Vector3.up * jumpForce * Time.fixedDeltaTime, Space.World);
	}

	void gravity()
	{
		player.AddForce(Vector3.down * downforce);
	}

	void stop()
	{
		groundImpact.SetActive(false);
	}

	void Jump2(){
		anim.SetTrigger ("Jump2");
	}

	void StopJump(){
		anim.SetBool ("JumpBool", false);
	}

	void counteraddition(){
		// GroundChecker reads a counter of 1 as an airborne jump and sets it back to 0 on landing.
		counter = 1;
		testing = false;
	}


}
