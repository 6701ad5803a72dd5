/*
 * Tests for the full elevator and the mini elevator, built in code. Lift and Mini lay out a box or
 * platform, floor markers, lights, doors and trigger zones at fixed heights, and Player adds a
 * tagged body on layer 8. Frames steps the engine until a ride ends, and the player is carried by
 * setting its position to the box's each frame. The tests check speed, floor, light clips, door
 * animations and sounds at each stage. Hit starts the mini elevator through a lever, and layer 11
 * crates under its platform turn it back.
 */
using UnityEngine;
using Xunit;

public class ElevatorJobsTests : EngineTest
{
    Elevator e;
    ElevatorDoor d1, d2;
    Animation l1, l2;
    AudioSource[] snd = new AudioSource[4];
    Transform box;

    /// <summary>
    /// A null trigger adds no collider, false adds a solid box and true adds a trigger. The
    /// position is set before parenting, and the stub's parent setter keeps the world position, so
    /// x and y are world coordinates.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, float x, float y, bool? trigger = null)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        if (parent != null) go.transform.parent = parent.transform;
        if (trigger != null) go.AddComponent<BoxCollider>().isTrigger = trigger.Value;
        return go;
    }

    static Animation Anim(GameObject go, params string[] clips)
    {
        var a = go.AddComponent<Animation>();
        foreach (string c in clips) a.AddClip(new AnimationClip { length = 1 }, c);
        return a;
    }

    static GameObject Player(float x, float y)
    {
        var p = Obj("player", null, x, y, false);
        p.tag = "Player";
        p.layer = 8;
        p.AddComponent<Rigidbody>();
        return p;
    }

    static void Frames(System.Func<bool> go)
    {
        // The condition runs before each frame, so it can also move things. The 1000-frame cap
        // ends the loop if a ride never finishes.
        for (int i = 0; i < 1000 && go(); i++) Engine.Frame();
    }

    // Floor1 at y 0, Floor2 at y 5; each door stands at x 2 with its zone reaching into the box.
    void Lift(bool powered)
    {
        var go = new GameObject("Elevator");
        // snd[0] to snd[3] are the lift's sources in creation order. The tests expect 0 and 1
        // while moving, 2 on arrival and 3 on power-on.
        for (int i = 0; i < 4; i++) snd[i] = Obj("s" + i, go, 0, 0).AddComponent<AudioSource>();
        e = go.AddComponent<Elevator>();
        go.AddComponent<SoundManager>();
        e.powered = powered;
        e.automatic = true;
        e.curFloor = 1;
        e.origSpeed = 2;
        var b = Obj("Elevatorbox", go, 0, 0, false);
        b.AddComponent<Rigidbody>().isKinematic = true;
        Obj("in", b, 0, 0, true).AddComponent<elevatorTrigger>();
        box = b.transform;
        Obj("Floor1", go, 0, 0);
        Obj("Floor2", go, 0, 5);
        string[] lights = { "DoorlightBlack", "DoorlightGreen", "DoorlightRed" };
        e.floor1Light = (l1 = Anim(Obj("l1", go, 3, 1), lights)).transform;
        e.floor2Light = (l2 = Anim(Obj("l2", go, 3, 6), lights)).transform;
        e.elevatorDoors = new[] { d1 = Door(go, 1, 0), d2 = Door(go, 2, 5) };
    }

    static ElevatorDoor Door(GameObject lift, int level, float y)
    {
        var go = Obj("door", null, 2, y, true);
        var c = go.GetComponent<BoxCollider>();
        // A centre of -1 and a width of 2 put the zone at x 0 to 2 for a door at x 2, reaching
        // from the box's centre to the door.
        c.center = new Vector3(-1, 0, 0);
        c.size = new Vector3(2, 1, 1);
        Anim(go, "open", "close");
        // Each floor also gets a waypoint trigger, carrying its level number, at that floor's
        // height.
        Obj("wp", lift, 0, y, true).AddComponent<elevatorWP>().levelNumber = level;
        var d = go.AddComponent<ElevatorDoor>();
        d.elevator = lift;
        d.doorLevel = level;
        d.closed = true;
        return d;
    }

    void Ride(GameObject p)
    {
        Frames(() => { p.transform.position = box.position; return e.moveActivated; });
    }

    [Fact]
    public void ElevatorPowersOnCarriesThePlayerAndAnswersACall()
    {
        Lift(false);
        var p = Player(5, 0);
        Engine.Frame();
        Assert.True(l1.IsPlaying("DoorlightBlack") && l2.IsPlaying("DoorlightBlack"));
        // PowerOn lights floor 1 green, where the box waits, and floor 2 red.
        e.PowerOn();
        Assert.True(snd[3].isPlaying && l1.IsPlaying("DoorlightGreen") && l2.IsPlaying("DoorlightRed"));
        p.transform.position = new Vector3(2, 0, 0);
        Engine.Run(.1f);
        Assert.True(d1.activated && d1.GetComponent<Animation>().IsPlaying("open"));
        p.transform.position = Vector3.zero;
        Engine.Run(.1f);
        Assert.True(e.moveActivated && d1.closed && d1.GetComponent<Animation>().IsPlaying("close"));
        Assert.True(snd[0].isPlaying && snd[1].isPlaying && !snd[3].isPlaying && l1.IsPlaying("DoorlightRed"));
        float top = 0, at3 = 0;
        Frames(() =>
        {
            p.transform.position = box.position;
            if (e.speed > top) top = e.speed;
            // at3 keeps the speed from the last frame below y 3. It is already 0.3 there, so the
            // slowdown from the top speed of 2 starts before y 3.
            if (box.position.y < 3) at3 = e.speed;
            return e.moveActivated;
        });
        Assert.InRange(box.position.y, 4.95f, 5f);
        Assert.True(top == 2 && at3 == .3f && e.speed == .3f && e.curFloor == 2 && e.transportComplete);
        Assert.True(snd[2].isPlaying && !snd[1].isPlaying && l2.IsPlaying("DoorlightGreen") && d2.activated);
        // the player walks out and calls the box from the first floor's door
        p.transform.position = new Vector3(5, 5, 0);
        Engine.Run(.1f);
        Assert.True(d2.closed && !e.transportComplete);
        // Standing in floor 1's door zone, away from the box, calls the box down.
        p.transform.position = new Vector3(2, 0, 0);
        Engine.Frame();
        Assert.True(e.moveActivated && l2.IsPlaying("DoorlightRed"));
        Frames(() => e.moveActivated);
        Engine.Frame();
        Assert.InRange(box.position.y, 0f, .05f);
        Assert.True(e.curFloor == 1 && l1.IsPlaying("DoorlightGreen") && d1.activated && !e.transportComplete);
    }

    [Fact]
    public void ElevatorRidesOncePerStayUntilThePlayerLeaves()
    {
        Lift(true);
        var p = Player(0, 0);
        Engine.Frame();
        // A powered automatic lift starts at once when the player is already inside.
        Assert.True(e.moveActivated);
        Ride(p);
        Engine.Run(1);
        Assert.True(!e.moveActivated && e.transportComplete && box.position.y > 4.9f);
        // Only leaving the box and coming back starts the next ride; staying put for a second does
        // not.
        p.transform.position = new Vector3(5, 5, 0);
        Engine.Frame();
        p.transform.position = box.position;
        Engine.Frame();
        Assert.True(e.moveActivated);
        Ride(p);
        Assert.True(box.position.y < .05f && e.curFloor == 1);
    }

    AudioSource Sound(GameObject go, string clip)
    {
        var s = go.AddComponent<AudioSource>();
        s.clip = new AudioClip { name = clip };
        return s;
    }

    // floor1 at y 0, floor2 at y 4 with its marker; a crate in the shaft at y 1.5; a call trigger at floor 1.
    MiniElevator Mini(out Transform plat, out Transform wheel)
    {
        var go = new GameObject("MiniElevator");
        var m = go.AddComponent<MiniElevator>();
        go.AddComponent<SoundManager>();
        m.StartSound = Sound(go, "start");
        m.EndSound = Sound(go, "end");
        m.MoveSound = Sound(go, "move");
        m.powered = true;
        m.curFloor = 1;
        m.origSpeed = 2;
        var p = Obj("Platform", go, 0, 0, false);
        p.AddComponent<Rigidbody>().isKinematic = true;
        wheel = Obj("Wheel", Obj("mini_elevator", p, 0, 0), 0, 0).transform;
        // The check box hangs 0.5 below the platform and is 0.2 tall. Against a unit crate at y
        // 1.5, it touches the crate's top at y 2 once the platform is below y 2.6.
        var chk = Obj("check", p, 0, -.5f, false);
        chk.GetComponent<BoxCollider>().size = new Vector3(1, .2f, 1);
        chk.AddComponent<MiniElevatorCheck>();
        Obj("on", p, 0, 0, true).AddComponent<MiniElevatorTrigger>();
        plat = p.transform;
        Obj("floor1", go, 0, 0);
        Obj("floor2", go, 0, 4);
        Obj("wp", go, 0, 4, true).AddComponent<miniElevatorWP>().levelNumber = 2;
        Obj("call", go, 3, 0, true).AddComponent<MiniTrigger>().triggerLevel = 1;
        Obj("crate", null, 0, 1.5f, false).layer = 11;
        return m;
    }

    static void Hit(GameObject target, float mass, float speed)
    {
        // Lever and hammer share one spot, so the hammer's mass and its speed along z make the
        // hit. Delay 0.5 matches the wait before the target starts.
        var t = Obj("lever", null, 10, 0, false).AddComponent<elevatorCollisionTrigger>();
        t.target = target;
        t.delay = .5f;
        var h = Obj("hammer", null, 10, 0, false).AddComponent<Rigidbody>();
        h.mass = mass;
        h.velocity = new Vector3(0, 0, speed);
    }

    [Fact]
    public void MiniElevatorStartsOnAHardHitRidesAndReverses()
    {
        var m = Mini(out Transform plat, out Transform wheel);
        // Mass 10 at speed 25 starts the lift: nothing has happened at 0.5 s, and by 0.6 s it
        // moves up with automatic on. Mass 10 at speed 20, in the next test, does not start it.
        Hit(m.gameObject, 10, 25);
        Engine.Run(.5f);
        Assert.False(m.moveActivated || m.automatic);
        Engine.Run(.1f);
        Assert.True(m.moveActivated && m.automatic && m.goingUp);
        Frames(() => m.moveActivated);
        // stopped at the marker, the crate above it did not turn it back
        Assert.InRange(plat.position.y, 3f, 3.1f);
        Assert.NotEqual(Quaternion.identity, wheel.localRotation);
        Assert.True(m.curFloor == 2 && m.EndSound.isPlaying && !m.MoveSound.isPlaying);
        Player(3, 0);
        Engine.Run(.1f);
        Assert.True(m.moveActivated && !m.goingUp && !m.EndSound.isPlaying);
        Frames(() => !m.goingUp);
        // Going down, the check meets the crate between 2.5 and 2.6, as worked out at Mini. The
        // lift then switches back up and ends at floor 2 again.
        Assert.InRange(plat.position.y, 2.5f, 2.6f);
        Assert.True(m.moveActivated && m.switched && m.EndSound.isPlaying);
        Frames(() => m.moveActivated);
        Assert.True(m.curFloor == 2 && !m.switched && plat.position.y > 3f);
    }

    [Fact]
    public void MiniElevatorIgnoresASoftHitRidesWithThePlayerAndTurnsBackOnce()
    {
        Add<RefCollection>("refs");
        var m = Mini(out Transform plat, out _);
        m.automatic = true;
        var p = Player(-5, 0);
        Hit(m.gameObject, 10, 20);
        Engine.Run(1);
        Assert.False(m.moveActivated);
        // the player steps on and off
        p.transform.position = Vector3.zero;
        Engine.Frame();
        p.transform.position = new Vector3(-5, 0, 0);
        Engine.Run(.2f);
        // Stepping off does not stop the ride: it goes up with no character aboard.
        Assert.True(m.moveActivated && m.goingUp && !m.characterInElevator);
        var crate = Obj("crate2", null, 9, 9, false);
        crate.layer = 11;
        // a crate pushed under it twice in one ride turns it back only once
        for (int i = 0; i < 2; i++)
        {
            // The crate is put 1 below the platform and taken away, twice in one ride.
            crate.transform.position = plat.position + new Vector3(0, -1, 0);
            Engine.Frame();
            crate.transform.position = new Vector3(9, 9, 0);
            Engine.Frame();
        }
        Assert.True(m.switched && !m.goingUp);
        Frames(() => m.moveActivated);
        Assert.True(plat.position.y < .05f && !m.switched);
    }
}
