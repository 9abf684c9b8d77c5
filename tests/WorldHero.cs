// The hero in a zone: walk and look, crouch, steps, taps, doors, deaths, wake-up, exit.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandIn;
using Xunit;

// Small shared helpers of the World tests: touches, taps, trigger boxes, the sounds played.
public static class W
{
    /// <summary>
    /// Builds a single-finger Touch for the Host. fingerId is fixed at 0, so a Began, Moved and
    /// Ended built here all read as one finger's gesture. The default 512, 288 is the point every
    /// helper tap starts from unless a test passes another.
    /// </summary>
    public static Touch T(TouchPhase p, float x = 512, float y = 288, float dx = 0, float dy = 0)
    {
        return new Touch { fingerId = 0, phase = p, position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy) };
    }

    /// <summary>
    /// Presses at (x, y) and lifts at (x2, y2), with a frame after each. A release point different
    /// from the press turns the tap into a drag, as in the tap test, which releases at x 200 and
    /// expects no event from it.
    /// </summary>
    public static void Tap(float x = 512, float y = 288, float x2 = 512, float y2 = 288)
    {
        Host.SetTouches(T(TouchPhase.Began, x, y));
        Host.Frame();
        Host.SetTouches(T(TouchPhase.Ended, x2, y2));
        Host.Frame();
        // Setting no touches afterwards keeps the Ended touch from still being set when the caller
        // runs more frames.
        Host.SetTouches();
    }

    /// <summary>A box collider (a trigger unless solid) with that tag, centred at pos.</summary>
    public static GameObject Box(string name, string tag, Vector3 pos, bool trigger = true, float size = 1)
    {
        GameObject g = new GameObject(name);
        g.tag = tag;
        g.transform.position = pos;
        BoxCollider b = g.AddComponent<BoxCollider>();
        // The size is one edge of a cube around pos, because the collider centre stays at zero:
        // size 2 at z 5 spans z 4 to 6, while size 0.1 at z 10 is a thin slab.
        b.size = Vector3.one * size;
        b.isTrigger = trigger;
        return g;
    }

    /// <summary>The hero steps to pos (x, z on the floor) and a few physics steps run.</summary>
    public static void Go(float x, float z)
    {
        // The position is written directly, so the hero is placed at the spot rather than walked
        // there. Tests rely on touching only the box at the destination: in the door test, going
        // to z 8 and back to 0 fires nothing.
        Zone.Hero.transform.position = new Vector3(x, 0.5f, z);
        Host.Frame(3);
    }

    public static List<int> Sounds()
    {
        // Each one-shot clip name loses its first character and the rest is parsed as an int, so a
        // one-letter prefix followed by 12 yields 12; a remainder that is not an integer throws
        // FormatException. Results run source by source, so tests that compare several ids sort
        // them first.
        return SoundManager.Instance.GetComponents<AudioSource>().SelectMany(a => a.PlayedOneShots).Select(c => int.Parse(c.name.Substring(1))).ToList();
    }

    public static void ClearSounds()
    {
        // Empties every recorded one-shot list, so a later Sounds call reports only what played
        // after this point.
        foreach (AudioSource a in SoundManager.Instance.GetComponents<AudioSource>()) a.PlayedOneShots.Clear();
    }

    public static List<string> Listen(params string[] names)
    {
        List<string> got = new List<string>();
        // Each handler stores its first argument, which the tap test expects to be the event name.
        // Handlers are never removed here, but TestBase.Restart clears the EventManager
        // dictionary, so listeners added before a Restart no longer fire.
        foreach (string n in names) EventManager.StartListening(n, (s, h) => got.Add(s));
        return got;
    }
}

/// <summary>
/// Every fact begins from the restart done by TestBase's constructor and then enters play through
/// Zone.Start. Facts that need a fresh launch call Restart on the same PlayerPrefs file.
/// </summary>
public class WorldHeroTests : TestBase
{
    /// <summary>
    /// GameObject.Find returns null for a missing or inactive object, and reading transform then
    /// throws NullReferenceException, so this fails loudly if the named rig is not active.
    /// </summary>
    static Transform Rig(string n) { return GameObject.Find(n).transform; }

    [Fact]
    public void WalkAndLook()
    {
        Zone.Start();
        Rigidbody rb = Zone.Hero.GetComponent<Rigidbody>();
        Host.Seconds(0.5f);
        // Full forward input is expected to give a velocity of exactly 3 along z, and the joystick
        // pushed fully left gives 3 along minus x, so each input maps one unit to a speed of 3.
        Host.SetAxis("Vertical", 1);
        Host.Frame(3);
        Assert.Equal(new Vector3(0, 0, 3), rb.velocity);
        // The axis is zeroed here and the joystick is reset later, so each velocity check sees
        // only one input.
        Host.SetAxis("Vertical", 0);
        Object.FindObjectOfType<FixedJoystick>().Drag(new Vector2(-1, 0));
        Host.Frame(3);
        Assert.Equal(new Vector3(-3, 0, 0), rb.velocity);
        Object.FindObjectOfType<FixedJoystick>().reset();

        Host.SetTouches(W.T(TouchPhase.Began));
        Host.Frame();
        for (int i = 0; i < 20; i++)
        {
            // Twenty moves of dx 30 and dy -200 push the pitch well past its limit. The expected
            // 60 degrees shows that it is clamped there, while the yaw only has to pass 45.
            Host.SetTouches(W.T(TouchPhase.Moved, 512, 288, 30, -200));
            Host.Frame();
        }
        Assert.Equal(60f, Rig("rotateContX").eulerAngles.x, 1);
        Assert.True(Rig("rotateContY").eulerAngles.y > 45f);
        Host.SetTouches(W.T(TouchPhase.Moved, 512, 288, 0, 2000));
        Host.Frame(30);
        // A large positive dy held for 30 frames drives the pitch to the other limit. eulerAngles
        // reports angles from 0 to 360, so 300 here means minus 60.
        Assert.Equal(300f, Rig("rotateContX").eulerAngles.x, 1);
    }

    [Fact]
    public void TouchOverUiTurnsNothingAndAirborneKeepsMotion()
    {
        Zone.Start();
        // With the pointer over UI, the touch must claim no finger (fingerIdMove stays -1), and
        // the yaw stays at 0 after a 300 by 300 drag.
        Host.PointerOverUI = true;
        Host.SetTouches(W.T(TouchPhase.Began));
        Host.Frame();
        Host.SetTouches(W.T(TouchPhase.Moved, 512, 288, 300, 300));
        Host.Frame(5);
        Assert.Equal(-1, Zone.Loc.GetComponent<LocationController2>().fingerIdMove);
        Assert.Equal(0f, Rig("rotateContY").eulerAngles.y, 2);

        // Hiding the floor and running two frames leaves the hero ungrounded before any input
        // arrives. Forward input then must not add z velocity while he is airborne.
        GameObject.Find("floor").SetActive(false);
        Host.Frame(2);
        Host.SetAxis("Vertical", 1);
        Host.Frame(3);
        Assert.False(Zone.Hero.isGrounded);
        Assert.Equal(0f, Zone.Hero.GetComponent<Rigidbody>().velocity.z, 3);
    }

    [Fact]
    public void CrouchAndStandButNotUnderALowCeiling()
    {
        Zone.Start();
        CapsuleCollider cap = Zone.Hero.GetComponent<CapsuleCollider>();
        InventoryManager inv = InventoryManager.Instance;
        // One press crouches the hero. The capsule halves from 1.8 to 0.9 and its centre moves
        // from 0.4 to -0.05, so its bottom stays at -0.5 in both cases (0.4 - 0.9 and -0.05 -
        // 0.45). The rig drops from 1.3 to 0.7 and forward speed falls from 3 to 2.5.
        inv.upDownPressed();
        Host.Frame(10);
        Assert.Equal(0.7f, Rig("sitUpCont").localPosition.y, 3);
        Assert.Equal(0.9f, cap.height, 3);
        Assert.Equal(-0.05f, cap.center.y, 3);
        Assert.True(inv.upBtnSkinGO.activeSelf && !inv.downBtnSkinGO.activeSelf);
        Host.SetAxis("Vertical", 1);
        Host.Frame(3);
        Assert.Equal(2.5f, Zone.Hero.GetComponent<Rigidbody>().velocity.z, 3);
        Host.SetAxis("Vertical", 0);

        // The 2 m sitUp trigger spans z 4 to 6, so standing at z 5 puts the crouched hero under
        // it. There, both buttons must be hidden and a press must leave the height at 0.9.
        W.Box("ceiling", "sitUp", new Vector3(0, 0.5f, 5), true, 2);
        W.Go(0, 5);
        Assert.False(inv.upBtnSkinGO.activeSelf || inv.downBtnSkinGO.activeSelf);
        inv.upDownPressed();
        Host.Frame(10);
        Assert.Equal(0.9f, cap.height, 3);
        // Leaving the box lets the next press stand the hero back up to the starting numbers and
        // swap the buttons back.
        W.Go(0, 0);
        inv.upDownPressed();
        Host.Frame(10);
        Assert.Equal(1.3f, Rig("sitUpCont").localPosition.y, 3);
        Assert.Equal(1.8f, cap.height, 3);
        Assert.Equal(0.4f, cap.center.y, 3);
        Assert.True(inv.downBtnSkinGO.activeSelf && !inv.upBtnSkinGO.activeSelf);
    }

    [Fact]
    public void StepSoundsByFloor()
    {
        Zone.Start();
        Host.Seconds(0.5f);
        GameObject step = Object.FindObjectOfType<HeroGoAnimatorScript>().gameObject;
        // Retags the floor and runs a frame before clearing sounds and sending twelve step
        // messages, so the count covers only those steps. Each floor tag is expected to pick its
        // ids from its own range of four.
        List<int> Steps(string tag)
        {
            GameObject.Find("floor").tag = tag;
            Host.Frame();
            W.ClearSounds();
            // SendMessage calls playStepSound on every component of that object that defines it.
            for (int i = 0; i < 12; i++) step.SendMessage("playStepSound");
            return W.Sounds();
        }
        Assert.Equal(12, Steps("floorDerev").Count(s => s >= 5 && s <= 8));
        Assert.Equal(12, Steps("floorVent").Count(s => s >= 27 && s <= 30));
        Assert.Equal(12, Steps("Untagged").Count(s => s >= 1 && s <= 4));
        // Every source that played a step is expected to be at volume 0.2.
        Assert.All(SoundManager.Instance.GetComponents<AudioSource>().Where(a => a.PlayedOneShots.Count > 0), a => Assert.Equal(0.2f, a.volume, 3));
        // With the floor inactive, a step must play nothing.
        GameObject.Find("floor").SetActive(false);
        Host.Frame();
        W.ClearSounds();
        step.SendMessage("playStepSound");
        Assert.Empty(W.Sounds());
    }

    [Fact]
    public void TapPressesTheObjectWithin3m()
    {
        Zone.Start();
        Vector3 eye = GameObject.Find("MainCameraHero").transform.position;
        // The solid lever sits 2 m ahead of the eye and the far box 1.25 m to its left. At size 1
        // the lever spans 0.5 either side of the eye line and the far box starts 0.75 left of it,
        // so only the lever is expected to fire.
        GameObject near = W.Box("lever", "Untagged", eye + new Vector3(0, 0, 2), false);
        W.Box("far", "Untagged", eye + new Vector3(-1.25f, 0, 2), false);
        List<string> got = W.Listen("lever", "far");
        W.Tap();
        Assert.Equal(new[] { "lever" }, got);
        // A box on the ignoreNavMesh layer 1 m ahead must not block the tap: the lever still
        // fires, making two events.
        W.Box("glass", "Untagged", eye + new Vector3(0, 0, 1), false).layer = LayerMask.NameToLayer("ignoreNavMesh");
        W.Tap();
        Assert.Equal(2, got.Count);

        // None of the following may add an event: a release 312 pixels from the press, the lever
        // moved to 4 m (past the 3 m in the test name), a tap over UI, and a press that moves away
        // before it ends.
        W.Tap(512, 288, 200, 288);
        near.transform.position = eye + new Vector3(0, 0, 4);
        W.Tap();
        near.transform.position = Rig("MainCameraHero").position + new Vector3(0, 0, 2);
        Host.PointerOverUI = true;
        W.Tap();
        Host.PointerOverUI = false;
        Host.SetTouches(W.T(TouchPhase.Began));
        Host.Frame();
        Host.SetTouches(W.T(TouchPhase.Moved, 200, 288));
        Host.Frame();
        Host.SetTouches(W.T(TouchPhase.Ended));
        Host.Frame();
        Assert.Equal(2, got.Count);
    }

    [Fact]
    public void PassingADoorRecordsItAndTheZone()
    {
        Zone.Start();
        // The door is a thin solid slab at z 10, with a DoorR trigger at z 8 and a DoorL trigger
        // at z 12. SetParent with worldPositionStays true keeps those positions while making both
        // triggers children of the door.
        doorTrigger door = W.Box("door", "Untagged", new Vector3(0, 0.5f, 10), false, 0.1f).AddComponent<doorTrigger>();
        door.doorInd = 3;
        door.changeCurrZoneLeft = 2;
        door.changeCurrZoneRight = -2;
        W.Box("R", "DoorR", new Vector3(0, 0.5f, 8), true, 1.5f).transform.SetParent(door.transform, true);
        W.Box("L", "DoorL", new Vector3(0, 0.5f, 12), true, 1.5f).transform.SetParent(door.transform, true);
        List<string> got = W.Listen(MyEventsNames.HERO_PASS_THE_DOOR);
        // Standing on the R side and returning to z 0 fires nothing. The first event comes on
        // reaching the L side, recording the door, direction 1 and the left zone index 2.
        W.Go(0, 8);
        W.Go(0, 0);
        Assert.Empty(got);
        W.Go(0, 12);
        Assert.Single(got);
        Assert.Same(door, Zone.Hero.doorTriggerHeroEntry);
        Assert.Equal(1, Zone.Hero.doorHeroEntryDirection);
        Assert.Equal(2, Zone.Hero.GetComponent<ZoneIndScript>().currZoneInd);
        // Going back onto the R side fires a second event with direction 2, while the zone index
        // is still expected to be 2.
        W.Go(0, 0);
        W.Go(0, 8);
        Assert.Equal(2, got.Count);
        Assert.Equal(2, Zone.Hero.doorHeroEntryDirection);
        Assert.Equal(2, Zone.Hero.GetComponent<ZoneIndScript>().currZoneInd);
    }

    [Fact]
    public void FireKillsThenContinueWakesUpAtSpawn()
    {
        Zone.Start();
        // A fire death is expected to set isAlive false and control mode 0, fire HERO_IS_DEAD
        // once, play HERO_ZARIL and report Hero_killed_Fire.
        List<string> dead = W.Listen(MyEventsNames.HERO_IS_DEAD);
        W.Box("fire", "fireKillTag", new Vector3(0, 0.5f, 6));
        W.ClearSounds();
        W.Go(0, 6);
        Assert.False(Zone.Hero.isAlive);
        Assert.Equal(0, Zone.Loc.currControlMode);
        Assert.Single(dead);
        Assert.Contains((int)SoundsIDenum.HERO_ZARIL, W.Sounds());
        Assert.Contains(Host.AnalyticsEvents, e => e.name == "Hero_killed_Fire");
        // After 2.1 s the death camera exists and the hero camera is gone; Assert.False on a
        // GameObject uses Unity's bool conversion, which is false for null. After 3 more seconds
        // the menu and the alarm appear.
        Host.Seconds(2.1f);
        Assert.NotNull(Object.FindObjectOfType<CameraAnimDeadScript>());
        Assert.False(GameObject.Find("MainCameraHero"));
        Host.Seconds(3);
        Assert.Contains("menuYouDead", MainScene.Show());
        Assert.Contains((int)SoundsIDenum.HERO_DEAD_ALARM, W.Sounds());

        Assert.True(InventoryManager.Instance.isPaused);
        // Continuing must spend exactly one life, fire CONTINUE_GAME_AFTER_DEAD once, hide the
        // menu and unpause. The start camera replaces the death camera and control stays at 0
        // until WakeUp, after which the hero is alive at z 0 in mode 1.
        int lives = PlayFabManager.Instance.livesCount;
        List<string> cont = W.Listen(MyEventsNames.CONTINUE_GAME_AFTER_DEAD);
        MainScene.Press("MenuMain.pressedMenuYouDeadContinueGame");
        Assert.Equal(lives - 1, PlayFabManager.Instance.livesCount);
        Assert.Single(cont);
        Assert.DoesNotContain("menuYouDead", MainScene.Show());
        Assert.False(InventoryManager.Instance.isPaused);
        Assert.Null(Object.FindObjectOfType<CameraAnimDeadScript>());
        Assert.NotNull(Object.FindObjectOfType<CamearaAnimStart>());
        Assert.Equal(0, Zone.Loc.currControlMode);
        Zone.WakeUp();
        Assert.True(Zone.Hero.isAlive);
        Assert.Equal(1, Zone.Loc.currControlMode);
        Assert.True(GameObject.Find("MainCameraHero").GetComponent<Camera>().enabled);
        Assert.Equal(0f, Zone.Hero.transform.position.z, 1);
        Assert.Null(Object.FindObjectOfType<CamearaAnimStart>());
    }

    [Fact]
    public void SpikesPlatformAndFallKillEachTheirWay()
    {
        (string tag, string ev, float cam)[] ways = { ("kolyaKillTag", "Kolya", 7.5f), ("platformaKillTag", "Platforma", 0), ("herostartPadaetKolya", "Upal", 0) };
        foreach (var w in ways)
        {
            // Each way needs its own launch because the hero stays dead after the previous trap;
            // Restart reuses the same PlayerPrefs file.
            Restart();
            Zone.Start();
            W.Box("trap", w.tag, new Vector3(0, 0.5f, 6));
            W.Go(0, 6);
            Assert.False(Zone.Hero.isAlive);
            Assert.Contains(Host.AnalyticsEvents, e => e.name == "Hero_killed_" + w.ev);
            // When cam is positive, the death camera must still be absent after 7 s and present
            // after 11 s in total. Otherwise it is present after 0.1 s, and the menu follows by
            // 6.1 s.
            Host.Seconds(w.cam > 0 ? 7f : 0.1f);
            Assert.Equal(w.cam == 0, Object.FindObjectOfType<CameraAnimDeadScript>() != null);
            Host.Seconds(w.cam > 0 ? 4f : 6f);
            Assert.NotNull(Object.FindObjectOfType<CameraAnimDeadScript>());
            Assert.Contains("menuYouDead", MainScene.Show());
        }
        // After the loop the death camera belongs to the last way, the fall. A sphere collider and
        // a kinematic rigidbody let it raise trigger events. It enters the heroUpalKolya box,
        // leaves 5 m up and comes back, yet Assert.Single with a value requires id 66 exactly once
        // among whatever else played.
        CameraAnimDeadScript c = Object.FindObjectOfType<CameraAnimDeadScript>();
        c.gameObject.AddComponent<SphereCollider>();
        c.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        W.ClearSounds();
        W.Box("kolya", "heroUpalKolya", c.transform.position);
        Host.Frame(3);
        c.transform.position += Vector3.up * 5;
        Host.Frame(3);
        c.transform.position -= Vector3.up * 5;
        Host.Frame(3);
        Assert.Single(W.Sounds(), 66);
    }

    [Fact]
    public void ExitEndsTheGameInTheHouseAndBackOpensTheMenu()
    {
        // The third argument 2 matches the difficulty 2 expected in both the achievement id and
        // the report, and one enemieKilled call gives an enemieKillCount of 1.
        Zone.Start(0, 0, 2);
        GameSettings.Instance.enemieKilled();
        W.Box("exit", "exitTrigger", new Vector3(0, 0.5f, 6));
        W.Go(0, 6);
        // One extra frame after touching the exit is expected to leave House as the active scene,
        // with the final panel at intPar 1 and the finish music playing.
        Host.Frame();
        MenuMain m = MenuMain.Instance;
        Assert.Equal("House", SceneManager.GetActiveScene().name);
        Assert.Equal(1, m.finalPanelGO.GetComponent<Animator>().GetInteger("intPar"));
        Assert.Equal("musicFinishScene", m.audioSource.clip.name);
        Assert.Contains(("ACHIEVEMENT_ID_DIFFICULTY_2", 100.0), Host.AchievementReports);
        var e = Host.AnalyticsEvents.Single(x => x.name == "Game_Complete").data;
        // The report values are compared as boxed ints, so a long or a string stored under these
        // keys would not match.
        Assert.Equal(new object[] { 2, 0, 1 }, new[] { "difficulty", "enemieType", "enemieKillCount" }.Select(k => e[k]));
        // Going back must load sceneMain, set the final panel to 2 and the menu to 1, switch to
        // the menu music and log no exception on the Host.
        m.backFromFinishScene();
        Host.Frame();
        Assert.Equal("sceneMain", SceneManager.GetActiveScene().name);
        Assert.Equal(new[] { 2, 1 }, new[] { m.finalPanelGO, m.gameObject }.Select(g => g.GetComponent<Animator>().GetInteger("intPar")));
        Assert.Equal("musicMenu", m.audioSource.clip.name);
        Assert.Empty(Host.Exceptions);
    }
}
