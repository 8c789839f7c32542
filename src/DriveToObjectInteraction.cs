/*
 * Lets the player climb onto a drivable object, steer it with the on-screen joystick and get off
 * again when it touches a target point. Start finds the character, the joystick, the character's
 * JoystickEventMecanim and the shadow object by their scene names. It also hides the particles and
 * the arrow and freezes the wheel animation. HandleInteraction moves the character onto the
 * vehicle and points both joystick axes at DriveController. It then applies any speed limits and
 * subscribes to the static joystick events, which set the wheel animation speed. Disembark undoes
 * these steps, scores the target if it has an ItemInteract and runs the follow-on interaction.
 * OnTriggerEnter calls Disembark when the vehicle reaches DriveToPoint.
 */
using UnityEngine;

public class DriveToObjectInteraction : Interaction
{	
    public GameObject DriveToPoint;
    [TextArea(3, 10)]
    public string MessageText;
    public UILabel SpeedBubbleLabel;
    public GameObject DirectionalArrow;

    public EasyJoystick joystick;
    public GameObject RideOnPoint;
    public GameObject AutoCamPoint;
    public EasyButton ActionStopButton;
    public Transform DriveController;
    public GameObject JumpButton;
    public GameObject DriveParticles;
    /// <summary>
    /// Zero means no limit. A nonzero value replaces the joystick's y speed while driving, and
    /// Disembark puts the saved value back.
    /// </summary>
    public float LimitSpeed = 0;
    /// <summary>
    /// Zero means no limit. A nonzero value replaces the joystick's x speed while driving, and
    /// Disembark puts the saved value back.
    /// </summary>
    public float LimitTurnSpeed = 0;
    /// <summary>
    /// When true, Disembark moves this object back to the pose it had when HandleInteraction began.
    /// </summary>
    public bool ReturnDriveObjectToPosition;
    public string WheelAnimation;

    private GameObject charController;
    private JoystickEventMecanim joystickEvent;
    private GameObject shadowFollow;
    /// <summary>
    /// Joystick speeds saved in HandleInteraction. Disembark restores each one only when its
    /// matching limit is nonzero.
    /// </summary>
    private float initialSpeed;
    private float initialTurnSpeed;
    private Vector3 driveStartPoint;
    private Vector3 driveStartRotation;

    // Use this for initialization
    void Start () {
        charController = GameObject.Find("CharController");
        joystick = GameObject.Find("Move_Turn_Joystick").GetComponent<EasyJoystick>();
        joystickEvent = charController.GetComponent<JoystickEventMecanim>();

        shadowFollow = GameObject.Find("ShadowFollow");

        if(DriveParticles!=null){
            DriveParticles.SetActive(false);
        }
        if(DirectionalArrow!=null){
            DirectionalArrow.SetActive(false);
        }

        // stop wheel animation
        GetComponent<Animation>()[WheelAnimation].speed = 0;

    }

    public override void HandleInteraction(){
        Debug.Log("DriveToObjectInteraction HandleInteraction");

        // remove jump button
        JumpButton.SetActive(false);

        // Recorded before anything moves, so that ReturnDriveObjectToPosition can restore this
        // pose.
        driveStartPoint = transform.position;
        driveStartRotation = transform.eulerAngles;

        charController.transform.position = RideOnPoint.transform.position;
        charController.transform.eulerAngles = RideOnPoint.transform.eulerAngles;
        
        // Parenting the character to RideOnPoint's parent carries it along with the vehicle.
        // Making it kinematic on the next line keeps physics from moving it on its own.
        charController.transform.parent = RideOnPoint.transform.parent;
         
        charController.GetComponent<Rigidbody>().isKinematic = true;

        if(AutoCamPoint != null){
            GameObject.Find("Multipurpose Camera Rig").GetComponent<AutoCam>().SetTarget(AutoCamPoint.transform);
        }

        // set joystick axis to wheel
        joystick.XAxisTransform = DriveController;
        joystick.YAxisTransform = DriveController;
        // The speeds are saved before they are overridden. For example, joystick speed (5, 20)
        // with LimitSpeed 8 becomes (5, 8), and Disembark later sets y back to 20.
        initialSpeed = joystick.speed.y;
        initialTurnSpeed = joystick.speed.x;
        if(LimitSpeed != 0){
            joystick.speed = new Vector2(joystick.speed.x, LimitSpeed);
        }
        if(LimitTurnSpeed != 0){
            joystick.speed = new Vector2(LimitTurnSpeed, joystick.speed.y);
        }
        // DriveController responds to physics only during the drive; Disembark makes it kinematic
        // again.
        DriveController.GetComponent<Rigidbody>().isKinematic = false;
        

        if(ActionStopButton != null){
            ActionStopButton.gameObject.SetActive(true);
            // Routes the stop button to this object while the drive lasts; Disembark hides the
            // button again.
            ActionStopButton.receiverGameObject = gameObject;
        }

        // The character's joystick handler stays disabled for the whole drive and is re-enabled in
        // Disembark.
        joystickEvent.enabled = false;
        shadowFollow.SetActive(false);

        if(DriveParticles!=null){
            DriveParticles.SetActive(true);
        }

        if(DirectionalArrow!=null){
            DirectionalArrow.SetActive(true);
        }

        if(SpeedBubbleLabel!=null && !string.IsNullOrEmpty(MessageText)){
            SpeedBubbleLabel.enabled = true;
            SpeedBubbleLabel.text = MessageText;
        }
        // Scheduled even when no text was shown; HideBubble checks the label for null.
        Invoke("HideBubble",5);

    

        // These are static events, so every subscriber gets each joystick move. Disembark removes
        // both handlers, and each HandleInteraction without a matching Disembark adds another
        // subscription.
        EasyJoystick.On_JoystickMove += On_JoystickMove;
        EasyJoystick.On_JoystickMoveEnd += On_JoystickMoveEnd;

        StartAudio();
    }

    void HideBubble(){
        if(SpeedBubbleLabel!=null) SpeedBubbleLabel.enabled = false;
    }


    /// <summary>
    /// Ends the ride. It is public and also called from OnTriggerEnter, and it reverses the setup
    /// done in HandleInteraction.
    /// </summary>
    public void Disembark(){
        if(ActionStopButton != null) ActionStopButton.gameObject.SetActive(false);

        if(ReturnDriveObjectToPosition){
            transform.position = driveStartPoint;
            transform.eulerAngles = driveStartRotation;
        }

        

        if(AutoCamPoint != null){
            GameObject.Find("Multipurpose Camera Rig").GetComponent<AutoCam>().SetTarget(GameObject.Find("CharController").transform);
        }
         // The character is unparented before its physics is switched back on, so the vehicle no
         // longer carries it.
         charController.transform.parent = null;

        charController.GetComponent<Rigidbody>().isKinematic = false;
        
        joystick.XAxisTransform = charController.transform;
        joystick.YAxisTransform = charController.transform;
        JumpButton.SetActive(true);
        // restart joystick event
        joystickEvent.enabled = true;
        
        shadowFollow.SetActive(true);
        DriveController.GetComponent<Rigidbody>().isKinematic = true;

        if(DriveParticles!=null){
            DriveParticles.SetActive(false);
        }
         // Restores a speed only if it was overridden, using the value saved in HandleInteraction.
         if(LimitSpeed != 0){
            joystick.speed = new Vector2(joystick.speed.x, initialSpeed);
        }
        if(LimitTurnSpeed != 0){
            joystick.speed = new Vector2(initialTurnSpeed, joystick.speed.y);
        }
        if(DirectionalArrow!=null){
            DirectionalArrow.SetActive(false);
        }

        EasyJoystick.On_JoystickMove -= On_JoystickMove;
        EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;

        // stop wheel animation
        GetComponent<Animation>()[WheelAnimation].speed = 0;

        if(DriveToPoint.GetComponent<ItemInteract>() != null){
            DriveToPoint.GetComponent<ItemInteract>().HandleInteractionScore();
        }

        // Runs after the optional reset above, so with ReturnDriveObjectToPosition the character
        // ends up at the vehicle's starting point.
        charController.transform.position = transform.position;
        
        gameObject.tag = "Untagged";

        EndAudio();

        HandleFollowOnInteraction();
    }

    void On_JoystickMoveEnd(MovingJoystick move)
    {
        GetComponent<Animation>()[WheelAnimation].speed = 0;
    }

    void On_JoystickMove(MovingJoystick move)
    {
        // Wheel speed follows the joystick's vertical axis. A negative y plays the wheel animation
        // backwards, and the move-end handler sets it back to 0.
        GetComponent<Animation>()[WheelAnimation].speed = move.joystickAxis.y;
    }

    void OnTriggerEnter(Collider col)
    {
        // Reaching the target ends the ride and deactivates the target.
        if (col.gameObject == DriveToPoint)
        {
            Disembark();
            DriveToPoint.SetActive(false);
        }
    }

}
