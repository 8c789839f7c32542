/*
 * Tests the townspeople and prop scripts in a loaded Game scene. Person builds each person with
 * its behaviour configured while the object is inactive. An EmotionTrigger listing the people sets
 * them off, and the 0.5 s handler delay means steps of 0.6 s land just after the reaction. Props
 * are added with World.Add or as plain objects and driven by collision and trigger messages, then
 * checked after time steps. pet is the character controller.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PeopleTests
{
    GameObject pet;

    public PeopleTests()
    {
        World.Reset();
        World.Load("Game");
        Game.GameInstance.StartGameFromTutorial();
        pet = World.Find("CharController");
    }

    static GameObject Go(string name) => new GameObject(name);

    static Animator A(GameObject go) => go.GetComponent<Animator>();

    static void Near(Vector3 a, Vector3 b) => Assert.True(Vector3.Distance(a, b) < 0.01f);

    /// <summary>
    /// The object is created inactive so that set fills in the behaviour before Unity runs its
    /// Awake and OnEnable on activation. Everyone stands at (5,0,5) with a 0.5 s emotion delay.
    /// </summary>
    static GameObject Person<T>(System.Action<T> set) where T : PeopleBehavior
    {
        var go = Go(typeof(T).Name);
        go.SetActive(false);
        go.transform.position = new Vector3(5, 0, 5);
        go.AddComponent<Animator>();
        go.AddComponent<EmotionHandler>().EmotionTriggerDelay = 0.5f;
        set(go.AddComponent<T>());
        go.SetActive(true);
        return go;
    }

    static void Emote(params GameObject[] people)
    {
        var t = Go("Trigger").AddComponent<EmotionTrigger>();
        t.CharactersToEmote = people;
        t.Emote();
    }

    [Fact]
    public void EmotionTriggerRunsHandlerBoyAndWalk()
    {
        // End lies at (5,0,8), 3 units along z from the boy, and is both his spline's single point
        // and the emotion camera point.
        GameObject rc = Go("RC"), book = Go("Book"), tank = Go("Tank"), end = Go("End");
        tank.AddComponent<SplineAnimator>().enabled = false;
        end.transform.position = new Vector3(5, 0, 8);
        var boy = Person<BoyBehavior>(b => { b.RemoteControl = rc; b.Book = book; b.Tank = tank; b.Chair = rc.transform; });
        var s = boy.AddComponent<SplineAnimator>();
        s.points = new[] { end.transform };
        var h = boy.GetComponent<EmotionHandler>();
        h.ExclamationLabel = Go("!");
        h.EmotionTriggerName = "surprised";
        h.AfterEmotionTriggerName = "walk";
        h.AfterEmotionIdleTriggerName = "idle";
        h.UseSplineWalk = true;
        h.EmotionCameraPoint = end;
        h.InteractionAudio = new AudioClip();
        var cam = World.Find("Multipurpose Camera Rig").GetComponent<AutoCam>();
        Emote(boy);
        // Emoting moves the camera to the handler's camera point and starts its audio at once. The
        // other effects wait for the 0.5 s delay.
        Assert.True(cam.m_Target == end.transform && boy.GetComponent<AudioSource>().isPlaying);
        Engine.Step(0.6f);
        Assert.True(h.ExclamationLabel.activeSelf && A(boy).GetBool("surprised") && !rc.activeSelf && !book.activeSelf && !tank.GetComponent<SplineAnimator>().enabled);
        // 225 degrees is the yaw that looks from (5,0,5) toward the origin.
        Assert.Equal(225f, boy.transform.eulerAngles.y, 1);
        Assert.Contains("Track behavior : BoyBehavior", World.Log.ToString());
        // Fifteen seconds on, the after-emotion walk has started along the spline.
        Engine.Step(15f);
        Assert.True(A(boy).GetBool("walk") && s.enabled);
        // 3.5 s more bring him to its point, idle, with the camera back on the pet and the label
        // hidden.
        Engine.Step(3.5f);
        Assert.Same(pet.transform, cam.m_Target);
        Assert.True(end.transform.position == boy.transform.position && A(boy).GetBool("idle") && !s.enabled && !h.ExclamationLabel.activeSelf);
    }

    [Fact]
    public void PeopleActWhenEmotedAndAreCounted()
    {
        GameObject guitar = Go("Guitar"), phone = Go("Phone"), item = Go("Item"), lead = Go("Lead"), dog = Go("Dog");
        dog.AddComponent<Animator>();
        dog.AddComponent<MoveToPointInteraction>().MoveToPoints = new[] { item };
        var walk = Go("Walk").AddComponent<SplineAnimator>();
        // Seven people, one of each behaviour, emote together. Each object is named after its
        // behaviour type, which the log check matches.
        GameObject[] p =
        {
            Person<GirlBehavior>(g => g.Guitar = guitar),
            Person<MomBehavior>(m => m.MobilePhone = phone),
            Person<GardenerBehavior>(g => { }),
            Person<SkateGirlBehavior>(s => s.gameObject.AddComponent<SplineAnimator>()),
            Person<DogWalkBehavior>(d => { d.DogLead = lead; d.WalkSpline = walk; d.Dog = dog; }),
            Person<RemoveItemBehavior>(r => r.ItemToRemove = item),
            Person<BoyClassroomBehavior>(b => b.transform.position = Vector3.one),
        };
        Emote(p);
        Engine.Step(0.6f);
        foreach (var g in p) Assert.Contains("Track behavior : " + g.name, World.Log.ToString());
        // Each person's prop is hidden or stopped: guitar, phone, removed item, dog lead and walk
        // spline. The skater's spline stops and she has not yet stood.
        Assert.False(guitar.activeSelf || phone.activeSelf || item.activeSelf || lead.activeSelf || walk.enabled || p[3].GetComponent<SplineAnimator>().enabled || A(p[3]).GetBool("trigger_stand"));
        // The dog is sent running, the dog walker is untagged, and the classroom boy, placed at y
        // 1, drops to y 0.
        Assert.True(A(dog).GetBool("trigger_runaway") && p[4].tag == "Untagged" && p[6].transform.position.y == 0);
        // At 3.6 s the skater stands while the gardener has not yet started cutting.
        Engine.Step(3f);
        Assert.True(A(p[3]).GetBool("trigger_stand") && !A(p[2]).GetBool("cutwood_trigger"));
        // By 20.6 s he cuts wood facing yaw 0, and the dog has been destroyed.
        Engine.Step(17f);
        Assert.True(A(p[2]).GetBool("cutwood_trigger") && dog == null);
        Assert.Equal(0f, p[2].transform.eulerAngles.y, 1);
    }

    [Fact]
    public void DadCheersOnGolfCupAndStopsPuttingOnceInteracted()
    {
        GameObject ball = Go("GolfBall"), room = Go("Room"), club = Go("Club");
        ball.AddComponent<Rigidbody>().gameObject.AddComponent<GolfBall>();
        ball.AddComponent<EmotionTrigger>().CharactersToEmote = new GameObject[1];
        // The ball is registered as resource GolfBall. The dad's spawned putt becomes the room's
        // first child.
        Engine.RegisterResource("GolfBall", ball);
        var dad = Person<DadBehavior>(d => { d.GolfBallPrefab = ball; d.RoomObject = d.BallStartPoint = room; d.GolfClub = club; });
        var putt = room.transform.GetChild(0).gameObject;
        // At about 2 s the dad putts, sending the ball along -x faster than 30.
        Engine.Step(2.04f);
        Assert.True(A(dad).GetBool("putter_trigger") && putt.GetComponent<Rigidbody>().velocity.x < -30);
        // A floor hit does not make him cheer, but a hit on a collider named golf_cup_collider
        // does.
        putt.SendMessage("OnTriggerEnter", Go("Floor").AddComponent<BoxCollider>());
        Assert.False(A(dad).GetBool("cheer_trigger"));
        putt.SendMessage("OnTriggerEnter", Go("golf_cup_collider").AddComponent<BoxCollider>());
        Assert.True(A(dad).GetBool("cheer_trigger"));
        // Emoting through the spawned ball's own trigger ends the golf. Within a second the ball
        // is gone, the club is hidden and the DadBehavior is removed.
        Engine.Step(10f);
        room.transform.GetChild(0).GetComponent<EmotionTrigger>().Emote();
        Engine.Step(1f);
        Assert.True(putt == null && !club.activeSelf && dad.GetComponent<DadBehavior>() == null);
        // Twenty seconds later no new ball has appeared under the room.
        Engine.Step(20f);
        Assert.Equal(0, room.transform.childCount);
    }

    [Fact]
    public void RoomsIgnoreFloorsUntilLoadedThenShowTouchedRoomAndHallwayDoorLabels()
    {
        GameObject kitchen = Go("Kitchen"), lounge = Go("Lounge"), floor = Go("KitchenFloor"), hall = Go("HallwayFloor"), door = Go("Door");
        floor.tag = hall.tag = "Floor";
        door.tag = "DoorText";
        // RoomRenderer on the pet starts with the lounge as its initial room.
        var r = pet.AddComponent<RoomRenderer>();
        r.InitialRoom = lounge;
        r.Rooms = new List<GameObject> { kitchen, lounge };
        Engine.Step(0.1f);
        // By 0.1 s the door labels are hidden, and a hallway touch this early neither shows them
        // nor hides the kitchen.
        pet.SendMessage("OnCollisionEnter", new Collision(hall));
        Assert.True(!door.activeSelf && kitchen.activeSelf);
        // After a second, only the initial room is shown.
        Engine.Step(1f);
        Assert.True(!kitchen.activeSelf && lounge.activeSelf);
        // The hallway floor then shows the door labels without switching rooms. The kitchen floor
        // hides them again and swaps the lounge for the kitchen.
        pet.SendMessage("OnCollisionEnter", new Collision(hall));
        Assert.True(door.activeSelf && !kitchen.activeSelf && lounge.activeSelf);
        pet.SendMessage("OnCollisionEnter", new Collision(floor));
        Assert.True(!door.activeSelf && kitchen.activeSelf && !lounge.activeSelf);
    }

    [Fact]
    public void PropsRunOverTime()
    {
        var bounce = World.Add<Bounce>("Bounce");
        // Scale 2 over 0.5 s, so at 0.52 s the object is at double size.
        bounce.Scale = 2;
        bounce.Time = 0.5f;
        Animation cat = World.Add<Animation>("Cat"), dog = World.Add<Animation>("Dog");
        cat.gameObject.AddComponent<CatAnims>();
        cat.gameObject.AddComponent<AnimSpeed>();
        dog.gameObject.AddComponent<DogAnims>();
        var shake = World.Add<RandomShake>("Shake").transform;
        World.Add<RemoveInSeconds>("Remove").SecondsToRemove = 1;
        World.Add<RotateAroundY>("Spin").rotateSpeed = 45;
        RenderSettings.ambientLight = new Color(0.2f, 0.4f, 0.6f);
        World.Add<SetAmbient>("Ambient");
        var target = World.Add<Lookup>("Target").transform;
        target.eulerAngles = new Vector3(0, 90, 0);
        World.Add<SmoothFollowCSharp>("Follow").target = target;
        var arrow = World.Add<WaypointArrow>("Arrow");
        arrow.Waypoint = target;
        arrow.transform.position = new Vector3(10, 0, 0);
        Engine.Step(0.52f);
        Assert.True(bounce.transform.localScale == new Vector3(2, 2, 2) && target.up == Vector3.up && shake.eulerAngles.x != 0);
        // Cat and dog queue fixed clip lists of 23 and 29, ending with B_idle_loop and B_idle.
        Assert.Equal("23 29 B_idle_loop B_idle", $"{cat.queued.Count} {dog.queued.Count} {cat.queued[22]} {dog.queued[28]}");
        // AnimSpeed leaves the idle loop's speed between 0.5 and 1.2.
        Assert.InRange(cat["B_idle_loop"].speed, 0.5f, 1.2f);
        // Ambient red moves from 0.2 to 0.3.
        Assert.Equal(0.3f, RenderSettings.ambientLight.r, 3);
        // The arrow at (10,0,0) points along -x, toward the target at the origin.
        Near(Vector3.left, arrow.transform.forward);
        Engine.Step(2.48f);
        // At 3 s the bounce is back to unit scale, the one-second remover has gone, and the
        // spinner has turned 45 × 3 = 135 degrees.
        Assert.True(bounce.transform.localScale == Vector3.one && GameObject.Find("Remove") == null);
        Assert.Equal(135f, World.Find("Spin").transform.eulerAngles.y, 1);
        // After 51 s the shake has settled facing forward, and the follower rests 5 up and 10 back
        // along -z from the target.
        Engine.Step(48f);
        Near(Vector3.forward, shake.forward);
        Near(new Vector3(0, 5, -10), World.Find("Follow").transform.position);
    }

    [Fact]
    public void PropsReactToTheCharacter()
    {
        GameObject ball = Go("Ball"), corn = Go("Corn"), prop = Go("Prop");
        ball.AddComponent<BoxCollider>();
        corn.AddComponent<BoxCollider>().gameObject.AddComponent<CornCollider>();
        var anim = prop.AddComponent<Animation>();
        prop.AddComponent<StopAnimation>();
        prop.AddComponent<WaterSoundEffects>();
        prop.AddComponent<ComingSoonCollider>().Message = "Soon!";
        var sound = World.Add<AudioSource>("SplashSound");
        sound.enabled = false;
        var label = World.Find("ComingSoonLabel").GetComponent<UILabel>();
        // The same messages are sent for a plain ball and for the pet, which is tagged Player
        // after the first pass. Of the two, the pet disables the animation, enables the splash
        // sound and sets the coming-soon text.
        foreach (var hit in new[] { ball, pet })
        {
            prop.SendMessage("OnCollisionEnter", new Collision(hit));
            prop.SendMessage("OnTriggerEnter", hit.GetComponent<Collider>());
            Assert.Equal(hit == ball, anim.enabled);
            Assert.Equal(hit == pet, sound.enabled);
            Assert.Equal(hit == pet ? "Soon!" : "", label.text);
            pet.tag = "Player";
        }
        corn.SendMessage("OnCollisionEnter", new Collision(pet));
        // The corn tips to 270 degrees around z when the pet hits it.
        Assert.Equal(270f, corn.transform.localEulerAngles.z, 1);
        prop.SendMessage("OnCollisionExit", new Collision(pet));
        // After the pet leaves the prop, 2.1 s later the sound and label are off and the corn has
        // lost its collider.
        Engine.Step(2.1f);
        Assert.True(!sound.enabled && !label.gameObject.activeSelf && corn.GetComponent<BoxCollider>() == null);
    }
}
