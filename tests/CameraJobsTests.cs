/*
 * Tests for the camera rig and the volumes that steer it. Rig builds a tagged player, a camera
 * target and a SoftFollow rig with the main camera as its child. The tests then check the beam
 * line, CameraCommand and ChangeAmbient volumes, SoftFollow's following and zoom, and the phone
 * zoom range. Volumes fire when Enter moves the player onto them, and the rig's fields are read
 * back to see each change and its reset.
 */
using UnityEngine;
using Xunit;

public class CameraJobsTests : EngineTest
{
    GameObject player, target;
    SoftFollow follow;

    /// <summary>
    /// Positions count as equal within 0.05, and a failure prints both.
    /// </summary>
    static void Near(Vector3 want, Vector3 got) { Assert.True(Vector3.Distance(want, got) < 0.05f, want + " != " + got); }

    /// <summary>
    /// Turns +z by the rotation, so rotations are compared by the way they face rather than
    /// quaternion by quaternion.
    /// </summary>
    static Vector3 Forward(Quaternion q) { return q * new Vector3(0, 0, 1); }

    // RefCollection, device info, a player with a body and a box, and the camera rig with its target.
    void Rig()
    {
        Add<RefCollection>("refs");
        Add<GetDeviceInfo>("device");
        player = new GameObject("player") { tag = "Player" };
        player.AddComponent<Moving>();
        player.AddComponent<GravGun>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<BoxCollider>();
        // At z 20 the player is clear of every volume, all of which sit at z 0, until Enter moves
        // it.
        player.transform.position = new Vector3(0, 0, 20);
        target = new GameObject("target") { tag = "MainCameraTarget" };
        follow = Add<SoftFollow>("rig");
        follow.gameObject.AddComponent<Rigidbody>();
        var cam = Add<Camera>("cam");
        cam.tag = "MainCamera";
        cam.transform.parent = follow.transform;
    }

    static T Volume<T>(Vector3 at) where T : Component, new()
    {
        var t = Add<T>("volume");
        t.transform.position = at;
        t.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        return t;
    }

    void Enter(float x)
    {
        player.transform.position = new Vector3(x, 0, 0);
        Engine.Frame();
    }

    [Fact]
    public void BeamAnimatorDrawsToLayer13ShrinksAndHides()
    {
        Rig();
        var gun = player.GetComponent<GravGun>();
        gun.newParent = new GameObject("hold");
        // The hold point is at z 10, straight ahead of the beam's start at the origin. The layer
        // 13 wall at z 5 cuts the line at its near face, 4.5, while the layer 12 box at z 2 is
        // passed through.
        gun.newParent.transform.position = new Vector3(0, 0, 10);
        new GameObject("wall") { layer = 13 }.AddComponent<BoxCollider>().transform.position = new Vector3(0, 0, 5);
        new GameObject("other") { layer = 12 }.AddComponent<BoxCollider>().transform.position = new Vector3(0, 0, 2);
        var beam = Add<BeamAnimator>("beam");
        var line = beam.gameObject.AddComponent<LineRenderer>();
        line.enabled = false;
        beam.startPos = beam.gameObject;
        Engine.Frame();
        // ActivateBeam shows nothing while gunInUse is false.
        beam.ActivateBeam();
        Engine.Frame();
        Assert.False(line.enabled);
        gun.gunInUse = true;
        beam.ActivateBeam();
        Engine.Frame();
        Assert.True(line.enabled);
        Near(Vector3.zero, line.GetPosition(0));
        Near(new Vector3(0, 0, 4.5f), line.GetPosition(1));
        // shootAnim narrows the start width to 1.42 within one frame. DisableBeam hides the line
        // and leaves the end width at 1.5.
        gun.shootAnim = true;
        Engine.Frame();
        Assert.Equal(1.42f, line.startWidth, 3);
        beam.DisableBeam();
        Assert.False(line.enabled);
        Assert.Equal(1.5f, line.endWidth);
    }

    [Fact]
    public void CameraCommandChangesCameraAndResetsAfterEveryActivation()
    {
        Rig();
        var cmd = Volume<CameraCommand>(Vector3.zero);
        // The default range is 23 to 25, so a change of 5 reads 28 to 30. Lock keeps the camera's
        // local position. ResetAfterSeconds 1 restores the range, the angle and offset speed 1.01
        // between 0.9 s and 1.1 s.
        cmd.ZoomValueChange = 5;
        cmd.SteepAngle = true;
        cmd.posOffset = new Vector3(0, 2, 0);
        cmd.Lock = true;
        cmd.ResetAfterSeconds = 1;
        var once = Volume<CameraCommand>(new Vector3(50, 0, 0));
        once.singleUse = true;
        once.ZoomValueChange = 1;
        Engine.Frame();
        var cam = follow.GetComponentInChildren<Camera>().transform;
        Vector3 held = cam.localPosition;
        Enter(0);
        Engine.Run(0.9f);
        Assert.Equal(28f, follow.minFov);
        Assert.Equal(30f, follow.maxFov);
        Assert.True(follow.steepAngle);
        Assert.Equal(5f, follow.offsetSpeed);
        Assert.True(follow.posOffset.y > 1.5f);
        Near(held, cam.localPosition);
        Engine.Run(0.2f);
        Assert.Equal(23f, follow.minFov);
        Assert.Equal(25f, follow.maxFov);
        Assert.False(follow.steepAngle);
        Assert.Equal(1.01f, follow.offsetSpeed);
        // a second activation after the first reset is reset again
        cmd.Activate();
        Engine.Run(0.9f);
        Assert.Equal(28f, follow.minFov);
        Engine.Run(0.2f);
        Assert.Equal(23f, follow.minFov);
        // singleUse: the second Activate adds nothing, so 23 + 1 gives 24, and ResetZoom brings it
        // back to 23.
        once.Activate();
        once.Activate();
        Assert.Equal(24f, follow.minFov);
        once.ResetZoom();
        Assert.Equal(23f, follow.minFov);
    }

    [Fact]
    public void CameraCommandBranches()
    {
        Rig();
        var outside = Volume<CameraCommand>(Vector3.zero);
        outside.outsideActivated = true;
        outside.ZoomValueChange = 5;
        var twice = Volume<CameraCommand>(new Vector3(50, 0, 0));
        twice.ZoomValueChange = 1;
        twice.ResetAfterSeconds = 1;
        twice.SteepAngle = true;
        twice.zoomOutSpeed = 3;
        var back = Volume<CameraCommand>(new Vector3(-50, 0, 0));
        back.ZoomBackToNormal = true;
        Engine.Frame();
        // The outsideActivated volume at the origin ignores the player entering it, so the range
        // stays at 23.
        Enter(0);
        Assert.Equal(23f, follow.minFov);
        // the second call while a reset is pending cancels it
        twice.Activate();
        // Two calls add twice, 23 + 1 + 1 = 25, and leave steepAngle false. The pending reset is
        // cancelled, so 25 still holds after 1.5 s. zoomOutSpeed ends up in m_Fov_Speed_In.
        twice.Activate();
        Assert.Equal(25f, follow.minFov);
        Assert.False(follow.steepAngle);
        Assert.Equal(3f, follow.m_Fov_Speed_In);
        Engine.Run(1.5f);
        Assert.Equal(25f, follow.minFov);
        back.Activate();
        Assert.Equal(23f, follow.minFov);
    }

    [Fact]
    public void ChangeAmbientAppliesOrRestoresOnce()
    {
        Rig();
        var old = new GameObject("old");
        var lit = new GameObject("new");
        lit.SetActive(false);
        var apply = Volume<ChangeAmbient>(Vector3.zero);
        apply.originalLight = old;
        apply.newLight = lit;
        apply.AmbientColor = new Color(1, 0, 0);
        apply.FogColor = new Color(0, 0, 1);
        apply.fogStart = 5;
        apply.fogEnd = 50;
        var restore = Volume<ChangeAmbient>(new Vector3(10, 0, 0));
        restore.originalLight = old;
        restore.newLight = lit;
        restore.returnOriginalsOnEnter = true;
        RenderSettings.fog = true;
        Engine.Frame();
        Enter(0);
        Assert.False(RenderSettings.fog);
        Assert.Equal(new Color(1, 0, 0), RenderSettings.ambientLight);
        Assert.Equal(new Color(0, 0, 1), RenderSettings.fogColor);
        Assert.Equal(5f, RenderSettings.fogStartDistance);
        Assert.Equal(50f, RenderSettings.fogEndDistance);
        Assert.True(lit.activeSelf);
        Assert.False(old.activeSelf);
        // Entering the restore volume brings back the stock fog, ambient and lights. Entering the
        // apply volume again changes nothing, because it acts once.
        Enter(10);
        Enter(0);
        Assert.True(RenderSettings.fog);
        Assert.Equal(new Color(0.2f, 0.2f, 0.2f), RenderSettings.ambientLight);
        Assert.Equal(300f, RenderSettings.fogEndDistance);
        Assert.False(lit.activeSelf);
        Assert.True(old.activeSelf);
    }

    [Fact]
    public void SoftFollowFollowsZoomsEasesLocksAndSlows()
    {
        Rig();
        target.transform.position = new Vector3(10, 0, 0);
        var cam = follow.GetComponentInChildren<Camera>();
        // After 5 s the rig has reached the target and, with the player still, the field of view
        // sits at the minimum of 23. Moving widens it to 25.
        Engine.Run(5);
        Near(target.transform.position, follow.transform.position);
        Assert.InRange(cam.fieldOfView, 22.9f, 23f);
        player.GetComponent<Moving>().moving = true;
        follow.steepAngle = true;
        follow.SetOffset(new Vector3(0, 5, 0));
        Engine.Run(10);
        Assert.InRange(cam.fieldOfView, 24.9f, 25f);
        Near(new Vector3(18.9f, 43.6f, -18.9f), cam.transform.localPosition);
        Near(Forward(Quaternion.Euler(new Vector3(55, 315, 0))), Forward(cam.transform.rotation));
        // Locked, the camera keeps its local position, while clearing steepAngle still lowers the
        // pitch from 55 to 50.
        follow.LockCamera(true);
        follow.steepAngle = false;
        Engine.Run(5);
        Near(new Vector3(18.9f, 43.6f, -18.9f), cam.transform.localPosition);
        Near(Forward(Quaternion.Euler(new Vector3(50, 315, 0))), Forward(cam.transform.rotation));
        // With SetSlowSpeed(2), the rig is still above x 3 half a second into the trip from 10 to
        // 0. ReturnSpeed gets it there within 2 s.
        follow.SetSlowSpeed(2);
        target.transform.position = Vector3.zero;
        Engine.Run(0.5f);
        Assert.True(follow.transform.position.x > 3);
        follow.ReturnSpeed();
        Engine.Run(2);
        Near(Vector3.zero, follow.transform.position);
        follow.ResetOffset();
        Engine.Run(1);
        Assert.Equal(Vector3.zero, follow.posOffset);
    }

    [Fact]
    public void PhoneNarrowsTheZoom()
    {
        // dpi is set before Rig, so GetDeviceInfo reads 300, and the range becomes 19 to 21.
        Screen.dpi = 300;
        Rig();
        Engine.Frame();
        Assert.Equal(19f, follow.minFov);
        Assert.Equal(21f, follow.maxFov);
    }
}
