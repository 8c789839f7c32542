using UnityEngine;
 
[RequireComponent (typeof (CapsuleCollider))]
[RequireComponent (typeof (Rigidbody))]
public class RigidbodyFPSController : MonoBehaviour {
    public bool grounded;
    public float gravity = 10.0f;
	public bool canJump = true;
	public float jumpHeight = 2.0f;
	private JoystickEventMecanim joystickEvent;
	private bool jumpPressed;
	
	/// <summary>
	/// Frozen rotation keeps collisions from tipping the capsule; built-in gravity is off because
	/// FixedUpdate applies its own.
	/// </summary>
	void Awake () {
		GetComponent<Rigidbody>().freezeRotation = true;
		GetComponent<Rigidbody>().useGravity = false;
	}
	
	void Start(){
		joystickEvent = gameObject.GetComponent<JoystickEventMecanim>();
	}
		
	void FixedUpdate () {
		if(grounded)
		{
			canJump = true;
			joystickEvent.StopJump();
			if (jumpPressed || Input.GetKeyDown ("space")) {
				Jump();
			}
		}
		// We apply gravity manually for more tuning control
		GetComponent<Rigidbody>().AddForce (new Vector3 (0, -gravity * GetComponent<Rigidbody>().mass, 0));
        
		// Cleared every step; OnCollisionStay sets it again while any contact lasts, including
		// walls.
		grounded = false;
		jumpPressed = false;
    }

	/// <summary>
	/// Frames can come without a physics step, so a press is kept for the next FixedUpdate.
	/// </summary>
	void Update () {
		if (Input.GetKeyDown ("space")) {
			jumpPressed = true;
		}
	}
	
	/// <summary>
	/// Unlike Jump, this leaves canJump unchanged.
	/// </summary>
	public void JumpWithSpeed(float verticalSpeed){
		joystickEvent.HandleJump();

		Vector3 vel = GetComponent<Rigidbody>().velocity;
		if(canJump)
		{
			GetComponent<Rigidbody>().velocity = new Vector3(vel.x, verticalSpeed, vel.z);
		}
	}
	
	public void Jump()
	{
		joystickEvent.HandleJump();

		Vector3 vel = GetComponent<Rigidbody>().velocity;
		if(canJump)
		{
			GetComponent<Rigidbody>().velocity = new Vector3(vel.x, CalculateJumpVerticalSpeed(), vel.z);
			canJump = false;
		}
	}

	void OnCollisionStay () {
        grounded = true;    
    }
	
	/// <summary>
	/// With jumpHeight 2 and gravity 10 this gives sqrt(40), about 6.3 per second.
	/// </summary>
	float CalculateJumpVerticalSpeed () {
        // From the jump height and gravity we deduce the upwards speed 
        // for the character to reach at the apex.
        return Mathf.Sqrt(2 * jumpHeight * gravity);
    }
}
