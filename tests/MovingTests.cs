/*
 * Exercises the game's interaction components on objects built during each test. Each object is
 * tagged, given a collider and settings, then triggered by sending the character an OnTriggerEnter
 * for it and clicking the action button. Every test starts from a freshly loaded Game scene with
 * the game started. Time is advanced with Step, and results are read from transforms, rigidbody
 * state, animator flags, the camera target, the joystick and the log. Car and Restored share the
 * stop button and particle object through fields, so Restored applies only after Car in the same
 * test.
 */
using UnityEngine;
using Xunit;
using static UnityEngine.Engine;
using static Xunit.Assert;

public class MovingTests
{
    /// <summary>
    /// Tag given to the moving, jumping, pushing and domino objects below.
    /// </summary>
    const string Away = "MoveAwayObject";
    readonly Transform ch;
    /// <summary>
    /// Set by Car and read by Restored.
    /// </summary>
    EasyButton stop;
    GameObject fx;

    public MovingTests()
    {
        World.Reset();
        World.Load("Game");
        Game.GameInstance.StartGameFromTutorial();
        ch = World.Find("CharController").transform;
    }

    /// <summary>
    /// Name and tag are the same string. A null parent leaves the object at the root, and the
    /// BoxCollider gives Act a collider to pass.
    /// </summary>
    static GameObject O(string tag, float x = 0, float y = 0, float z = 0, GameObject parent = null)
    {
        GameObject go = new GameObject(tag) { tag = tag };
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        go.AddComponent<BoxCollider>();
        return go;
    }

    // Enters the object's trigger and presses the action button.
    void Act(Component c)
    {
        // One frame runs first so that components added in the test have started before the
        // trigger arrives.
        Frame();
        ch.SendMessage("OnTriggerEnter", c.GetComponent<Collider>());
        World.Find("ActionButton").SendMessage("OnClick");
    }

    Animator Pet => Game.GameInstance.PetPlayer.GetComponentInChildren<Animator>();
    EasyJoystick Joy => World.Find("Move_Turn_Joystick").GetComponent<EasyJoystick>();
    string Cam => World.Find("Multipurpose Camera Rig").GetComponent<AutoCam>().m_Target.name;
    bool Jumped => World.Log.ToString().Contains("JumpInteraction Handle");
    bool Kin => ch.GetComponent<Rigidbody>().isKinematic;
    /// <summary>
    /// Positions match within 0.2 units.
    /// </summary>
    static void Near(Component c, float x, float y, float z) => True(Vector3.Distance(c.transform.position, new Vector3(x, y, z)) < 0.2f);
    /// <summary>
    /// Euler angles come back between 0 and 360, so a tilt of -30 degrees reads as 330 and must be
    /// written that way. z is expected to be 0.
    /// </summary>
    static void Rot(GameObject g, float x, float y) => True(Vector3.Distance(g.transform.eulerAngles, new Vector3(x, y, 0)) < 0.01f);

    [Fact]
    public void MoveToPoints()
    {
        GameObject dog = O(Away, 0, 0, 3);
        Animator a = O("M", parent: dog).AddComponent<Animator>();
        var m = dog.AddComponent<MoveToPointInteraction>();
        m.MoveToPoints = new[] { O("P", 5, 2, 3) };
        m.Speed = 1; m.AnimTrigger = "run"; m.AnimOnArrival = "sit";
        m.FollowOnInteraction = dog.AddComponent<JumpInteraction>();
        Act(m);
        Step(1.6f);
        // The point is 2 units up, but the object ends at y 0, so the point's height is not
        // followed. Once there, the object has been destroyed, both animator flags are set and its
        // follow-on jump has run.
        Near(dog.transform, 5, 0, 3);
        True(dog == null && a.GetBool("run") && a.GetBool("sit") && Jumped);

        GameObject cow = O(Away);
        a = O("M", parent: cow).AddComponent<Animator>();
        var mm = cow.AddComponent<MoveToMultiPointInteraction>();
        // The multi-point mover visits both points in order and ends on the last one, grazing.
        mm.MoveToPoints = new[] { O("A", 0, 1, 4), O("B", 4, 1, 4) };
        mm.Speed = 1; mm.AnimOnArrival = "graze";
        Act(mm);
        Step(3.2f);
        Near(a, 4, 0, 4);
        True(a.GetBool("graze"));

        var b = O("Man", 0, 0, -3).AddComponent<MoveToPointBehavior>();
        b.MoveToPoints = new[] { O("C", -4, 2, -3) };
        b.Speed = 1;
        // This is a behaviour rather than an interaction. It starts when its object emotes and
        // walks to its point.
        b.gameObject.AddComponent<EmotionHandler>().Emote();
        Step(1.6f);
        Near(b, -4, 0, -3);
    }

    [Fact]
    public void ClimbAndJump()
    {
        var c = O("ClimbObject", 0, 0, 3).AddComponent<ClimbObjectInteraction>();
        c.MoveToPoints = new[] { O("Top", 1, 4, 3) };
        c.Speed = 2; c.AnimTrigger = "climb"; c.AnimOnArrival = "sit"; c.DestroyAfter = true;
        Act(c);
        Step(3.2f);
        // Unlike the point movers, climbing keeps the point's height of 4. DestroyAfter removes
        // the component, which !c detects through Unity's bool operator on destroyed objects.
        Near(ch, 1, 4, 3);
        Rot(ch.gameObject, 0, 0);
        True(Pet.GetBool("climb") && Pet.GetBool("sit") && Joy.enable && !c);

        Act(O(Away).AddComponent<JumpInteraction>());
        // Jumping gives the character an upward speed above 6.
        True(ch.GetComponent<Rigidbody>().velocity.y > 6 && Pet.GetBool("jumping"));
    }

    [Fact]
    public void PushAndTurn()
    {
        var p = O(Away, 0, 0, 3).AddComponent<PushInteraction>();
        Rigidbody rb = p.gameObject.AddComponent<Rigidbody>();
        GameObject hid = O("H");
        rb.isKinematic = true; hid.SetActive(false);
        p.EnableObjectAfterPush = new[] { hid };
        p.EnableDelay = 0.5f; p.FreezeAfterSeconds = 1; p.PushDirection = new Vector3(0, 0, 50);
        Act(p);
        // The push makes the body dynamic and moving along z, but the hidden object waits for
        // EnableDelay.
        True(!rb.isKinematic && rb.velocity.z > 0 && !hid.activeSelf);
        Step(1.1f);
        // By 1.1 s both the 0.5 s delay and the 1 s freeze have passed.
        True(hid.activeSelf && rb.constraints == RigidbodyConstraints.FreezeAll);
        Step(19f);
        // About 20 s after the push, the component is gone.
        True(!p);

        var t = O("SwitchOnObject").AddComponent<TurnObjectInteraction>();
        t.OpenItem = O("L", parent: t.gameObject);
        t.OpenDoorAngle = 90; t.RemoveInteraction = true;
        ((Interaction)t).FollowOnInteraction = t.gameObject.AddComponent<JumpInteraction>();
        Act(t);
        Step(2.1f);
        // The turned item reaches 90 degrees of yaw and RemoveInteraction untags the object. The
        // follow-on jump comes only a second later.
        Rot(t.OpenItem, 0, 90);
        True(t.tag == "Untagged" && !Jumped);
        Step(1f);
        True(Jumped);
    }

    [Fact]
    public void DominoesTipInTurn()
    {
        var d = O(Away).AddComponent<DominoObjectInteraction>();
        GameObject[] ds = d.DominoObjects = new[] { O("D", 0, 0, 1), O("D", 0, 0, 2), O("D", 0, 0, 3) };
        d.Angle = 30; d.JoyStick = Joy.gameObject; d.JumpButton = World.Find("JumpButton");
        Act(d);
        // Angle 30 tips each domino to -30 degrees on x, one after another. At 0.52 s the first is
        // down and the last is still upright, with the joystick and jump button hidden.
        Step(0.52f);
        Rot(ds[0], 330, 0);
        Rot(ds[2], 0, 0);
        True(!d.JoyStick.activeSelf && !d.JumpButton.activeSelf);
        Step(1.1f);
        // By 1.62 s the last domino is down, the controls are back and the component has removed
        // itself.
        Rot(ds[2], 330, 0);
        True(d.JoyStick.activeSelf && d.JumpButton.activeSelf && !d);
    }

    [Fact]
    public void RideAndReturn()
    {
        var r = O("RideObject", 0, 0, 3).AddComponent<RideObjectInteraction>();
        Animator a = r.gameObject.AddComponent<Animator>();
        var s = r.gameObject.AddComponent<SplineAnimator>();
        r.RideOnPoint = r.AutoCamPoint = O("Seat", 0, 1, 0, r.gameObject);
        r.InteractTime = 3; r.AnimateSpline = r.RandomShake = true; r.AnimationTrigger = "go";
        Act(r);
        Step(1f);
        // While riding, the character is parented to the ride and kinematic, and the camera
        // follows the seat. The joystick is off and the shadow is hidden, while the spline runs
        // and the shake tilts the ride.
        True(ch.parent == r.transform && Kin && Cam == "Seat" && !Joy.enable && !GameObject.Find("ShadowFollow"));
        True(s.enabled && r.transform.eulerAngles.x > 1 && a.GetBool("go"));
        Step(3f);
        // After the InteractTime of 3 s, the character is back at the origin with control and
        // shadow restored, and the ride's animator is disabled.
        Near(ch, 0, 0, 0);
        True(ch.parent == null && !Kin && Cam == "CharController" && !s.enabled && Joy.enable);
        True(Pet.GetBool("trigger_idle") && World.Find("ShadowFollow") && !a.enabled);
    }

    // A vehicle at (0,0,3) with a seat, particles and a stop button.
    T Car<T>(string tag) where T : Interaction
    {
        GameObject car = O(tag, 0, 0, 3);
        car.AddComponent<Rigidbody>();
        car.AddComponent<Animation>();
        // The stop button and the particle object are kept in fields for Restored.
        stop = new GameObject("Stop").AddComponent<EasyButton>();
        stop.receiverFunctionName = "Disembark";
        // dynamic sets fields by name on either vehicle type, since T is only known to be an
        // Interaction.
        dynamic d = car.AddComponent<T>();
        // The seat serves as both the ride point and the camera point.
        d.RideOnPoint = d.AutoCamPoint = O("Seat", 0, 1, 0, car);
        d.ActionStopButton = stop; d.DriveController = car.transform; d.LimitSpeed = 5;
        d.JumpButton = World.Find("JumpButton");
        d.DriveParticles = fx = O("Fx");
        return d;
    }

    /// <summary>
    /// State after leaving a vehicle: unparented and dynamic, camera back on the character, and
    /// joystick speed back to 3 from the LimitSpeed of 5. Particles and stop button are hidden, the
    /// joystick steers the character again and the jump button is active.
    /// </summary>
    void Restored()
    {
        True(ch.parent == null && !Kin && Cam == "CharController" && Joy.speed.y == 3 && !fx.activeSelf && !stop.gameObject.activeSelf);
        True(Joy.XAxisTransform == ch && ch.GetComponent<JoystickEventMecanim>().enabled && World.Find("JumpButton"));
    }

    [Fact]
    public void DriveAndStop()
    {
        var d = Car<DriveObjectInteraction>("DriveObject");
        d.ReturnDriveObjectToPosition = true;
        Act(d);
        // Boarding turns on the particles, raises the joystick speed to LimitSpeed and hides the
        // jump button.
        True(fx.activeSelf && Kin && Cam == "Seat" && Joy.speed.y == 5 && !GameObject.Find("JumpButton"));
        SetAxis("Horizontal", 0.5f); SetAxis("Vertical", 1);
        Step(1f);
        // One second of half-right stick and full forward turns the car 45 degrees. It also
        // carries the car, and the character with it, past z 5 from its start at 3.
        Rot(d.gameObject, 0, 45);
        True(d.transform.position.z > 5 && ch.parent == d.transform);
        // With ReturnDriveObjectToPosition set, stopping puts the car back at (0,0,3) and the
        // character at the origin.
        stop.SendMessage("OnClick");
        Near(d, 0, 0, 3);
        Near(ch, 0, 0, 0);
        Restored();
    }

    DriveToObjectInteraction DriveTo()
    {
        var d = Car<DriveToObjectInteraction>("DriveToObject");
        d.DriveToPoint = O("Goal", 0, 0, 9);
        // Reaching the goal adds its CollisionScore of 20 to the total.
        d.DriveToPoint.AddComponent<ItemInteract>().CollisionScore = 20;
        d.SpeedBubbleLabel = new GameObject("B").AddComponent<UILabel>();
        d.MessageText = "Go"; d.LimitTurnSpeed = 45; d.WheelAnimation = "w";
        d.DirectionalArrow = O("Arrow");
        Act(d);
        return d;
    }

    [Fact]
    public void DriveToWheelsAndDisembarkCollider()
    {
        var d = DriveTo();
        AnimationState w = d.GetComponent<Animation>()["w"];
        // LimitTurnSpeed of 45 becomes the joystick's x speed, and the wheels stand still with no
        // input.
        True(d.DirectionalArrow.activeSelf && Joy.speed.x == 45 && w.speed == 0);
        SetAxis("Vertical", 0.5f);
        Step(1f);
        // The wheel animation speed follows the vertical axis, 0.5 here.
        True(w.speed == 0.5f);
        SetAxis("Vertical", 0);
        Step(5f);
        // Five idle seconds stop the wheels and hide the speech bubble.
        True(w.speed == 0 && !d.SpeedBubbleLabel.enabled);
        // A DisembarkCollider touched by the car ends the drive, restores the turn speed of 90,
        // hides the arrow and untags the car.
        O("Dock").AddComponent<DisembarkCollider>().SendMessage("OnTriggerEnter", d.GetComponent<Collider>());
        Restored();
        True(Joy.speed.x == 90 && !d.DirectionalArrow.activeSelf && d.tag == "Untagged");
    }

    [Fact]
    public void DriveToPointDisembarksAndScores()
    {
        var d = DriveTo();
        // Entering the goal's trigger disembarks, hides the goal and scores.
        d.SendMessage("OnTriggerEnter", d.DriveToPoint.GetComponent<Collider>());
        Restored();
        True(!d.DriveToPoint.activeSelf && Game.TotalScore == 20);
    }

    [Fact]
    public void DriveToPointWithoutAStopButtonStillDisembarks()
    {
        var d = DriveTo();
        // Without a stop button, reaching the goal still ends the drive, and the follow-on jump
        // runs.
        d.ActionStopButton = null;
        d.FollowOnInteraction = d.gameObject.AddComponent<JumpInteraction>();
        Frame();
        d.SendMessage("OnTriggerEnter", d.DriveToPoint.GetComponent<Collider>());
        True(ch.parent == null && !Kin && Joy.XAxisTransform == ch && Jumped);
    }
}
