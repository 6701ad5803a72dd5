/*
 * Exercises player-side components in a fully assembled level: cinematic events, electric targets,
 * the energy meter and the tip controller. Level wires the player with its controller, mover,
 * gravity gun and shield, along with a camera rig, input, checkpoint, timer and in-game GUI
 * objects. Each fact adds what it needs, then advances time with Engine.Run or Engine.Frame before
 * asserting. Asserts placed just before and just after a configured delay pin down when each
 * effect happens.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerJobsTests : EngineTest
{
    GameObject player, camTarget, border;
    PlayerController pc;
    Moving mover;
    GravGun gun;
    PlayerShield shield;
    SoftFollow follow;
    HudInfoCollector hud;
    SettingsManager settings;
    CheckPoint checkPoint;
    GameTimer timer;

    void Level()
    {
        // Settings are written under persistentDataPath. A fresh temporary folder keeps each
        // test's settings.xml separate and lets the cinematic test read back what was saved.
        Application.persistentDataPath = Directory.CreateTempSubdirectory("h5").FullName;
        Add<RefCollection>("refs");
        player = new GameObject("player") { tag = "Player", layer = 8 };
        pc = player.AddComponent<PlayerController>();
        mover = player.AddComponent<Moving>();
        gun = player.AddComponent<GravGun>();
        shield = player.AddComponent<PlayerShield>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<BoxCollider>();
        follow = Add<SoftFollow>("rig");
        follow.gameObject.AddComponent<Rigidbody>();
        var cam = Add<Camera>("cam");
        cam.tag = "MainCamera";
        cam.transform.parent = follow.transform;
        // The follow rig is expected to come back to this tagged target after a cinematic switches
        // shots.
        camTarget = new GameObject("camTarget") { tag = "MainCameraTarget" };
        Add<InputManager>("input");
        Add<GetDeviceInfo>("device");
        checkPoint = Add<CheckPoint>("checkpoint");
        timer = Add<GameTimer>("timer");
        settings = Add<SettingsManager>("Ingame_GUI");
        settings.settingsText = Resources.Load<TextAsset>("settings");
        settings.gameObject.AddComponent<LevelManager>();
        hud = settings.gameObject.AddComponent<HudInfoCollector>();
        border = new GameObject("border");
        // The border starts hidden so the cinematic test can see it being turned on and off.
        border.SetActive(false);
        hud.cinemaBorders = new[] { border };
    }

    static GeneralEnemyController Enemy(float x)
    {
        var e = Add<GeneralEnemyController>("enemy");
        e.tag = "Enemy";
        e.gameObject.layer = 2;
        e.transform.position = new Vector3(x, 0, 0);
        e.gameObject.AddComponent<BotStates>();
        e.gameObject.AddComponent<Animator>();
        e.gameObject.AddComponent<BoxCollider>();
        return e;
    }

    static ElectricTarget Target(GameObject parent)
    {
        var t = Add<ElectricTarget>("target");
        t.gameObject.AddComponent<LineRenderer>();
        t.gameObject.AddComponent<LightningBeam>();
        t.transform.parent = parent.transform;
        return t;
    }

    static CinematicEvent Event()
    {
        var ev = Add<CinematicEvent>("event");
        // The event sits where the player later moves, and its trigger collider is what fires it
        // on entry.
        ev.transform.position = new Vector3(0, 0, 10);
        ev.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        return ev;
    }

    [Fact]
    public void CinematicEventPlaysWhenThePlayerEntersAndGivesEverythingBack()
    {
        Level();
        var ev = Event();
        ev.playerTrigger = ev.blackBorders = ev.changeCameraTarget = ev.stopGameTimer = true;
        ev.KillAllEnemies = ev.startTimer = ev.setBackPack = true;
        ev.stopTimer = ev.dialogDelay = 1;
        ev.newCameraTarget = new GameObject("shot");
        ev.dialogTrigger = Add<DialogTrigger>("dialog");
        var door = Add<Activate>("door");
        ev.activs = new[] { door };
        ev.activDelay = new[] { 1.5f };
        // far is listed in SetPuppets, so kill-all is expected to spare it and mark it as a
        // puppet, while near dies.
        GeneralEnemyController near = Enemy(5), far = Enemy(40);
        near.transform.position = new Vector3(0, 0, 30);
        ev.SetPuppets = new[] { far };
        var crate = Add<Rigidbody>("crate");
        crate.gameObject.AddComponent<BoxCollider>();
        crate.position = ev.transform.position;
        // Half a second with the player outside the trigger must not start the event.
        Engine.Run(0.5f);
        Assert.False(ev.activated);
        timer.running = gun.gunInUse = true;
        settings.sfx_vol = 0.3f;
        player.transform.position = new Vector3(0, 0, 10);
        Engine.Frame();
        Assert.True(pc.disableControls && pc.immunity && pc.cinematicEvent && !mover.moving);
        Assert.True(border.activeSelf && !gun.gunInUse && gun.playDissolve && !timer.running);
        // Firing the event is expected to save the current settings, including the 0.3 sound
        // volume, to settings.xml.
        Assert.Contains("<value>0.3</value>", File.ReadAllText(Application.persistentDataPath + "/settings.xml"));
        Assert.True(near.dead && !far.dead && far.puppet);
        Engine.Run(1.1f);
        // At 1.1 seconds the one-second dialog delay has passed, but the door's 1.5-second delay
        // has not.
        Assert.True(ev.dialogTrigger.dialogueStarted && !door.activated);
        Assert.Equal(camTarget, follow.target);
        // At 2.1 seconds the door has opened and the rig is following the new shot target.
        Engine.Run(1f);
        Assert.True(door.activated);
        Assert.Equal(ev.newCameraTarget, follow.target);
        Engine.Run(1f);
        Assert.True(ev.returning && pc.disableControls);
        Assert.Equal(camTarget, follow.target);
        // Three seconds later controls, immunity and borders are restored, the timer restarts and
        // the backpack is given. The trigger collider is also turned off, so the event cannot fire
        // again.
        Engine.Run(3f);
        Assert.False(pc.disableControls || pc.immunity || pc.cinematicEvent || border.activeSelf);
        Assert.True(timer.running && pc.hasBackpack && !ev.returning);
        Assert.False(ev.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void PlayAtStartSkipsACheckPointLoadAndAnEventPlaysOnceOnlyWhenActive()
    {
        Level();
        // A playAtStart event is expected not to play while a checkpoint is being loaded.
        checkPoint.LoadCheckPoint = true;
        var skipped = Event();
        skipped.playAtStart = true;
        Engine.Run(1f);
        skipped.gameObject.SetActive(false);
        // Calling Activate on an inactive event does nothing.
        skipped.Activate();
        Assert.False(skipped.activated || pc.disableControls);
        checkPoint.LoadCheckPoint = false;
        var ev = Event();
        ev.playAtStart = true;
        // The playAtStart event begins between 0.4 and 0.6 seconds in.
        Engine.Run(0.4f);
        Assert.False(ev.activated);
        Engine.Run(0.2f);
        Assert.True(ev.activated && pc.disableControls);
        ev.DeActivate();
        // After DeActivate, controls stay disabled for between 0.9 and 1.1 seconds.
        Engine.Run(0.9f);
        Assert.True(pc.disableControls);
        Engine.Run(0.2f);
        Assert.False(pc.disableControls);
        // A second Activate after the event has played changes nothing, so the event plays only
        // once.
        ev.Activate();
        Assert.False(pc.disableControls);
    }

    [Fact]
    public void ElectricTargetShocksAndHitsEnemyPlayerBombOrSwitch()
    {
        Level();
        var enemy = Enemy(5);
        var bomb = Add<ElectricBomb>("bomb");
        bomb.tag = "Special";
        var sw = new GameObject("switch");
        var act = Add<Activate>("act");
        act.transform.parent = sw.transform;
        // There is one target under each kind of parent: enemy, player, bomb, and a switch holding
        // an Activate child. Only the player target's damage is set, to 30.
        var targets = new[] { Target(enemy.gameObject), Target(player), Target(bomb.gameObject), Target(sw) };
        targets[1].damageAmount = 30;
        // Lets the components start before any effect is triggered.
        Engine.Frame();
        foreach (var t in targets) t.StartEffect();
        Engine.Run(0.2f);
        // Starting the effect should set the enemy animator's State to 4, shock the player with a
        // drain speed of 115, and turn the beam on.
        Assert.Equal(4, enemy.GetComponent<Animator>().GetInteger("State"));
        Assert.True(pc.shocked && targets[0].GetComponent<LineRenderer>().enabled);
        Assert.Equal(115f, pc.batterDrainSpeed);
        foreach (var t in targets) t.DealDamage();
        Assert.Equal(5f, enemy.damageDealt);
        // The battery starts at 100, so 30 damage leaves 70. The enemy takes the default 5.
        Assert.Equal(70f, pc.battery);
        // Dealing damage ends the shock, charges the bomb, activates the switch and deactivates
        // the switch's target.
        Assert.True(!pc.shocked && bomb.Charged && act.activated && !targets[3].gameObject.activeSelf);
        Assert.False(targets[0].GetComponent<LineRenderer>().enabled);
        targets[1].StartEffect();
        Engine.Run(0.2f);
        // DisableEffect alone, without dealing damage, ends both the shock and the beam.
        targets[1].DisableEffect();
        Assert.False(pc.shocked || targets[1].GetComponent<LineRenderer>().enabled);
    }

    [Fact]
    public void ShocksKillOnlyAtHealthSpareTheImmuneAndEndADeadPlayersTarget()
    {
        Level();
        var enemy = Enemy(5);
        enemy.health = 10;
        var onEnemy = Target(enemy.gameObject);
        var onPlayer = Target(player);
        onPlayer.damageAmount = 100;
        var inert = Target(enemy.gameObject);
        // With nullParent set, this target deals no damage to the enemy it sits under.
        inert.nullParent = true;
        Engine.Frame();
        inert.DealDamage();
        Assert.Equal(0f, enemy.damageDealt);
        onEnemy.DealDamage();
        Assert.False(enemy.dead);
        // At the default 5 per hit, the second hit brings damage to 10, which equals health, so
        // the enemy dies.
        onEnemy.DealDamage();
        Assert.True(enemy.dead);
        pc.immunity = true;
        // An immune player loses no battery, and the target stays active.
        onPlayer.DealDamage();
        Assert.Equal(100f, pc.battery);
        Assert.True(onPlayer.gameObject.activeSelf);
        pc.immunity = false;
        // 100 damage on a full battery kills the player and deactivates the target.
        onPlayer.DealDamage();
        Assert.True(pc.playerKilled && !onPlayer.gameObject.activeSelf);
    }

    [Fact]
    public void EnergyMeterDrainsBoostsAndReturns()
    {
        Level();
        var shieldObj = new GameObject("shield");
        shield.shieldObject = shieldObj;
        shield.shieldAnim = shieldObj.AddComponent<Animation>();
        shield.shieldAnim.AddClip(new AnimationClip { length = 1f }, "ShieldHit");
        var meter = Add<EnergyMeter>("meter");
        meter.shieldEnergyMax = 100;
        meter.shieldCurrentEnergy = 90;
        meter.currentDepleteSpeed = 100;
        Engine.Frame();
        meter.boostValue = 50;
        // 90 plus 50 is capped at the maximum of 100.
        meter.BoostShield();
        Assert.Equal(100f, meter.shieldCurrentEnergy);
        meter.boostValue = -10;
        meter.disableEffect = true;
        // With disableEffect set, the loss still applies but the ShieldHit animation does not
        // play.
        meter.BoostShield();
        Assert.False(shield.shieldAnim.IsPlaying("ShieldHit"));
        meter.boostValue = -10;
        meter.BoostShield();
        Assert.True(shield.shieldAnim.IsPlaying("ShieldHit"));
        // Two boosts of -10 from 100 leave 80.
        Assert.Equal(80f, meter.shieldCurrentEnergy);
        meter.electricDrain = true;
        Engine.Run(0.4f);
        // Draining at 100 per second for 0.4 seconds takes 80 down to about 40.
        Assert.InRange(meter.shieldCurrentEnergy, 39f, 41f);
        Assert.True(shield.shieldElectricEffect && shieldObj.activeSelf);
        Engine.Run(0.5f);
        // Half a second later the drain has ended, the electric effect is off and the shield
        // object is hidden.
        Assert.False(meter.electricDrain || shield.shieldElectricEffect || shieldObj.activeSelf);
        meter.electricDrain = true;
        meter.currentDepleteSpeed = 7;
        meter.ReturnDrainValue();
        Assert.False(meter.electricDrain);
        // ReturnDrainValue restores the deplete speed to the 100 set earlier, not the 7 just
        // written.
        Assert.Equal(100f, meter.currentDepleteSpeed);
        meter.ReturnDrainValueFX();
        Engine.Frame();
        Assert.True(shieldObj.activeSelf);
        meter.boostValue = -200;
        meter.BoostShield();
        Engine.Frame();
        // A -200 boost stops at 0 and hides the shield. The later +40 starts from 0 and shows the
        // shield again.
        Assert.Equal(0f, meter.shieldCurrentEnergy);
        Assert.False(shieldObj.activeSelf);
        meter.boostValue = 40;
        meter.BoostShield();
        Engine.Frame();
        Assert.Equal(40f, meter.shieldCurrentEnergy);
        Assert.True(shieldObj.activeSelf);
    }

    /// <summary>
    /// Builds the level plus the HUD tip box, text and icon, and a TipController that knows three
    /// tip IDs.
    /// </summary>
    TipController Tips()
    {
        Level();
        hud.tipBox = new GameObject("tipBox");
        hud.tipText = hud.gameObject.AddComponent<Text>();
        hud.tipIcon = hud.gameObject.AddComponent<Image>();
        var tips = Add<TipController>("tips");
        tips.tipID = new[] { "move", "shield", "gravgun" };
        return tips;
    }

    [Fact]
    public void TipControllerShowsTipsOnTheHudAndPanelsAndHidesThem()
    {
        var tips = Tips();
        UITrackPanel a = Add<UITrackPanel>("a"), b = Add<UITrackPanel>("b");
        Engine.Frame();
        tips.ShowTip("move", a.gameObject, true);
        Engine.Frame();
        Assert.Equal("Tap the floor to walk there.", hud.tipText.text);
        Assert.Equal("tut_move", hud.tipIcon.sprite.name);
        Assert.True(hud.tipBox.activeSelf && a.shown && a.onTop);
        // elevator is not one of the tip IDs, so the call is ignored and panel a stays shown.
        tips.ShowTip("elevator", a.gameObject, true);
        Engine.Frame();
        Assert.True(a.shown);
        tips.ShowTip("shield", b.gameObject, false);
        // The unknown ID nope is also ignored. The shield tip on panel b remains, and panel a is
        // hidden.
        tips.ShowTip("nope", a.gameObject, true);
        Engine.Frame();
        Assert.Equal("Your shield drains near electricity.", hud.tipText.text);
        Assert.True(b.shown && !a.shown);
        // HideTip closes the HUD box at once, but the panel only hides between 0.1 and 0.22
        // seconds later.
        tips.HideTip();
        Assert.False(hud.tipBox.activeSelf);
        Engine.Run(0.1f);
        Assert.True(b.shown);
        Engine.Run(0.12f);
        Assert.False(b.shown);
        tips.ShowTip("move", a.gameObject, true);
        // RemoteHide hides the panel after that delay but leaves the HUD box open.
        tips.RemoteHide();
        Engine.Run(0.22f);
        Assert.True(hud.tipBox.activeSelf && !a.shown);
        tips.ShowTip("gravgun", a.gameObject, true);
        Assert.Equal("Hold on a crate to lift it.", hud.tipText.text);
        // The gravgun tip shows its text with the icon turned off.
        Assert.False(hud.tipIcon.enabled);
    }

    [Fact]
    public void TestLanguageOverridesTheDeviceLanguage()
    {
        // This is set before Level so the controller sees French as the device language.
        // testLanguage EN then forces English text.
        Application.systemLanguage = SystemLanguage.French;
        var tips = Tips();
        tips.testLanguage = "EN";
        var panel = Add<UITrackPanel>("panel");
        Engine.Frame();
        tips.ShowTip("move", panel.gameObject, true);
        Assert.Equal("Tap the floor to walk there.", hud.tipText.text);
    }
}
