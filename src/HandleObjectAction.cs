/*
 * Tracks when the pet is in range of a tagged action object, then shows the action button and
 * remembers that object. On HandleAction it scores the object and runs its Interaction. For timed
 * actions it also plays the matching pet action through JoystickEventMecanim and locks the
 * controls. hidingAction is set when a timed action starts and cleared only by ReturnControllers,
 * so no new object is picked up in the meantime. KillJoystick locks the controls 0.1 s after the
 * action, and ReturnControllers undoes the lock after the tag's duration.
 */
using UnityEngine;


public class HandleObjectAction : MonoBehaviour
{
    /// <summary>
    /// HandleTrigger accepts exactly these thirteen tags, and HandleAction switches on most of
    /// them.
    /// </summary>
    public const string HitTag = "HitObject";
    public const string ScratchTag = "ScratchObject";
    public const string EatDrinkTag = "EatDrinkObject";
    public const string SleepTag = "SleepObject";
    public const string SwitchOnTag = "SwitchOnObject";
    public const string HitWithPawTag = "HitWithPawObject";
    public const string JumpAtTag = "JumpAtObject";
    public const string RideOnTag = "RideObject";
    public const string DriveOnTag = "DriveObject";
    public const string MoveAwayTag = "MoveAwayObject";
    public const string GiveItemTag = "GiveItemObject";
    public const string DriveToTag = "DriveToObject";
    public const string ClimbObjectTag = "ClimbObject";
    /// <summary>
    /// Seconds each timed action keeps the controls locked; the paw hit uses NumSecHit.
    /// </summary>
    public float NumSecsDelayScratch = 4f;
    public float NumSecsDelayEat = 4f;
    public float NumSecSleep = 4f;
    public float NumSecSwitchOn = 4f;
    public float NumSecHit = 4f;
    public float NumSecJump = 4f;

    public GameObject JoyStick;
    public GameObject JumpButton;

    /// <summary>
    /// True while a timed action runs; it blocks HandleTrigger so the button stays hidden.
    /// </summary>
    bool hidingAction;

    /// <summary>
    /// The last tagged collider in range. HandleAction acts on it, and OnTriggerExit hides the
    /// button only when this object leaves.
    /// </summary>
    GameObject CurrentActionObject;
    JoystickEventMecanim joystickEvent;
    EasyJoystick easyJoystick;

    /// <summary>
    /// JoyStick must carry an EasyJoystick, and CharController must carry a JoystickEventMecanim.
    /// </summary>
    void Start()
    {

        joystickEvent = GameObject.Find("CharController").GetComponent<JoystickEventMecanim>();
        easyJoystick = JoyStick.GetComponent<EasyJoystick>();

    }

    void OnTriggerEnter(Collider col)
    {
        if (!hidingAction)
            HandleTrigger(col);
    }

    void OnTriggerExit(Collider col)
    {
        if(col.gameObject == CurrentActionObject) 
            Game.GameInstance.ShowHideActionButton( false);
    }
    /// <summary>
    /// Re-checks every physics step, so the button reappears once ReturnControllers clears
    /// hidingAction while the pet is still inside.
    /// </summary>
    void OnTriggerStay(Collider col)
    {
        if (!hidingAction)
            HandleTrigger(col);
    }

    /// <summary>
    /// Any action tag shows the button and makes that collider current; with several in range, the
    /// last one handled wins.
    /// </summary>
    void HandleTrigger(Collider col)
    {
        if (col.tag == HitTag || col.tag == ScratchTag || col.tag == EatDrinkTag || col.tag == SleepTag
            || col.tag == SwitchOnTag || col.tag == HitWithPawTag || col.tag == JumpAtTag
            || col.tag == RideOnTag || col.tag == DriveOnTag || col.tag == MoveAwayTag
            || col.tag == GiveItemTag || col.tag == DriveToTag || col.tag == ClimbObjectTag)
        {
            Game.GameInstance.ShowHideActionButton( true);
            CurrentActionObject = col.gameObject;

        }
    }

    /// <summary>
    /// Requires CurrentActionObject to be set by an earlier trigger. Scoring comes before the
    /// Interaction runs, and then the tag picks the pet action and the lock time.
    /// </summary>
    public void HandleAction() {
        Debug.Log("HandleObjectAction HandleAction");

        Game.GameInstance.ShowHideActionButton( false);
        if (CurrentActionObject.GetComponent<ItemInteract>() != null) {
            CurrentActionObject.GetComponent<ItemInteract>().HandleInteractionScore();
        }

        if (CurrentActionObject.GetComponent<Interaction>() != null)
        {
            CurrentActionObject.GetComponent<Interaction>().HandleInteraction();
        }
        // Timed actions keep the button hidden from now on, lock the controls 0.1 s later and return
        // them after the given number of seconds.
        switch (CurrentActionObject.tag)
        {
            case ScratchTag:
                GetComponent<CatSoundEffects>().PlayCatNoiseOnce();
                hidingAction = true;
                Invoke("KillJoystick", 0.1f);
                joystickEvent.Scratch(CurrentActionObject);
                Invoke("ReturnControllers", NumSecsDelayScratch);

                break;
            case EatDrinkTag:
                hidingAction = true;
                Invoke("KillJoystick", 0.1f);
                joystickEvent.EatDrink(CurrentActionObject);
                Invoke("ReturnControllers", NumSecsDelayEat);
                break;
            case SleepTag:
                hidingAction = true;
                Invoke("KillJoystick", 0.1f);
                joystickEvent.Sleep(CurrentActionObject);
                Invoke("ReturnControllers", NumSecSleep);
                break;
            case SwitchOnTag:
                joystickEvent.SwitchOnObject(CurrentActionObject);
                hidingAction = true;
                Invoke("KillJoystick", 0.1f);
                Invoke("ReturnControllers", NumSecSwitchOn);
                break;
            case HitWithPawTag:
                joystickEvent.HitWithPaw(CurrentActionObject);
                hidingAction = true;
                Invoke("KillJoystick", 0.1f);
                Invoke("ReturnControllers", NumSecHit);
                break;
            case JumpAtTag:
                joystickEvent.JumpAt(CurrentActionObject);
                hidingAction = true;
                Invoke("KillJoystick", 0.1f);
                Invoke("ReturnControllers", NumSecJump);
                break;
            case RideOnTag:
                // The lock lasts the RideObjectInteraction's InteractTime, or 15 seconds if there
                // is none.
                float rideInteractTime = 15;
                if (CurrentActionObject.GetComponent<RideObjectInteraction>() != null)
                {
                    rideInteractTime = CurrentActionObject.GetComponent<RideObjectInteraction>().InteractTime;
                }
                Debug.Log(rideInteractTime);
                hidingAction = true;
                Invoke("KillJoystick", 0.1f);
                Invoke("ReturnControllers", rideInteractTime);
                break;
            // These tags lock nothing here; DriveObjectInteraction, for example, takes over the
            // joystick itself in HandleInteraction.
            case DriveOnTag:
                break;
            case DriveToTag:
                break;
            case MoveAwayTag:
                break;
            case GiveItemTag:
                break;
            case ClimbObjectTag:
                // ClimbObjectInteraction's Speed is used as the lock length, or 10 seconds if
                // there is none.
                float moveToPointTime = 10;
                if (CurrentActionObject.GetComponent<ClimbObjectInteraction>() != null)
                {
                    moveToPointTime = CurrentActionObject.GetComponent<ClimbObjectInteraction>().Speed;
                }
                hidingAction = true;
                Invoke("KillJoystick", 0.1f);
                Invoke("ReturnControllers", moveToPointTime);
                break;


        }


    }

    /// <summary>
    /// Runs 0.1 s after a timed action starts. It disables joystick input and the jump button, sets
    /// hidingAction again and hides the action button.
    /// </summary>
    void KillJoystick()
    {
        Debug.Log("KillJoystick");
        easyJoystick.enable = false;
        easyJoystick.isActivated = false;
        JumpButton.SetActive(false);
        hidingAction = true;
        Game.GameInstance.ShowHideActionButton( false);
    }
    /// <summary>
    /// Also reactivates the joystick GameObject. Clearing hidingAction lets the trigger callbacks
    /// offer the next action.
    /// </summary>
    void ReturnControllers()
    {
        Debug.Log("ReturnControllers");
        JoyStick.SetActive(true);
        JumpButton.SetActive(true);
        easyJoystick.enable = true;
        easyJoystick.isActivated = true;
        hidingAction = false;
    }
}
