/*
 * Exercises the item-interaction components inside the loaded Game scene. Each test builds small
 * tagged objects with colliders, fills in an interaction's fields and any follow-on chain, and
 * takes one Engine.Step so the components start. It then drives them as the pet would: a trigger
 * enter followed by HandleAction sent to the pet, or a direct trigger message. Further Engine.Step
 * calls advance time so that delayed effects can be checked at known moments. The pet and camera
 * rig are read once in the constructor and shared by every test, which also covers two float
 * extensions.
 */
using System.Globalization;
using NorveRo;
using UnityEngine;
using Xunit;

public class ItemsTests
{
    GameObject pet;
    AutoCam cam;

    public ItemsTests()
    {
        World.Reset();
        // A worn accessory makes Game wire the pet's wear points, which WinItemInteraction needs.
        Game.CurrentAccessory = "TopHat";
        World.Load("Game");
        // Loading Game pauses the clock behind the tutorial (LevelTests sees timeScale 0), so it
        // is set to 1 or Engine.Step would not advance timed effects.
        Time.timeScale = 1;
        pet = World.Find("CharController");
        // Tagged Player here, because every Touch and Act passes the pet's collider as the other
        // party.
        pet.tag = "Player";
        // Its m_Target shows whether a follow interaction has moved the camera off the pet.
        cam = World.Find("Multipurpose Camera Rig").GetComponent<AutoCam>();
    }

    // "HitObject" offers the action button without locking the controls.
    static GameObject O(string name, GameObject parent = null, bool on = true, string tag = "HitObject")
    {
        // Every object gets a BoxCollider so it can be sent as the other collider in trigger
        // messages. It is parented before SetActive, so a child made with on false stays hidden.
        var g = new GameObject(name);
        g.tag = tag;
        g.AddComponent<BoxCollider>();
        if (parent != null) g.transform.parent = parent.transform;
        g.SetActive(on);
        return g;
    }

    /// <summary>
    /// Starts kinematic and without gravity, so a later drop is visible as both flags flipping.
    /// </summary>
    static Rigidbody Body(GameObject g) { var r = g.AddComponent<Rigidbody>(); r.isKinematic = true; r.useGravity = false; return r; }

    void Act(params GameObject[] items)
    {
        // Each item gets its own enter-then-act pair, so the item just entered is the current one
        // when HandleAction runs, and the order of items is the order of actions.
        foreach (var item in items) { pet.SendMessage("OnTriggerEnter", item.GetComponent<Collider>()); pet.SendMessage("HandleAction"); }
    }

    /// <summary>
    /// message can be OnTriggerExit to leave an area again.
    /// </summary>
    void Touch(Component c, GameObject by = null, string message = "OnTriggerEnter") { c.SendMessage(message, (by ?? pet).GetComponent<Collider>()); }

    [Fact]
    public void ItemsAreDroppedGivenAndReceivedWithFollowOnsAndAudio()
    {
        // a starts inactive and is listed first, so the first drop must also show it.
        GameObject shelf = O("Shelf"), sparks = O("Sparks", null, false), a = O("A", shelf, false), b = O("B", shelf);
        Rigidbody ra = Body(a), rb = Body(b);
        var drop = shelf.AddComponent<DropItemInteraction>();
        drop.Items = new() { a, b }; drop.DeleteOnComplete = true; drop.InteractionAudio = new AudioClip();
        var fx = shelf.AddComponent<ParticleInteraction>(); fx.Particles = sparks;
        var say = shelf.AddComponent<SpeechInteraction>(); say.SpeedBubbleLabel = World.Add<UILabel>("S"); say.MessageText = "Ouch";
        drop.FollowOnInteraction = fx; fx.FollowOnInteraction = say;
        GameObject man = O("Man"), ball = O("Ball"), woman = O("Woman"), cup = O("Cup", woman);
        var give = man.AddComponent<GiveItemInteraction>();
        give.Item = ball; give.SpeedBubbleLabel = World.Add<UILabel>("G"); give.RemoveAfterShow = true;
        var rc = Body(cup);
        var anim = woman.AddComponent<Animator>();
        var rec = woman.AddComponent<RecieveItemInteraction>();
        rec.Item = cup; rec.SpeedBubbleLabel = give.SpeedBubbleLabel; rec.GiverStartAnimTrigger = "take"; rec.DropItem = true; rec.DropItemDelay = 1;
        // The first step starts the components; the give interaction hides its ball until it is
        // handed over.
        Engine.Step(0.1f);
        Assert.False(ball.activeSelf);

        // One action drops only the first listed item: it is unparented, made dynamic and
        // activated. Its follow-ons run at once, turning on the sparks and setting the speech
        // text, while the drop's clip plays on an AudioSource added to the shelf.
        Act(shelf);
        Assert.True(a.activeSelf && a.transform.parent == null && !ra.isKinematic && ra.useGravity && sparks.activeSelf);
        Assert.True(say.SpeedBubbleLabel.text == "Ouch" && shelf.GetComponent<AudioSource>().isPlaying);
        // The second shelf action drops b. The man then shows the ball, and the woman sets the
        // take trigger and holds her cup kinematic for its 1 s drop delay.
        Act(shelf, man, woman);
        Assert.True(b.transform.parent == null && !rb.isKinematic && ball.activeSelf && anim.GetBool("take") && rc.isKinematic);
        // After 2.1 s the cup is released, and the shelf, with both items gone, has lost its tag
        // and its drop component.
        Engine.Step(2.1f);
        Assert.True(cup.transform.parent == null && !rc.isKinematic && shelf.tag == "Untagged" && shelf.GetComponent<DropItemInteraction>() == null);
        // 5.1 s after the give, it has removed itself through RemoveAfterShow and the shared
        // bubble is hidden.
        Engine.Step(3f);
        Assert.True(man.GetComponent<GiveItemInteraction>() == null && !say.SpeedBubbleLabel.enabled);
    }

    [Fact]
    public void WithoutABubbleLabelGiveAndSpeechStillRemoveThemselves()
    {
        GameObject man = O("Man"), ball = O("Ball"), sign = O("Sign");
        var give = man.AddComponent<GiveItemInteraction>();
        give.Item = ball; give.MessageText = "Here"; give.RemoveAfterShow = true;
        var say = sign.AddComponent<SpeechInteraction>();
        say.MessageText = "Hi"; say.DestroyAfter = true;
        Engine.Step(0.1f);

        // No SpeedBubbleLabel is set, yet after 5.1 s both components are gone and the man is
        // untagged.
        Act(man, sign);
        Engine.Step(5.1f);
        Assert.True(man.GetComponent<GiveItemInteraction>() == null && man.tag == "Untagged" && sign.GetComponent<SpeechInteraction>() == null);
    }

    [Fact]
    public void WonItemSpinsThenIsWorn()
    {
        GameObject booth = O("Booth"), point = O("Point"), prize = O("Glasses", tag: "WearItemGlasses");
        point.transform.position = new Vector3(5, 2, 5);
        prize.AddComponent<RotateAroundY>().rotateSpeed = 90;
        var win = booth.AddComponent<WinItemInteraction>();
        win.WinItem = prize; win.WinItemRotatePoint = point;
        Engine.Step(0.1f);
        Assert.False(prize.activeSelf);

        Act(booth);
        // One second after winning, the prize sits at the rotate point and, turning at 90 degrees
        // per second, stands at about 90 degrees around y.
        Engine.Step(1f);
        Assert.Equal(new Vector3(5, 2, 5), prize.transform.position);
        Assert.Equal(90, prize.transform.eulerAngles.y, 1);
        // By 3.1 s it is parented to the pet's GlassesPoint and stops spinning; that point exists
        // only because the constructor set a worn accessory.
        Engine.Step(2.1f);
        Assert.True(prize.transform.parent.name == "GlassesPoint" && prize.GetComponent<RotateAroundY>() == null);
    }

    /// <summary>
    /// The returned Animator lets the test read the emotion trigger as a bool.
    /// </summary>
    static Animator Person(GameObject emoter, string trigger)
    {
        var p = O("Person");
        p.AddComponent<EmotionHandler>().EmotionTriggerName = trigger;
        emoter.AddComponent<EmotionTrigger>().CharactersToEmote = new[] { p };
        return p.AddComponent<Animator>();
    }

    [Fact]
    public void EffectsEnableExtinguishStartFireAndEmote()
    {
        GameObject lamp = O("Lamp"), light = O("Light"), ext = O("Ext"), smoke = O("SmokeParticles", ext);
        var enable = lamp.AddComponent<EnableObjectInteraction>(); enable.Object = light; enable.DisableOnStart = true;
        ext.AddComponent<Rigidbody>();
        ext.AddComponent<FireExtinguisherInteraction>().InteractionAudio = new AudioClip();
        GameObject bunsen = O("Bunsen"), glass = O("Glass"), fumes = O("SmokeParticle", glass), dog = O("Dog");
        GameObject fire1 = O("Fire1", bunsen, false), fire2 = O("Fire2", bunsen, false);
        var gb = Body(glass);
        bunsen.AddComponent<StartFireInteraction>().ChemicalGlass = glass;
        Animator teacher = Person(bunsen, "shock"), owner = Person(dog, "laugh");
        var emote = dog.AddComponent<EmoteInteraction>(); emote.Delay = 1; emote.InteractionAudio = new AudioClip();
        Engine.Step(0.1f);
        Assert.False(light.activeSelf || smoke.activeSelf);

        // These act in order, so the lamp light and the extinguisher smoke come on. The bunsen
        // drops the glass with gravity and puts out its fumes, but its fires wait.
        Act(lamp, ext, bunsen, dog);
        Assert.True(light.activeSelf && smoke.activeSelf && gb.useGravity && !fumes.activeSelf && !fire1.activeSelf && ext.GetComponent<AudioSource>().isPlaying);
        // At 1.2 s the fires are lit, and the dog's emote, delayed 1 s, has made its owner laugh
        // and played its clip; the teacher has not reacted yet.
        Engine.Step(1.1f);
        Assert.True(fire1.activeSelf && fire2.activeSelf && owner.GetBool("laugh") && dog.GetComponent<AudioSource>().isPlaying && !teacher.GetBool("shock"));
        Engine.Step(1.1f);
        Assert.True(teacher.GetBool("shock"));
        // About 10.3 s after acting, the extinguisher smoke is off again.
        Engine.Step(8f);
        Assert.False(smoke.activeSelf);
    }

    /// <summary>
    /// The collision trigger gives no score and ItemInteract holds 10, so points arrive only when
    /// the sheep reaches the pen. The touch after the first step starts the following.
    /// </summary>
    FollowYouInteraction Sheep(float z)
    {
        var sheep = O("Sheep");
        sheep.transform.position = new Vector3(0, 0, z);
        sheep.AddComponent<Animator>();
        sheep.AddComponent<ColliderInteractionTrigger>().GiveScore = false;
        sheep.AddComponent<ItemInteract>().CollisionScore = 10;
        var f = sheep.AddComponent<FollowYouInteraction>();
        f.AnimSpeedName = "speed"; f.PenColliderName = "Pen"; f.FollowCam = O("Cam"); f.SpeedBubbleLabel = World.Add<UILabel>("B");
        f.DisengageMessage = "Bye"; f.OutOfBoundsMessage = "Out"; f.InteractionAudio = new AudioClip();
        Engine.Step(0.1f);
        Touch(f);
        return f;
    }

    static float Speed(Component c) { return c.GetComponent<Animator>().GetFloat("speed"); }

    [Fact]
    public void FollowYouFollowsUntilOutOfBoundsAndChaseAreaWhileInside()
    {
        var sheep = Sheep(20);
        Assert.Same(sheep.FollowCam.transform, cam.m_Target);
        Engine.Step(3f);
        // Starting 20 away, after 3 s the sheep has closed to 9 to 10 units and stands at speed 0,
        // so it stops short of the pet.
        Assert.InRange(Vector3.Distance(sheep.transform.position, pet.transform.position), 9, 10);
        Assert.Equal(0, Speed(sheep));
        // The pet touching a StopFollowingCollider ends the follow: the camera returns to the pet
        // and the out-of-bounds text is shown.
        Touch(O("Fence").AddComponent<StopFollowingCollider>());
        Assert.True(cam.m_Target == pet.transform && sheep.SpeedBubbleLabel.text == "Out");

        GameObject wolf = O("Wolf"), mark = O("Mark", null, false);
        wolf.transform.position = new Vector3(10, 0, 0);
        var follow = wolf.AddComponent<AIFollow>(); follow.target = pet.transform;
        var area = O("Area").AddComponent<AnimalChaseArea>(); area.FollowingObject = follow; area.ExclamationLabel = mark;
        Touch(area);
        // While the pet is inside the area, the wolf chases and the mark shows. After the exit
        // both are off, and one second of chasing took the wolf from x 10 to x 7.
        Engine.Step(1f);
        Assert.True(follow.FollowEnabled && mark.activeSelf);
        Touch(area, message: "OnTriggerExit");
        Engine.Step(1f);
        Assert.False(follow.FollowEnabled || mark.activeSelf);
        Assert.Equal(7, wolf.transform.position.x, 3);
    }

    [Fact]
    public void FollowYouDisengagesPastDisengageDistanceAndStopsInThePen()
    {
        var sheep = Sheep(14);
        sheep.DisengageDistance = 15;
        Engine.Step(0.1f);
        // At 14 units, inside the 15-unit disengage distance, the sheep is still walking at speed
        // 1.
        Assert.Equal(1, Speed(sheep));
        // Moving the pet to z -20 puts it about 34 units from the sheep, past 15. The sheep
        // disengages: the camera comes back, its speed is 0, its AudioSource is removed and Bye is
        // shown.
        pet.transform.position = new Vector3(0, 0, -20);
        Engine.Step(0.1f);
        Assert.True(cam.m_Target == pet.transform && Speed(sheep) == 0 && sheep.GetComponent<AudioSource>() == null && sheep.SpeedBubbleLabel.text == "Bye");

        Touch(sheep);
        GameObject gate = O("Gate"), pen = O("Pen", tag: "Pen");
        var close = pen.AddComponent<ParticleInteraction>();
        close.Particles = gate; close.TurnOn = false; sheep.FollowOnInteraction = close;
        // Re-engaged, the sheep is touched by the Pen object, matching PenColliderName. It scores
        // its 10, runs the follow-on that turns the gate off (TurnOn false), and removes its
        // follow component.
        Touch(sheep, pen);
        Engine.Step(0.1f);
        Assert.True(Game.TotalScore == 10 && cam.m_Target == pet.transform && !gate.activeSelf && sheep.GetComponent<FollowYouInteraction>() == null);
    }

    [Fact]
    public void FloatExtensionsMakeStrings()
    {
        // Set to invariant so the expected strings use a dot as the decimal point.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Assert.Equal("1.5", 1.5f.MakeString());
        // 2.345 to two places gives 2.35 and 3.7 to none gives 4, so digits are rounded, not cut.
        Assert.Equal("2.35", 2.345f.MakeString(2));
        Assert.Equal("4", 3.7f.MakeString(0));
    }

    [Theory]
    [InlineData(-180, 180)]
    [InlineData(180, 180)]
    [InlineData(-181, 179)]
    public void To180AngleFoldsIntoMinus180To180(float angle, float folded)
    {
        // -180 and 180 both give 180 while -181 gives 179, so the folded range holds 180 but not
        // -180.
        Assert.Equal(folded, angle.To180Angle());
    }
}
