// The start: plays the host's part. It builds one level scene from the game's scripts, as a Unity scene holds
// them, runs frames while it walks the player into the elevator and clicks on the floor, and prints what the
// scripts did.
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    /// <summary>
    /// Creates a named object, sets its position before the optional parent is assigned, and
    /// returns it for further setup.
    /// </summary>
    static GameObject Make(string name, Vector3 position, Transform parent = null)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        if (parent != null) go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// The size and center are local to the object; center defaults to the zero vector, so the box
    /// sits on the object's position unless told otherwise.
    /// </summary>
    static BoxCollider Box(GameObject go, Vector3 size, bool trigger, Vector3 center = default(Vector3))
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.center = center;
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// Each name gets its own one-second clip, and the first name becomes the default clip, because
    /// AddClip sets clip only while it is still null.
    /// </summary>
    static Animation Clips(GameObject go, params string[] names)
    {
        var anim = go.AddComponent<Animation>();
        foreach (string n in names) anim.AddClip(new AnimationClip { length = 1f }, n);
        return anim;
    }

    static void Main()
    {
        // Set before the first frame wakes any script: LevelManager then finds Level1 at index 0
        // and takes level 1, and MenuScene stays false because the name has no Menu in it.
        SceneManager.activeSceneName = "Level1";
        // A fresh temporary folder for this run, so anything the scripts save lands there.
        Application.persistentDataPath = Directory.CreateTempSubdirectory("example").FullName;

        Make("Refs", Vector3.zero).AddComponent<RefCollection>();
        Make("Device", Vector3.zero).AddComponent<GetDeviceInfo>();
        var levels = Make("Levels", Vector3.zero).AddComponent<LevelManager>();
        // Level numbers count from 1, so Level1 is level 1, and GetEpisode(1) reads episodes[0],
        // which is episode 1.
        levels.levels = new[] { "Level1" };
        levels.episodes = new[] { 1 };

        // the player, walking in from the south
        var player = Make("Player", new Vector3(0f, 1.1f, -8f));
        // RefCollection's Awake finds the player by this tag.
        player.tag = "Player";
        player.layer = (int)Layer.player;
        player.AddComponent<PlayerController>();
        var mover = player.AddComponent<Moving>();
        player.AddComponent<GravGun>();
        var body = player.AddComponent<Rigidbody>();
        // Kinematic, so physics neither pushes nor drops the player; the loops below move it only
        // through MovePosition.
        body.isKinematic = true;
        // Around the start height 1.1, the box spans y 0.1 to 2.1, just above the ground's top at
        // 0, and reaches 0.25 each way in x and z.
        Box(player, new Vector3(0.5f, 2f, 0.5f), false);
        Make("CameraTarget", player.transform.position, player.transform).tag = "MainCameraTarget";

        // the camera rig that follows the target
        var rig = Make("CameraRig", player.transform.position);
        rig.AddComponent<SoftFollow>();
        rig.AddComponent<Rigidbody>().isKinematic = true;
        var cam = Make("Main Camera", rig.transform.position, rig.transform);
        // Camera.main picks the active, enabled camera on an object with this tag, and
        // RefCollection stores it as cam.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraShake>();

        var input = Make("Input", Vector3.zero).AddComponent<InputManager>();
        // The click below holds the button for one 0.02 s frame, under this 0.3 limit.
        input.holdLimit = 0.3f;
        var gui = Make("Ingame_GUI", Vector3.zero);
        var settings = gui.AddComponent<SettingsManager>();
        settings.settingsText = Resources.Load<TextAsset>("settings");
        gui.AddComponent<HudInfoCollector>();
        gui.AddComponent<AudioManager>();

        // the floors, on the ground and 6 up
        Box(Make("Ground", new Vector3(0f, -0.1f, -6f)), new Vector3(12f, 0.2f, 8f), false);
        Box(Make("Upper floor", new Vector3(0f, 5.9f, -6f)), new Vector3(12f, 0.2f, 8f), false);

        // the elevator: its box, floors, lights, sounds, doors, trigger and floor markers
        var elevatorObject = Make("Elevator", Vector3.zero);
        var lift = elevatorObject.AddComponent<Elevator>();
        lift.powered = true;
        lift.automatic = true;
        lift.curFloor = 1;
        lift.origSpeed = 2f;
        elevatorObject.AddComponent<SoundManager>();
        // Each sound is its own child source whose clip carries the sound's name, so SoundManager,
        // which gathers the sources of its object and children in Awake, can play and stop each
        // one by that name.
        foreach (string clip in new[] { "start", "move", "stop", "power" })
            Make(clip, Vector3.zero, elevatorObject.transform).AddComponent<AudioSource>().clip = new AudioClip { name = clip };
        // The moving platform: a 2 by 2 floor, 0.2 thick, kinematic so that only script moves it.
        var box = Make("Elevatorbox", Vector3.zero, elevatorObject.transform);
        box.AddComponent<Rigidbody>().isKinematic = true;
        Box(box, new Vector3(2f, 0.2f, 2f), false);
        // the triggers are on layer 2, which clicks ignore
        var inside = Make("Inside", Vector3.zero, box.transform);
        inside.layer = 2;
        // As a child of the box it rides along, and its span of y 0.1 to 2.1 above the box matches
        // the player's box when the player stands on the platform.
        Box(inside, new Vector3(1.8f, 2f, 1.8f), true, new Vector3(0f, 1.1f, 0f));
        inside.AddComponent<elevatorTrigger>();
        Make("Floor1", Vector3.zero, elevatorObject.transform);
        Make("Floor2", new Vector3(0f, 6f, 0f), elevatorObject.transform);
        lift.elevatorDoors = new ElevatorDoor[2];
        for (int floor = 1; floor <= 2; floor++)
        {
            // Floor 1 gives y 0 and floor 2 gives y 6.
            float y = (floor - 1) * 6f;
            var lightObject = Make("Light" + floor, new Vector3(1.5f, y + 2f, -1f), elevatorObject.transform);
            Clips(lightObject, "DoorlightBlack", "DoorlightGreen", "DoorlightRed");
            if (floor == 1) lift.floor1Light = lightObject.transform; else lift.floor2Light = lightObject.transform;
            var doorObject = Make("Door" + floor, new Vector3(0f, y + 1f, -1f), elevatorObject.transform);
            doorObject.layer = 2;
            // With its center at z -1, the trigger spans z -3 to 1, so the walking player, 0.25
            // deep on each side of its center, first overlaps it once past z -3.25.
            Box(doorObject, new Vector3(2f, 2f, 4f), true);
            Clips(doorObject, "Open", "Close");
            var door = doorObject.AddComponent<ElevatorDoor>();
            door.elevator = elevatorObject;
            door.doorLevel = floor;
            door.closed = true;
            // Door n is stored at index n - 1.
            lift.elevatorDoors[floor - 1] = door;
            var marker = Make("Marker" + floor, new Vector3(0f, y, 0f), elevatorObject.transform);
            marker.layer = 2;
            Box(marker, new Vector3(1f, 0.5f, 1f), true);
            marker.AddComponent<elevatorWP>().levelNumber = floor;
        }

        // This first frame wakes and starts the scripts, after the whole scene has been built.
        Engine.Frame();
        Debug.Log("Scene up: player at " + player.transform.position + ", elevator on floor " + lift.curFloor);

        // walk north into the elevator
        bool opened = false;
        // At 4 units per second and 0.02 s per frame the player moves 0.08 a frame, so the walk
        // from z -8 to the elevator's center at 0 takes 100 frames.
        while (player.transform.position.z < 0f)
        {
            mover.moving = true;
            body.MovePosition(player.transform.position + new Vector3(0f, 0f, 4f * Engine.FrameTime));
            Engine.Frame();
            // Logged only on the first frame that door 1 reports activated; the next line latches
            // that.
            if (!opened && lift.elevatorDoors[0].activated) Debug.Log("Door 1 opened as the player came near it at z " + player.transform.position.z.ToString("F2"));
            opened |= lift.elevatorDoors[0].activated;
        }
        mover.moving = false;
        Debug.Log("In the elevator: " + lift.characterInElevator + "; door 1 closed: " + lift.elevatorDoors[0].closed);

        // ride along with the box until the doors open upstairs
        for (int frame = 0; frame < 500 && !lift.elevatorDoors[1].activated; frame++)
        {
            // Holds the player's box bottom at 1.1 - 1 = 0.1 above the platform's origin, on the
            // top face of its 0.2 thick floor, so the player rides with it; the loop stops after
            // 500 frames, 10 s, if door 2 never opens.
            body.MovePosition(box.transform.position + new Vector3(0f, 1.1f, 0f));
            Engine.Frame();
        }
        Debug.Log("Floor reached: " + lift.curFloor + " at height " + box.transform.position.y.ToString("F2")
            + "; door 2 open: " + lift.elevatorDoors[1].activated + "; light 2 green: "
            + lift.floor2Light.GetComponent<Animation>().IsPlaying("DoorlightGreen"));

        // step out and click on the upper floor in the middle of the screen
        body.MovePosition(new Vector3(0f, 7.1f, -4f));
        // One second is 50 frames of 0.02 s. This gives the player time to settle on the upper
        // floor at y 7.1, which is 6 + 1.1, before the click.
        Engine.Run(1f);
        // The center pixel maps to a ray along the camera's own forward direction; the button is
        // pressed on this frame and released on the next.
        Input.SetMouse(new Vector3(Screen.width / 2f, Screen.height / 2f, 0f), true);
        Engine.Frame();
        Input.SetMouse(new Vector3(Screen.width / 2f, Screen.height / 2f, 0f), false);
        Engine.Frame();
        Debug.Log("Click target: " + input.clickTarget + " on " + input.hitCollider.name + "; tap: " + input.TouchTap);
        Debug.Log("Camera at " + cam.transform.position + ", field of view " + cam.GetComponent<Camera>().fieldOfView.ToString("F1"));
    }
}
