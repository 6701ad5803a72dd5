/*
 * Tests for small gameplay components run through the stubbed engine. Each test builds game
 * objects, fills in the component's public fields before the first frame, advances time with
 * Engine.Frame or Engine.Run, and then asserts on transforms, audio sources, spawn rates, camera
 * shake or active flags.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BuildJobsTests : EngineTest
{
    [Fact]
    public void CopyPositionCopiesAtAwake()
    {
        // The source sits at (1, 2, 3), turned 90 degrees about y, and one frame must be enough to
        // copy both its position and its rotation.
        var from = new GameObject("from");
        from.transform.position = new Vector3(1, 2, 3);
        from.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        var copy = Add<CopyPosition>("copy");
        copy.target = copy.gameObject;
        copy.copyTarget = from;
        copy.copyTransform = copy.copyRotation = copy.atStart = true;
        Engine.Frame();
        Assert.Equal(new Vector3(1, 2, 3), copy.transform.position);
        Assert.Equal(from.transform.rotation, copy.transform.rotation);
    }

    // A bot with an Animator and a SoundManager whose three AudioSources are children.
    static (BotStates, AudioSource[]) Bot()
    {
        var bot = Add<BotStates>("bot");
        bot.gameObject.AddComponent<Animator>();
        bot.gameObject.AddComponent<SoundManager>();
        // The sources are parented to the bot, and one frame runs before returning, so callers get
        // a started bot with state 0's sound, a[0], already playing.
        var a = new AudioSource[3];
        for (int i = 0; i < 3; i++)
        {
            a[i] = new GameObject("s" + i).AddComponent<AudioSource>();
            a[i].transform.parent = bot.transform;
        }
        Engine.Frame();
        return (bot, a);
    }

    [Fact]
    public void BotStatesAppliesStateOnFixedUpdate()
    {
        var (bot, a) = Bot();
        Assert.True(a[0].isPlaying);
        // SetState only records the state: the Animator reads 0 until the next frame applies it,
        // and then the source at the state's index plays while the others stop. PlaySound and
        // AttackTime act at once.
        bot.SetState(2);
        Assert.Equal(0, bot.pAnimator.GetInteger("State"));
        Engine.Frame();
        Assert.Equal(2, bot.pAnimator.GetInteger("State"));
        Assert.True(a[2].isPlaying);
        Assert.False(a[0].isPlaying);
        bot.PlaySound(1);
        Assert.True(a[1].isPlaying);
        bot.gameObject.SendMessage("AttackTime", 1);
        Assert.True(bot.Attacking);
    }

    [Fact]
    public void BotStatesLastStateCountsAndSameStateDoesNotReplay()
    {
        var (bot, a) = Bot();
        // Two states are set before one frame, and only the last is applied, so a[1] never starts.
        bot.SetState(1);
        bot.SetState(2);
        Engine.Frame();
        Assert.False(a[1].isPlaying);
        Assert.True(a[2].isPlaying);
        a[2].Stop();
        // With a[2] stopped by hand, setting the current state again leaves it stopped, so a
        // repeated state is not replayed.
        bot.SetState(2);
        Engine.Frame();
        Assert.False(a[2].isPlaying);
        bot.gameObject.SendMessage("AttackTime", 1);
        bot.gameObject.SendMessage("AttackTime", 0);
        Assert.False(bot.Attacking);
    }

    [Fact]
    public void CameraShakeMovesAndDiesOut()
    {
        var cs = Add<CameraShake>("cam");
        // With amount 1 and damping 2, a small shake is over within 2.2 s and leaves the camera
        // still. BigShake still runs at 2.2 s and is over by 2.7 s.
        cs.ShakeAmount = 1;
        cs.shakeDamping = 2;
        Engine.Frame();
        cs.ShakeCam();
        Engine.Frame();
        Assert.NotEqual(Vector3.zero, cs.transform.localPosition);
        Engine.Run(2.2f);
        Assert.False(cs.Shake);
        var at = cs.transform.localPosition;
        Engine.Frame();
        Assert.Equal(at, cs.transform.localPosition);
        cs.BigShake();
        Engine.Run(2.2f);
        Assert.True(cs.Shake);
        Assert.NotEqual(at, cs.transform.localPosition);
        Engine.Run(0.5f);
        Assert.False(cs.Shake);
    }

    [Fact]
    public void ChangeSpawnRateStepsEachSpawnerWithFloor()
    {
        var c = Add<ChangeSpawnRate>("change");
        c.targetSpawners = new[] { Add<ObjectSpawner>("a"), Add<ObjectSpawner>("b") };
        // Each array is indexed by spawner, and the asserts imply a start rate of 5. Spawner a,
        // stepping up by 2, reads 7 at 1.5 s, 7 at 4.5 s and 9 at 5.5 s. Spawner b, stepping down
        // by 2, reads 5, then 3, then 2 where 3 - 2 would give 1, so decreases stop at a floor.
        c.startDelay = new[] { 1f, 2f };
        c.changeByValue = new[] { 2f, 2f };
        c.plusOrMinus = new[] { true, false };
        c.ChangeInterval = new[] { 3f, 1f };
        Engine.Run(1.5f);
        Assert.Equal(7f, c.targetSpawners[0].spawnRate);
        Assert.Equal(5f, c.targetSpawners[1].spawnRate);
        Engine.Run(3f);
        Assert.Equal(7f, c.targetSpawners[0].spawnRate);
        Assert.Equal(3f, c.targetSpawners[1].spawnRate);
        Engine.Run(1f);
        Assert.Equal(9f, c.targetSpawners[0].spawnRate);
        Assert.Equal(2f, c.targetSpawners[1].spawnRate);
    }

    [Fact]
    public void ChangeSpawnRateWithoutSpawnersUsesItsOwn()
    {
        var c = Add<ChangeSpawnRate>("change");
        var own = c.gameObject.AddComponent<ObjectSpawner>();
        // With no targetSpawners assigned, the ObjectSpawner on the same object is changed: 5 + 1
        // gives the asserted 6.
        c.startDelay = c.ChangeInterval = c.changeByValue = new[] { 1f };
        c.plusOrMinus = new[] { true };
        Engine.Run(1.1f);
        Assert.Equal(6f, own.spawnRate);
    }

    [Fact]
    public void CameraShakeSetFromOutsideStarts()
    {
        var cs = Add<CameraShake>("cam");
        cs.ShakeAmount = 1;
        cs.shakeDamping = 2;
        Engine.Frame();
        cs.Shake = true;
        Engine.Run(0.1f);
        Assert.NotEqual(Vector3.zero, cs.transform.localPosition);
    }

    [Fact]
    public void DestroyFXAfterParticleOrClipLength()
    {
        var p = Add<ParticleSystem>("p");
        // The particle system lasts 1 s and the clip 2 s. Each object must exist just before its
        // length and be gone soon after, which the object's bool conversion shows.
        p.duration = 1;
        p.gameObject.AddComponent<DestroyFX>();
        var anim = Add<Animation>("a");
        anim.AddClip(new AnimationClip { length = 2 }, "fx");
        anim.gameObject.AddComponent<DestroyFX>();
        Engine.Run(0.9f);
        Assert.True(p.gameObject);
        Engine.Run(0.3f);
        Assert.False(p.gameObject);
        Assert.True(anim.gameObject);
        Engine.Run(1f);
        Assert.False(anim.gameObject);
    }

    [Fact]
    public void DisableButtonsLocksAll()
    {
        var d = Add<DisableButtons>("d");
        d.buttons = new[] { Add<ButtonControl>("b1"), Add<ButtonControl>("b2") };
        d.DoIt(1);
        Assert.True(d.buttons[0].locked && d.buttons[1].locked);
    }

    [Fact]
    public void EffectplayerPlaysEffectsProjectilesAndShakesUpToLimit()
    {
        Add<RefCollection>("refs");
        var cs = Add<CameraShake>("cam");
        cs.gameObject.AddComponent<Camera>();
        cs.tag = "MainCamera";
        cs.ShakeAmount = 0.021f; // a small shake lasts 2 frames, a big one about 29
        cs.shakeDamping = 2;
        var ep = Add<Effectplayer>("ep");
        var fx = new[] { Add<ParticleSystem>("f0"), Add<ParticleSystem>("f1") };
        ep.usedEffects = new[] { fx[0].gameObject, fx[1].gameObject };
        ep.individualDelay = new[] { 0.5f, 1f };
        var proj = new GameObject("proj");
        ep.usedProjectiles = new[] { proj };
        ep.projectileDelay = new[] { 0.5f };
        ep.projectileExpiration = 1;
        ep.CameraShaker = true;
        ep.smallShakeInterval = 1.5f;
        ep.bigShakeInterval = 2.6f;
        ep.shakeAmountLimit = 2;
        // fx[0] is started before activation. One frame later it has stopped and the projectile is
        // inactive, so nothing plays until Activate.
        fx[0].Play();
        Engine.Frame();
        Assert.False(fx[0].isPlaying || proj.activeSelf);
        ep.Activate();
        var starts = new List<float>();
        var frames = new List<int>();
        // Run counts a frame as 0.02 s, so Run(0.6f) loops while i < 29.5, giving 30 frames.
        // starts records Time.time whenever Shake turns on, and frames counts the frames of the
        // latest shake.
        void Run(float s)
        {
            for (int i = 0; i < s / 0.02f - 0.5f; i++)
            {
                bool was = cs.Shake;
                Engine.Frame();
                if (cs.Shake && !was) { starts.Add(Time.time); frames.Add(0); }
                if (cs.Shake) frames[^1]++;
            }
        }
        // Effect delays are 0.5 and 1 s. At 0.6 s only fx[0] and the projectile play; at 1.2 s
        // fx[1] plays too. By 1.6 s the projectile, shown at 0.5 s with expiration 1, is hidden.
        Run(0.6f);
        Assert.True(fx[0].isPlaying && proj.activeSelf);
        Assert.False(fx[1].isPlaying);
        Run(0.6f);
        Assert.True(fx[1].isPlaying && proj.activeSelf);
        Run(0.4f);
        Assert.False(proj.activeSelf);
        // Small at 1.5, big at 2.6; the two reach the limit, so the big one does not repeat at 5.2.
        Run(3.9f);
        Assert.Equal(2, starts.Count);
        Assert.InRange(starts[0], 1.5f, 1.56f);
        Assert.InRange(starts[1], 2.6f, 2.66f);
        Assert.True(frames[0] < 5 && frames[1] > 20);
    }

    [Fact]
    public void EnableOnAwakeSwitchesOnOrOffThenOn()
    {
        // The target starts active exactly when it is to be disabled, so each case shows a change.
        GameObject Target(bool disable)
        {
            var e = Add<EnableOnAwake>("e");
            e.Object = new GameObject("t");
            e.Object.SetActive(disable);
            e.disableObject = disable;
            e.EnableAfterDelay = 1;
            return e.Object;
        }
        var on = Target(false);
        var off = Target(true);
        // The plain case is on by 0.4 s. The disable case is still on at 0.4 s, off from 0.7 s
        // through 1.3 s, and on again by 1.7 s.
        Engine.Run(0.4f);
        Assert.True(on.activeSelf);
        Assert.True(off.activeSelf);
        Engine.Run(0.3f);
        Assert.False(off.activeSelf);
        Engine.Run(0.6f);
        Assert.False(off.activeSelf);
        Engine.Run(0.4f);
        Assert.True(off.activeSelf);
    }
}
