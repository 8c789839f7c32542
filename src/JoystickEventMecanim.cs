/*
 * Drives the pet's Animator from the move joystick and exposes action methods that other scripts
 * call with the target object. Joystick events arrive through static EasyJoystick events
 * subscribed while enabled. Jumping is split into HandleJump, a delayed StartJumping and StopJump,
 * and the IsJumping flag they share stops joystick input from changing move_speed mid-jump.
 */
using UnityEngine;

public class JoystickEventMecanim : MonoBehaviour
{

	private Transform pet;
	/// <summary>
	/// Set 0.1 seconds after HandleJump and cleared by StopJump; while true, On_JoystickMove leaves
	/// move_speed alone.
	/// </summary>
	private bool IsJumping;
	private AutoCam autoCam;
	private DragMouseOrbit dragCam;
	private Animator animator;

	void Start()
	{
		autoCam = GameObject.Find("Multipurpose Camera Rig").GetComponent<AutoCam>();
		dragCam = GameObject.Find("Multipurpose Camera Rig").GetComponent<DragMouseOrbit>();
		animator = Game.GameInstance.PetPlayer.GetComponentInChildren<Animator>();
	}

	void OnEnable()
	{
		EasyJoystick.On_JoystickMove += On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd += On_JoystickMoveEnd;
	}

	/// <summary>
	/// The same handlers are removed here and in OnDestroy; removing a delegate that is not
	/// subscribed has no effect.
	/// </summary>
	void OnDisable()
	{
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
	}

	void OnDestroy()
	{
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
	}


	void On_JoystickMoveEnd(MovingJoystick move)
	{
		if(move.joystickName == "Move_Turn_Joystick")
		{
			AnimIdle();
		}
	}

	void On_JoystickMove(MovingJoystick move)
	{
		//only limit move speed if not jumping
		if(!IsJumping)
		{
			// Only the vertical joystick axis feeds move_speed; for example an axis of (0.3, 0.8)
			// sets it to 0.8.
			animator.SetFloat("move_speed", move.joystickAxis.y);
		}
	}

	public void AnimIdle()
	{
		animator.SetFloat("move_speed", 0);
		animator.SetTrigger("trigger_idle");
	}

	public void HandleJump()
	{
		animator.SetBool("jumping", true);
		// Invoke finds StartJumping by its name string, so renaming that method breaks the delay.
		Invoke("StartJumping", 0.1f);
	}

	void StartJumping()
	{
		IsJumping = true;
	}

	public void StopJump()
	{
		animator.SetBool("jumping", false);
		// Idle is only triggered if the delayed StartJumping has already run.
		if(IsJumping)
		{
			AnimIdle();
			IsJumping = false;
		}
	}

	public void Scratch(GameObject currentActionObject)
	{
		// Using the pet's own height keeps the turn on the horizontal plane, so the pet does not
		// tilt toward higher or lower targets.
		transform.LookAt(new Vector3(currentActionObject.transform.position.x, transform.position.y, currentActionObject.transform.position.z));
		animator.SetTrigger("trigger_scratch");
	}

	public void EatDrink(GameObject currentActionObject)
	{
		transform.LookAt(new Vector3(currentActionObject.transform.position.x, 
		                             transform.position.y, 
		                             currentActionObject.transform.position.z));
		animator.SetTrigger("trigger_eat");
	}

	public void Sleep(GameObject currentActionObject)
	{
		animator.SetTrigger("trigger_sleep");
	}

	/// <summary>
	/// Jumps with speed 20 and returns 1; JumpAt uses speed 40 and returns 2.
	/// </summary>
	public float SwitchOnObject(GameObject currentActionObject)
	{
		GetComponent<RigidbodyFPSController>().JumpWithSpeed(20);
		return 1;
	}

	public void HitWithPaw(GameObject currentActionObject)
	{
		animator.SetTrigger("trigger_punch");
	}

	public float JumpAt(GameObject currentActionObject)
	{
		GetComponent<RigidbodyFPSController>().JumpWithSpeed(40);
		return 2;
	}
}
