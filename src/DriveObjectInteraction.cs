/*
 * Puts the character on this vehicle and steers the vehicle with the move joystick, then restores
 * everything in Disembark. HandleInteraction records the character's and vehicle's position and
 * rotation, parents the kinematic character under RideOnPoint's parent, and retargets the camera
 * and joystick to DriveController. If LimitSpeed is set, it also caps the joystick's forward
 * speed. Disembark reverses each step from the saved values, so it must follow HandleInteraction,
 * and it then runs the follow-on interaction.
 */
using UnityEngine;

public class DriveObjectInteraction : Interaction {

    /// <summary>
    /// Start replaces any Inspector value with the scene's Move_Turn_Joystick.
    /// </summary>
    public EasyJoystick joystick;
    public GameObject RideOnPoint, AutoCamPoint;
    public EasyButton ActionStopButton;
    public Transform DriveController;
    public GameObject JumpButton;
    public GameObject DriveParticles;
    /// <summary>
    /// Zero leaves the joystick's y speed unchanged both on boarding and on leaving.
    /// </summary>
    public float LimitSpeed;
    public bool ReturnDriveObjectToPosition;

    /// <summary>
    /// HandleInteraction captures these and Disembark restores them.
    /// </summary>
    Vector3 charStartPoint, charStartRotation,driveStartPoint,driveStartRotation;
    GameObject charController;
    JoystickEventMecanim joystickEvent;
    GameObject shadowFollow;
    /// <summary>
    /// Joystick y speed before driving. Disembark restores it only when LimitSpeed is non-zero.
    /// </summary>
    float initialSpeed;
	// Use this for initialization
	void Start () {
        charController = GameObject.Find("CharController");
        joystick = GameObject.Find("Move_Turn_Joystick").GetComponent<EasyJoystick>();
        joystickEvent = charController.GetComponent<JoystickEventMecanim>();
        shadowFollow = GameObject.Find("ShadowFollow");
        if(DriveParticles != null)
        {
            DriveParticles.SetActive(false);
        }
	}

    public override void HandleInteraction()
    {

        JumpButton.SetActive(false);
        charStartPoint = charController.transform.position;
        charStartRotation = charController.transform.eulerAngles;
        driveStartPoint = transform.position;
        driveStartRotation = transform.eulerAngles;
        // The character snaps onto the ride point and is parented so it moves with the vehicle.
        // Making it kinematic keeps physics from moving it independently.
        charController.transform.position = RideOnPoint.transform.position;
        charController.transform.eulerAngles = RideOnPoint.transform.eulerAngles;
        charController.transform.parent = RideOnPoint.transform.parent;
        charController.GetComponent<Rigidbody>().isKinematic = true;
        if(AutoCamPoint != null)
        {
            GameObject.Find("Multipurpose Camera Rig").GetComponent<AutoCam>().SetTarget(AutoCamPoint.transform);
        }
        // Both axes now steer DriveController, and its rigidbody becomes non-kinematic so it can
        // move.
        joystick.XAxisTransform = DriveController;
        joystick.YAxisTransform = DriveController;
        // Saved before the cap is applied. For example, a speed of 5 capped to LimitSpeed 2 goes
        // back to 5 on Disembark.
        initialSpeed = joystick.speed.y;
        if (LimitSpeed != 0)
        {
            joystick.speed = new Vector2(joystick.speed.x, LimitSpeed);
        }
        DriveController.GetComponent<Rigidbody>().isKinematic = false;
        // Shows the stop button and points its receiver at this object.
        if (ActionStopButton != null)
        {
            ActionStopButton.gameObject.SetActive(true);
            ActionStopButton.receiverGameObject = gameObject;
        }
        // The character's own joystick handling and the shadow follower are switched off while
        // driving, and Disembark turns them back on.
        joystickEvent.enabled = false;
        shadowFollow.SetActive(false);
        if(DriveParticles != null)
        {
            DriveParticles.SetActive(true);
        }
        StartAudio();
    }

    /// <summary>
    /// Unparents the character before restoring its saved world position, so it goes back to where
    /// it stood when it boarded. ActionStopButton must be set.
    /// </summary>
    public void Disembark() {
        ActionStopButton.gameObject.SetActive(false);
        // Without this flag, the vehicle stays where it was driven.
        if (ReturnDriveObjectToPosition)
        {
            transform.position = driveStartPoint;
            transform.eulerAngles = driveStartRotation;
        }
        if(AutoCamPoint != null)
        {
            // The camera follows the character again only if boarding moved it to AutoCamPoint.
            GameObject.Find("Multipurpose Camera Rig").GetComponent<AutoCam>().SetTarget(GameObject.Find("CharController").transform);
        }
        charController.transform.parent = null;
        charController.transform.position = charStartPoint;
        charController.transform.eulerAngles = charStartRotation;
        charController.GetComponent<Rigidbody>().isKinematic = false;
        joystick.XAxisTransform = charController.transform;
        joystick.YAxisTransform = charController.transform;
        JumpButton.SetActive(true);
        joystickEvent.enabled = true;
        shadowFollow.SetActive(true);
        DriveController.GetComponent<Rigidbody>().isKinematic = true;
        if (DriveParticles != null)
        {
            DriveParticles.SetActive(false);
        }
        if (LimitSpeed != 0)
        {
            joystick.speed = new Vector2(joystick.speed.x, initialSpeed);
        }
        EndAudio();
        HandleFollowOnInteraction();
    }
}
