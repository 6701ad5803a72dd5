/*
 * Drives InputManager with simulated mouse taps, holds and touches over a small scene, then checks
 * the point and object each press resolves to. Scene builds the objects. Tap and Touch place the
 * camera ten units above a point and press and release at one fixed screen point. The facts then
 * read the manager's public flags. The camera looks straight down, so each press is expected to
 * hit the top of whatever lies under the chosen point.
 */
using UnityEngine;
using Xunit;

public class InputJobsTests : EngineTest
{
    /// <summary>
    /// Every press uses this screen point, and the asserts expect its ray to run straight down from
    /// the camera.
    /// </summary>
    static readonly Vector2 centre = new Vector2(512, 384);
    InputManager input;
    GravGun gun;
    GameObject cam, floor, player, door, item;

    /// <summary>
    /// Positions are compared within 0.05 units because hit points come from physics raycasts.
    /// </summary>
    static void Near(Vector3 want, Vector3 got) { Assert.True(Vector3.Distance(want, got) < 0.05f, want + " != " + got); }

    static GameObject Box(string name, int layer, Vector3 at)
    {
        var go = new GameObject(name) { layer = layer };
        go.transform.position = at;
        go.AddComponent<BoxCollider>();
        return go;
    }

    // RefCollection, a player on layer 8, a camera looking straight down, a floor, a door (layer 10) and an item (17).
    void Scene()
    {
        Add<RefCollection>("refs");
        player = Box("player", 8, new Vector3(3, 0, 4));
        player.tag = "Player";
        player.AddComponent<Moving>();
        gun = player.AddComponent<GravGun>();
        cam = Add<Camera>("cam").gameObject;
        cam.tag = "MainCamera";
        cam.transform.rotation = Quaternion.Euler(new Vector3(90, 0, 0));
        Add<GetDeviceInfo>("device");
        input = Add<InputManager>("input");
        input.holdLimit = 0.2f;
        floor = Box("floor", 0, new Vector3(0, -0.5f, 0));
        floor.GetComponent<BoxCollider>().size = new Vector3(100, 1, 100);
        door = Box("door", 10, new Vector3(-5, 0, 0));
        door.transform.parent = new GameObject("doorRoot").transform;
        item = Box("item", 17, new Vector3(0, 0, -5));
    }

    // Lets the last release's flags clear, then presses and releases with the camera 10 above the point.
    void Tap(Vector3 at)
    {
        Engine.Run(0.04f);
        cam.transform.position = at + new Vector3(0, 10, 0);
        Input.SetMouse(centre, true);
        Engine.Frame();
        Input.SetMouse(centre, false);
        Engine.Frame();
    }

    /// <summary>
    /// Works like Tap but goes through the touch path. It turns on touch and multi-touch controls,
    /// and they stay on for the rest of the test.
    /// </summary>
    void Touch(Vector3 at)
    {
        Engine.Run(0.04f);
        cam.transform.position = at + new Vector3(0, 10, 0);
        input.touchControls = input.multiTouchOn = true;
        Input.SetTouches(new Touch { position = centre, phase = TouchPhase.Began });
        Engine.Frame();
        Input.SetTouches(new Touch { position = centre, phase = TouchPhase.Ended });
        Engine.Frame();
    }

    [Fact]
    public void InputManagerTurnsTapsHoldsAndTouchesIntoTargets()
    {
        Scene();
        Tap(new Vector3(2, 0, 1));
        // The floor box is centred at y -0.5 with height 1, so its top is at y 0 and the hit is
        // (2, 0, 1).
        Near(new Vector3(2, 0, 1), input.clickTarget);
        Assert.True(input.TouchTap);
        Tap(door.transform.position);
        // A hit on the layer 10 door reports its parent, while the layer 17 item reports itself.
        Assert.Same(door.transform.parent.gameObject, input.targetObject);
        Tap(item.transform.position);
        Assert.Same(item, input.targetObject);
        gun.gunInUse = true;
        Tap(player.transform.position);
        Assert.Same(player, input.targetObject);
        gun.gunInUse = false;
        Input.SetMouse(centre, true);
        // Holding for 0.3 seconds passes the holdLimit of 0.2, so the press counts as a hold and
        // not as a tap.
        Engine.Run(0.3f);
        Assert.True(input.TouchHold);
        Input.SetMouse(centre, false);
        Engine.Frame();
        Assert.False(input.TouchHold);
        Assert.False(input.TouchTap);
        // a miss: the point along the ray at the camera to player distance
        floor.SetActive(false);
        Tap(Vector3.zero);
        // The camera is at (0, 10, 0) and the player at (3, 0, 4), about 11.18 apart, so the
        // expected point is about (0, -1.18, 0).
        Near(new Vector3(0, 10 - Vector3.Distance(cam.transform.position, player.transform.position), 0), input.clickTarget);
        floor.SetActive(true);
        input.ClearInput();
        Assert.Null(input.targetObject);
        input.InputPrevented = true;
        Vector3 before = input.clickTarget;
        Tap(door.transform.position);
        Assert.Null(input.targetObject);
        Assert.False(input.TouchTap);
        // While InputPrevented is set, a press changes neither the target, the tap flag nor the
        // click point.
        Assert.Equal(before, input.clickTarget);
        input.InputPrevented = false;
        Touch(door.transform.position);
        Assert.True(input.TouchTap);
        Assert.Same(door.transform.parent.gameObject, input.targetObject);
        // The door is a unit box at (-5, 0, 0), so a downward ray meets its top face at y 0.5.
        Near(new Vector3(-5, 0.5f, 0), input.clickTarget);
        var mover = player.GetComponent<Moving>();
        mover.moving = true;
        mover.dx = 1;
        // After a second of movement the target is expected to be dropped and the mover's dx set
        // to zero.
        Engine.Run(1);
        Assert.Null(input.targetObject);
        Assert.Equal(0f, mover.dx);
    }

    [Fact]
    public void InputManagerLayerRules()
    {
        Scene();
        gun.gunInUse = true;
        Tap(item.transform.position);
        Assert.Null(input.targetObject);
        gun.gunInUse = false;
        // the idle gun's mask lets the ray pass the player to the floor
        Tap(player.transform.position);
        // The player box is at (3, 0, 4), so the ray reaches the floor top right under it.
        Near(new Vector3(3, 0, 4), input.clickTarget);
        Assert.Null(input.targetObject);
        // a mouse tap on layer 15, or a touch on layer 0, with the gun idle is no tap
        Tap(Box("glass", 15, new Vector3(10, 0, 0)).transform.position);
        Assert.False(input.TouchTap);
        Touch(new Vector3(2, 0, 1));
        Assert.False(input.TouchTap);
        // The rejected touch still raises TouchStop.
        Assert.True(input.TouchStop);
    }
}
