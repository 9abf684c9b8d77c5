// Enemies: the enemy built as its prefab holds it, its EnemieData for the difficulty, on the zone.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityStandIn;
using Xunit;
using T = GameSettings.GameStateEnemieType;

/// <summary>
/// Enemy tests: each starts a game in slot 0 through Zone.Start, builds the level in its setup
/// callback, steps simulated time with Host.Seconds or Host.Frame, and asserts on enemy, menu and
/// saved state; every test ends by asserting that Host.Exceptions stayed empty.
/// </summary>
public class EnemJobs : TestBase
{
    /// <summary>
    /// Flags for the non-public instance fields written by reflection below: navMeshAgent on
    /// EnemieScript and the two move-point arrays on LocationScript1.
    /// </summary>
    static readonly BindingFlags P = BindingFlags.NonPublic | BindingFlags.Instance;
    /// <summary>
    /// Shared by every test in the class and overwritten by each Level call, so pts[3] or pts[4]
    /// always means the points of the level built most recently; tests compare e.targetToMove
    /// against these transforms by reference.
    /// </summary>
    static Transform[] pts;

    // The enemy prefab: body and hit colliders, kinematic body, agent (off until its start), Animator, sounds, hodit script.
    static GameObject Prefab(T t, Action<EnemieData> tune)
    {
        // The name is "enemie" plus the enum name, for example "enemievenom"; spawned copies then
        // carry the "(Clone)" suffix that the spawn and respawn tests match, such as
        // "enemievenom(Clone)".
        GameObject p = Host.Prefab("enemie" + t);
        p.layer = 9;
        // A kinematic body is not moved by forces or collisions, so only the agent and the game
        // code place the enemy.
        p.AddComponent<Rigidbody>().isKinematic = true;
        NavMeshAgent a = p.AddComponent<NavMeshAgent>();
        // Left disabled here; the patrol test expects it enabled about 14 s into the game, and the
        // spike test expects it disabled again.
        a.enabled = false;
        BoxCollider body = p.AddComponent<BoxCollider>();
        // The body spans 0.6 × 1.8 × 0.6; with the centre at y 0.9 it runs from y 0 to y 1.8,
        // standing on the ground.
        body.size = new Vector3(0.6f, 1.8f, 0.6f);
        body.center = new Vector3(0, 0.9f, 0);
        p.AddComponent<ZoneIndScript>();
        EnemieScript e = p.AddComponent<EnemieScript>();
        // The field is private, so it is set by reflection; if it were renamed, GetField would
        // return null and SetValue would throw a NullReferenceException while the prefab is built.
        typeof(EnemieScript).GetField("navMeshAgent", P).SetValue(e, a);
        e.animator = p.AddComponent<Animator>();
        e.audioSorse = p.AddComponent<AudioSource>();
        e.colMain = body;
        e.offset = new Vector3(0, 1.5f, 0);
        // GetFields with no flags returns public fields only, and each public AudioClip field gets
        // an asset named after the field, so Played can look a clip up by its field name, such as
        // "startHuntAudioClip" or "doorIsLockMetalAudioClip".
        foreach (FieldInfo f in typeof(EnemieScript).GetFields().Where(f => f.FieldType == typeof(AudioClip))) f.SetValue(e, Host.Asset<AudioClip>(f.Name));
        // A separate child holds the narrower hit collider and its tag; the collider is 0.4 × 1.6
        // × 0.4 on the body's centre, so it sits inside the 0.6-wide body box.
        GameObject hit = Zone.Go("hitCol", p);
        hit.layer = 10;
        hit.tag = "hitEnemieTag";
        e.colArrow = hit.AddComponent<BoxCollider>();
        ((BoxCollider)e.colArrow).size = new Vector3(0.4f, 1.6f, 0.4f);
        ((BoxCollider)e.colArrow).center = body.center;
        // mainParent points back to the prefab root; the spike test calls hitToMe on this
        // component to hit the enemy directly.
        hit.AddComponent<ArrowHitEnemie>().mainParent = p;
        GameObject hodit = Zone.Go("hodit", p);
        hodit.AddComponent<AudioSource>();
        // dementor gets the dementor script, venom the venom script, and every other type, shiva
        // included, the shiva script; the cast on the venom branch gives both conditionals the
        // common base type EnemiHoditBasicScript, without which the expression would not compile.
        e.enemieHoditBehaviour = t == T.dementor ? hodit.AddComponent<DementorHoditScript>() : t == T.venom ? (EnemiHoditBasicScript)hodit.AddComponent<VenomHoditScript>() : hodit.AddComponent<ShivaHoditScript>();
        Host.Fill(e.enemieHoditBehaviour);
        // There is one data asset per monster type; type is written before tune runs, so a tune
        // callback can branch on d.type, as the noise test does when it gives venom a reach of 1
        // and the others 100.
        e.data = Host.Asset<EnemieData>("enemieData" + t);
        e.data.type = t;
        // tune runs once per prefab, so three times per Level call, and it edits the
        // per-difficulty arrays by index: [0] for difficulty 0, [1] for difficulty 1.
        if (tune != null) tune(e.data);
        e.pointIndZone = new int[3];
        // The body left after a kill; its copies are named "enemieDead(Clone)", and the fire test
        // reads their Animator through Par, which is why an Animator is added next to the fade
        // script.
        e.transparentDeadPrefab = Host.Prefab("enemieDead");
        e.transparentDeadPrefab.AddComponent<EnemieDeadTransparentFade>().animator = e.transparentDeadPrefab.AddComponent<Animator>();
        return p;
    }

    // A trigger box (layer Ignore Raycast, zone 1) with that tag, size x 3 x sz.
    static GameObject Box(string tag, Vector3 pos, GameObject parent = null, float size = 1, float sz = 0)
    {
        // Zone.Go names the object after the tag, so GameObject.Find and the trigger code see the
        // same string.
        GameObject g = Zone.Go(tag, parent);
        g.tag = tag;
        g.layer = 2;
        g.transform.position = pos;
        BoxCollider b = g.AddComponent<BoxCollider>();
        b.isTrigger = true;
        // sz of zero or less means a square footprint: Box(tag, pos) gives 1 × 3 × 1 and Box(tag,
        // pos, null, 3) gives 3 × 3 × 3, while a door side with w 30 and sz 1 gives a 30 × 3 × 1
        // wall across x.
        b.size = new Vector3(size, 3, sz > 0 ? sz : size);
        g.AddComponent<ZoneIndScript>();
        return g;
    }

    // The level: spawn at (10,0,-10), start point (10,0,-5), move points 0..4 (0, 1 main, leading to 2, 3; 4 a door's fallback).
    static void Level(LocationScript1 loc, Action<EnemieData> tune)
    {
        // Each prefab is built with the same tune callback, so the three types' data all get the
        // same edit.
        loc.enemiePrefabDementor = Prefab(T.dementor, tune);
        loc.enemiePrefabVenom = Prefab(T.venom, tune);
        loc.enemiePrefabShiva = Prefab(T.shiva, tune);
        loc.enemieSpawnPositionGO = Zone.Go("enemieSpawn", loc.gameObject);
        loc.enemieSpawnPositionGO.transform.position = new Vector3(10, 0, -10);
        loc.enemieStartMovePointGO = Box("enemieStartMovePoint", new Vector3(10, 0, -5)).transform;
        // Index order matters: tests name points by index, such as pts[4] as a door's fallback and
        // pts[3] as the hunt target past door 5.
        Vector3[] at = { new Vector3(10, 0, 5), new Vector3(-10, 0, 5), new Vector3(14, 0, 9), new Vector3(-14, 0, 9), new Vector3(12, 0, -12) };
        pts = new Transform[at.Length];
        for (int i = 0; i < at.Length; i++)
        {
            GameObject g = Zone.Go("movePoint" + i);
            g.tag = "enemieMovePoint";
            g.transform.position = at[i];
            g.AddComponent<ZoneIndScript>();
            enemieMovePoint m = g.AddComponent<enemieMovePoint>();
            m.pointInd = i;
            // Only points 0 and 1 are main; they are also the only two put into
            // mainMovePointsEnemie below.
            m.IsMainPoint = i < 2;
            // Each point lists one neighbour two indices on, so point 0 leads to 2 and point 1
            // leads to 3; the patrol test expects the enemy to visit exactly points 0 to 3.
            m.nearMovePoints = new[] { i + 2 };
            pts[i] = g.transform;
        }
        // Both arrays are private fields of LocationScript1 and are set by reflection inside the
        // Zone.Start setup callback, before the game reads them.
        typeof(LocationScript1).GetField("movePointsEnemie", P).SetValue(loc, pts);
        typeof(LocationScript1).GetField("mainMovePointsEnemie", P).SetValue(loc, new[] { pts[0], pts[1] });
    }

    // A door: side triggers L and R, the middle C (w wide along x), its state and data.
    static doorTrigger Door(int ind, int state, Vector3 l, Vector3 r, float w = 30)
    {
        // state is the index of the game state the door is bound to; tests read it back with
        // State(ind), because every door here is built with the same value for ind and state.
        GameObject g = Zone.Go("door" + ind);
        doorTrigger d = g.AddComponent<doorTrigger>();
        d.doorInd = ind;
        d.actionID = (GameStates.gameStates)state;
        // Default rule for passing the door; the door tests override it or add an unlock or a
        // fallback point.
        d.stateEnemieCanGo = 2;
        d.LGo = Box("DoorL", l, g, w, 1);
        d.RGo = Box("DoorR", r, g, w, 1);
        // The middle trigger sits halfway between the sides; for L at z −8.5 and R at z −6.5 it is
        // at z −7.5. It is found only by its tag, since no field keeps it.
        Box("DoorC", (l + r) / 2, g, w, 1);
        return d;
    }

    static GameObject Trap(string tag, Vector3 at)
    {
        GameObject g = Box(tag, at);
        // The trap test expects this source to be playing once the hero steps on the pad.
        g.AddComponent<AudioSource>().clip = Host.Asset<AudioClip>("click");
        g.AddComponent<KillActivationTriggerSound>();
        return g;
    }

    static int State(int i) { return GameStates.Instance.getGameStateValue(i); }
    /// <summary>
    /// Kill count of slot 0, under the same "SlotState" + name + slot key pattern that
    /// MenuJobs.Saved writes; every test here plays slot 0.
    /// </summary>
    static int Kills() { return PlayerPrefs.GetInt("SlotStateenemieKillCount0"); }

    /// <summary>
    /// FindObjectsOfType returns only active objects and in no set order, so tests with two enemies
    /// pick by type or sort by name instead of indexing.
    /// </summary>
    static EnemieScript[] Enemies() { return UnityEngine.Object.FindObjectsOfType<EnemieScript>(); }

    /// <summary>A new game in slot 0 with that monster type and difficulty on the level; 20 s on, the first enemy walks its patrol.</summary>
    static EnemieScript Spawned(T type = T.dementor, int diff = 0, Action<EnemieData> tune = null, Action<LocationScript1> more = null)
    {
        // The setup callback runs Level first, then the test's own additions, so `more` can use
        // pts and the prefabs Level has just made.
        Zone.Start(0, (int)type, diff, loc => { Level(loc, tune); if (more != null) more(loc); });
        Host.Seconds(20);
        // Throws if no enemy has spawned by 20 s; tests that need the spawn timing itself call
        // Zone.Start directly instead.
        return Enemies()[0];
    }

    static void HeroAt(Vector3 p)
    {
        Zone.Hero.transform.position = new Vector3(p.x, 0.5f, p.z);
        // Clearing the velocity keeps a teleported hero where it was put for the frames that
        // follow.
        Zone.Hero.GetComponent<Rigidbody>().velocity = Vector3.zero;
    }

    // A point d metres from the enemy, deg degrees off its facing.
    static Vector3 Ahead(EnemieScript e, float d, float deg = 0)
    {
        Vector3 f = e.transform.forward;
        // Forward is flattened to the ground and turned deg degrees about y; for an enemy facing
        // +z, Ahead(e, 5, 180) is 5 m behind it and Ahead(e, 10, 45) is 10 m out, 45° off to one
        // side.
        return e.transform.position + Quaternion.Euler(0, deg, 0) * new Vector3(f.x, 0, f.z).normalized * d;
    }

    /// <summary>
    /// Both must hold: the hero as move target and animator parameter intPar at 3.
    /// </summary>
    static bool Hunts(EnemieScript e) { return e.targetToMove == Zone.Hero.transform && Par(e.gameObject) == 3; }
    static bool Played(EnemieScript e, string clip) { return e.audioSorse.PlayedOneShots.Any(c => c.name == clip); }
    /// <summary>
    /// True only while the menu music source plays a clip whose name starts with "hunt", one of the
    /// menu's hunt1 to hunt3 clips.
    /// </summary>
    static bool Music() { AudioSource a = MenuMain.Instance.audioSource; return a.isPlaying && a.clip.name.StartsWith("hunt"); }
    /// <summary>
    /// Each clip name is a letter followed by an id, so "S99" becomes 99; a name in any other form
    /// would make int.Parse throw.
    /// </summary>
    static int[] Sounds() { return SoundManager.Instance.GetComponents<AudioSource>().SelectMany(a => a.PlayedOneShots).Select(c => int.Parse(c.name.Substring(1))).ToArray(); }
    static int Par(GameObject g) { return g.GetComponent<Animator>().GetInteger("intPar"); }

    [Fact]
    public void SpawnWithCutInByTheSlotsType()
    {
        // Slot type venomShiva at difficulty 2 brings two enemies one after the other.
        Zone.Start(0, (int)T.venomShiva, 2, loc => Level(loc, null));
        LocationScript1 loc = Zone.Loc;
        Host.Seconds(15);
        // At 15 s nothing has spawned; by 16.5 s the venom enemy appears with the spawn cut-in:
        // control mode 0, the spawn panel at 1, the spawn camera on and sound 99 played.
        Assert.Empty(Enemies());
        Host.Seconds(1.5f);
        Assert.Equal(new[] { "enemievenom(Clone)" }, Enemies().Select(e => e.name));
        Assert.Equal(0, loc.currControlMode);
        Assert.Equal(1, Par(MenuMain.Instance.EnemieSpawnPanelGO));
        Assert.True(loc.cameraSpawnEnemieGO.enabled);
        Assert.Contains(99, Sounds());
        Host.Seconds(5.5f);
        // By 22 s the second enemy is in while control stays at 0, and the first one's agent is
        // stopped for the cut-in.
        Assert.Equal(2, Enemies().Length);
        Assert.Equal(0, loc.currControlMode);
        Assert.True(Enemies().Single(e => e.type == T.venom).GetComponent<NavMeshAgent>().isStopped);
        Host.Seconds(6);
        // By 28 s control is back at mode 1, the hero camera is on, and both agents move again.
        Assert.Equal(1, loc.currControlMode);
        Assert.False(loc.cameraSpawnEnemieGO.gameObject.activeSelf);
        Assert.True(GameObject.Find("MainCameraHero").GetComponent<Camera>().enabled);
        Assert.Equal(2, Par(MenuMain.Instance.EnemieSpawnPanelGO));
        Assert.Equal(new[] { "enemieshiva(Clone)", "enemievenom(Clone)" }, Enemies().Select(e => e.name).OrderBy(n => n));
        Assert.All(Enemies(), e => Assert.False(e.GetComponent<NavMeshAgent>().isStopped));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ASpawnInTheBallistaGoesBackToItAndACatchThereLeavesItFirst()
    {
        Zone.Start(0, 0, 0, loc => Level(loc, null));
        LocationScript1 l = Zone.Loc;
        // Control is handed to the ballista before the first spawn, so at 20 s the mode is 2 and
        // the hero camera object is gone.
        l.balistaShowControl();
        Host.Seconds(20);
        Assert.Equal(2, l.currControlMode);
        Assert.True(l.cameraBalistaGO.enabled);
        Assert.Null(GameObject.Find("MainCameraHero"));
        EnemieScript e = Enemies()[0];
        // The assignment both moves the ballista's hero anchor 3 m in front of the enemy and
        // returns that point to HeroAt, so hero and anchor match.
        HeroAt(l.heroPosContBalistaGO.position = Ahead(e, 3));
        Host.Seconds(1);
        // Within 1 s the catch kills the hero and the ballista camera is deactivated.
        Assert.False(Zone.Hero.isAlive);
        Assert.False(l.cameraBalistaGO.gameObject.activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void PatrolToTheStartPointThenBetweenMovePoints()
    {
        // Difficulty 1 uses index [1]: no attack, so the enemy keeps patrolling, and a walk speed
        // of 2, which the agent speed and the multGo animator float then show.
        Zone.Start(0, 0, 1, loc => Level(loc, d => { d.needAttack[1] = false; d.speedWalk[1] = 2; }));
        Host.Seconds(14.2f);
        EnemieScript e = Enemies()[0];
        NavMeshAgent a = e.GetComponent<NavMeshAgent>();
        Assert.True(a.enabled);
        Assert.Equal(2f, a.speed);
        Assert.Equal(2, Par(e.gameObject));
        Assert.Equal(2f, e.animator.GetFloat("multGo"));
        // At 14.2 s the agent is on and heads for the start point.
        Assert.Same(Zone.Loc.enemieStartMovePointGO, e.targetToMove);
        Host.Seconds(2.3f);
        // By 16.5 s the start point is passed, a move point is the target, and the enemy waits
        // there with the agent at 0.01 and intPar 1; 2 s later intPar is back at 2.
        Assert.Contains(pts, t => t == e.targetToMove);
        Assert.Equal(1, Par(e.gameObject));
        Assert.Equal(0.01f, a.speed);
        Host.Seconds(2);
        Assert.Equal(2, Par(e.gameObject));
        Transform last = e.targetToMove;
        var seen = new System.Collections.Generic.List<Transform>();
        // Watches 1800 frames; each time the target changes, the enemy must be within 0.81 m of
        // the point it was heading for.
        for (int i = 0; i < 1800; i++)
        {
            Host.Frame();
            if (e.targetToMove == last) continue;
            Assert.True(Vector3.Distance(e.transform.position, last.position) < 0.81f);
            seen.Add(last = e.targetToMove);
        }
        Assert.True(seen.Count > 4);
        // The enemy must change target more than four times and visit exactly points 0 to 3, never
        // point 4.
        Assert.Equal(new[] { 0, 1, 2, 3 }, seen.Select(t => Array.IndexOf(pts, t)).Distinct().OrderBy(i => i));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void SeeHuntAndLoseTheHeroWithTheHuntMusic()
    {
        // A 2 s memory after losing sight and a hunt speed of 1, so the time of the loss can be
        // checked to the second.
        EnemieScript e = Spawned(T.dementor, 0, d => { d.timeHuntAfterLost[0] = 2; d.speedHunt[0] = 1; });
        HeroAt(Ahead(e, 10));
        Host.Frame(2);
        Assert.True(Hunts(e));
        Assert.Equal(1f, e.GetComponent<NavMeshAgent>().speed);
        Assert.True(Played(e, "startHuntAudioClip"));
        Host.Seconds(1.1f);
        // The hunt music starts within 1.1 s of the hunt.
        Assert.True(Music());
        // A 3 m box moved from Ignore Raycast to layer 0 is put around the hero; with it in place
        // the hunt ends after timeHuntAfterLost.
        Box("Untagged", Zone.Hero.transform.position, null, 3).layer = 0;
        Host.Seconds(1.8f);
        // Time is counted from placing the box: still hunting at 1.8 s, lost at 2.2 s, which
        // brackets the 2 s setting; then the target is a patrol point again.
        Assert.True(Hunts(e));
        Host.Seconds(0.4f);
        Assert.False(Hunts(e));
        Assert.Contains(pts, t => t == e.targetToMove);
        Host.Seconds(4);
        // 4 s later the hunt music has stopped.
        Assert.False(Music());
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void SightByDistanceAndAngleAndTheHidingPlacesEndAHunt()
    {
        EnemieScript e = Spawned(T.venom);
        // Venom defaults at difficulty 0: not seen 5 m behind, 10 m out at 45°, or 33 m straight
        // ahead, each checked a frame after the move.
        foreach (Vector3 at in new[] { Ahead(e, 5, 180), Ahead(e, 10, 45), Ahead(e, 33) })
        {
            HeroAt(at);
            Host.Frame();
            Assert.False(Hunts(e));
        }
        // Seen 2.5 m behind, so very close range works from any side.
        HeroAt(Ahead(e, 2.5f, 180));
        Host.Frame();
        Assert.True(Hunts(e));
        HeroAt(Ahead(e, 15));
        Box("Untagged", Zone.Hero.transform.position, null, 3).layer = 0;
        // A safety-zone box on the enemy keeps the hunt going even though the hero is boxed in.
        Box("dementorShivaToushSafetyZobe", e.transform.position);
        Host.Frame(2);
        Assert.True(Hunts(e));
        // A hiding-place trigger on the enemy ends the hunt and sets intPar to 1.
        Box("enemieTouchClozeHiddenShkaf", e.transform.position);
        Host.Frame(2);
        Assert.False(Hunts(e));
        Assert.Equal(1, Par(e.gameObject));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void CaughtTheKillTheDeathCameraTheDeathMenu()
    {
        EnemieScript e = Spawned();
        // Default dementor, default difficulty: the hero 5 m ahead is caught within 1.5 s.
        HeroAt(Ahead(e, 5));
        Host.Seconds(1.5f);
        HeroScript h = Zone.Hero;
        Assert.False(h.isAlive);
        Assert.Equal(0, Zone.Loc.currControlMode);
        Assert.Equal(4, Par(e.gameObject));
        Assert.True(Played(e, "attackHeroAudioClip"));
        // The kill is logged as an analytics event with enemy_type 0, the dementor.
        Assert.Contains(Host.AnalyticsEvents, x => x.name == "Hero_killed_enemy" && (int)x.data["enemy_type"] == 0);
        Host.Seconds(1);
        // 1 s later the death camera replaces the hero camera and the damage panel is at 1.
        Assert.NotNull(GameObject.Find("cameraDead(Clone)"));
        Assert.Null(GameObject.Find("MainCameraHero"));
        Assert.Equal(1, Par(MenuMain.Instance.PanelDamageGO));
        // 3 s after that the damage panel is at 2, the game is paused, the death menu is up, the
        // HERO_DEAD_ALARM sound has played and the enemy's intPar is back to 1.
        Host.Seconds(3);
        Assert.Equal(2, Par(MenuMain.Instance.PanelDamageGO));
        Assert.True(InventoryManager.Instance.isPaused);
        Assert.Equal(1, Par(MenuMain.Instance.MenuYouDeadGO));
        Assert.Contains((int)SoundsIDenum.HERO_DEAD_ALARM, Sounds());
        Assert.Equal(1, Par(e.gameObject));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void BreakABreakableDoorAfterItsTriesFromItsSide()
    {
        Zone.Start(0, 0, 0, loc =>
        {
            // Two tries break the door; it stands between the spawn at z −10 and the start point
            // at z −5, with point 4 as the fallback after a locked bump.
            Level(loc, d => d.tryOpenDoorToDestroyCount[0] = 2);
            doorTrigger door = Door(1, 1, new Vector3(10, 0, -8.5f), new Vector3(10, 0, -6.5f));
            door.stateDoorIsDestroyed = 3;
            door.pointIndIfDoorIsLockL = 4;
        });
        // At 16.5 s the enemy has found the door locked, turned to pts[4], and state 1 is still 1.
        Host.Seconds(16.5f);
        EnemieScript e = Enemies()[0];
        Assert.True(Played(e, "doorIsLockMetalAudioClip"));
        Assert.Same(pts[4], e.targetToMove);
        Assert.Equal(1, State(1));
        // By 32.5 s the door is saved as destroyed, the state 3 set by stateDoorIsDestroyed, under
        // key "doorStete20".
        Host.Seconds(16);
        Assert.Equal(3, PlayerPrefs.GetInt("doorStete20"));
        // Exactly one destroy sound and one locked sound, and the enemy is beyond the door's R
        // side at z −6.5.
        Assert.Single(e.audioSorse.PlayedOneShots, c => c.name == "destroyDoor");
        Assert.Single(e.audioSorse.PlayedOneShots, c => c.name == "doorIsLockMetalAudioClip");
        Assert.True(e.transform.position.z > -6);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void DoorsUnlockPassAndBump()
    {
        var heard = new System.Collections.Generic.List<bool>();
        Zone.Start(0, 0, 0, loc =>
        {
            Level(loc, d => d.speedWalk[0] = 3);
            // A spawn at z −19 puts all three doors at x 10 on the way to the start point at z −5.
            loc.enemieSpawnPositionGO.transform.position = new Vector3(10, 0, -19);
            // Door 1 with unlock rule 1 is unlocked by the enemy, door 2 with pass rule 1 is
            // walked through, and door 3 is locked with fallback point 4.
            Door(1, 1, new Vector3(10, 0, -16), new Vector3(10, 0, -14)).stateEnemieCanUnlock2 = 1;
            Door(2, 2, new Vector3(10, 0, -12), new Vector3(10, 0, -10)).stateEnemieCanGo = 1;
            Door(3, 3, new Vector3(10, 0, -8), new Vector3(10, 0, -6)).pointIndIfDoorIsLockL = 4;
        });
        // Registered after Zone.Start, so only events raised during the next 18 s are recorded;
        // each keeps its second argument.
        EventManager.StartListening("1", (n, h) => heard.Add(h));
        Host.Seconds(18);
        EnemieScript e = Enemies()[0];
        // Door 1's state went from 1 to 2, while doors 2 and 3 keep their states; event "1" fired
        // once with false.
        Assert.Equal(new[] { 2, 1, 1 }, new[] { State(1), State(2), State(3) });
        Assert.Equal(new[] { false }, heard);
        // The clips are in order: the open sound at door 1, then the locked sound at door 3.
        Assert.Equal(new[] { "openDoorMetalAudioClip", "doorIsLockMetalAudioClip" }, e.audioSorse.PlayedOneShots.Select(c => c.name));
        Assert.Same(pts[4], e.targetToMove);
        // z below −7 means it never passed door 3's middle and went to pts[4] instead.
        Assert.True(e.transform.position.z < -7);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void FollowTheHeroThroughADoor()
    {
        doorTrigger d = null;
        // Door 5 is 1 m wide with sides at x −19 and −16 on z −15; pointIndHuntHeroL 3 sends a
        // hunting enemy to pts[3] once the hero goes through to the L side.
        EnemieScript e = Spawned(more: loc => { d = Door(5, 4, new Vector3(-19, 0, -15), new Vector3(-16, 0, -15), 1); d.pointIndHuntHeroL = 3; });
        HeroAt(Ahead(e, 10));
        Host.Frame(2);
        Assert.True(Hunts(e));
        // Stepping on R and then on L records entry direction 1 on the hero.
        HeroAt(d.RGo.transform.position);
        Host.Frame(3);
        HeroAt(d.LGo.transform.position);
        Host.Frame(3);
        Assert.Equal(1, Zone.Hero.doorHeroEntryDirection);
        Assert.Same(pts[3], e.targetToMove);
        Assert.Equal(3, Par(e.gameObject));
        // Even with the hero 6 m in front, the enemy keeps pts[3] as its target after the door.
        HeroAt(Ahead(e, 6));
        Host.Frame(3);
        Assert.Same(pts[3], e.targetToMove);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TheNoiseCallsEnemiesInReach()
    {
        // No attack, a call chance of 1, and reach by type: venom 1, the others 100, so only the
        // dementor answers a call at (0, 0, −15).
        Zone.Start(0, (int)T.dementorVenom, 0, loc => Level(loc, d => { d.needAttack[0] = false; d.propToCallEnemie[0] = 1; d.disiToCallEnemie[0] = d.type == T.venom ? 1 : 100; }));
        // The trigger is added after Zone.Start, so it exists only from here on.
        GameObject call = Box("callEnemieTrigger", new Vector3(0, 0, -15));
        call.AddComponent<CallEnemieTriggerScript>();
        Host.Seconds(30);
        EnemieScript dem = Enemies().Single(x => x.type == T.dementor), ven = Enemies().Single(x => x.type == T.venom);
        HeroAt(call.transform.position);
        Host.Frame(3);
        Assert.Contains((int)SoundsIDenum.CALL_ENEMIE, Sounds());
        Assert.Same(call.transform, Zone.Loc.lastCallEnemeiePosition);
        // 1.6 s after the call the dementor moves to the trigger with intPar 3 at speed 2.5, while
        // the venom keeps another target.
        Host.Seconds(1.6f);
        Assert.Same(call.transform, dem.targetToMove);
        Assert.Equal(3, Par(dem.gameObject));
        Assert.Equal(2.5f, dem.GetComponent<NavMeshAgent>().speed);
        Assert.NotSame(call.transform, ven.targetToMove);
        HeroAt(new Vector3(-15, 0, -15));
        Host.Seconds(15);
        // With the hero away for 15 s the dementor plays skripDerevoAudioClip.
        Assert.True(Played(dem, "skripDerevoAudioClip"));
        // A second call, then a direct fire kill; 1.6 s later the dementor's intPar is 5.
        Zone.Loc.callEnemieTrigger_Enter_Loc1(call.transform);
        dem.killFireAction();
        Host.Seconds(1.6f);
        Assert.Equal(5, Par(dem.gameObject));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void PauseFreezesEnemiesAndResumeGoesOnWithTheCountdownLeft()
    {
        // Same hunt settings as the sight test: a 2 s memory after the loss and hunt speed 1.
        EnemieScript e = Spawned(T.dementor, 0, d => { d.timeHuntAfterLost[0] = 2; d.speedHunt[0] = 1; });
        HeroAt(Ahead(e, 12));
        Host.Frame(2);
        Box("Untagged", Zone.Hero.transform.position, null, 3).layer = 0;
        // Paused 1 s after the loss, so 1 s of the 2 s is left.
        Host.Seconds(1);
        InventoryManager.Instance.pauseGame();
        Vector3 p = e.transform.position;
        Host.Seconds(3);
        // 3 s of pause neither move the enemy nor end the hunt.
        Assert.Equal(p, e.transform.position);
        Assert.True(Hunts(e));
        InventoryManager.Instance.resumeGame();
        // After resuming, 0.8 s brings the total to 1.8 s, still hunting and moving; another 0.4 s
        // brings it to 2.2 s and the hunt ends, so paused time does not count.
        Host.Seconds(0.8f);
        Assert.True(Hunts(e));
        Assert.NotEqual(p, e.transform.position);
        Host.Seconds(0.4f);
        Assert.False(Hunts(e));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AStateChangeReplansPathsAndTheFirstDoorsAchievement()
    {
        EnemieScript e = Spawned(T.dementor, 0, d => d.needAttack[0] = false);
        NavMeshAgent a = e.GetComponent<NavMeshAgent>();
        // Start of the path before the state change.
        Vector3 from = a.path.corners[0];
        GameStates.Instance.setGameStateValue(8, 2);
        // 0.2 s after setting state 8 to 2 the path is unchanged; by 0.4 s it is replanned from
        // the enemy's position, within 0.2 m.
        Host.Seconds(0.2f);
        Assert.Equal(from, a.path.corners[0]);
        Host.Seconds(0.2f);
        Assert.True(Vector3.Distance(a.path.corners[0], e.transform.position) < 0.2f);
        // Setting state 0 to 2 reports no achievement; setting it to 3 reports the one checked
        // below.
        GameStates.Instance.setGameStateValue(0, 2);
        Assert.Empty(Host.AchievementReports);
        GameStates.Instance.setGameStateValue(0, 3);
        Assert.Contains(Host.AchievementReports, r => r.id == "ACHIEVEMENT_ID_PLACEHOLDER");
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AFireKillsAnEnemyTheFadingBodyAndTheRespawn()
    {
        GameObject fire = null;
        // The fire trigger is made in setup and kept inactive; the activation pad sits at (−15, 0,
        // −15), away from the patrol.
        EnemieScript e = Spawned(T.venom, 0, d => d.needAttack[0] = false, loc => { fire = loc.fireTriggerEnemieGO = Box("fireKillTag", Vector3.zero); fire.SetActive(false); Trap("fireActivateTag", new Vector3(-15, 0, -15)); });
        // The fire box is moved onto the enemy before the hero triggers it, so it catches the
        // enemy.
        fire.transform.position = e.transform.position;
        HeroAt(new Vector3(-15, 0, -15));
        Host.Frame(3);
        // One kill is saved for slot 0, the fire achievement and the Enemy_Kill_Fire event are
        // logged, intPar is 5, the body collider is off and the death sound has played.
        Assert.Equal(1, Kills());
        Assert.Contains(Host.AchievementReports, r => r.id == "ACHIEVEMENT_ID_FIRE");
        Assert.Contains(Host.AnalyticsEvents, x => x.name == "Enemy_Kill_Fire");
        Assert.Equal(5, Par(e.gameObject));
        Assert.False(e.colMain.enabled);
        Assert.True(Played(e, "enemieDeadAudioClip"));
        // 15 s after the kill the enemy is gone and the dead body shows intPar 1; 4.5 s later the
        // body is gone too.
        Host.Seconds(15);
        Assert.Empty(Enemies());
        Assert.Equal(1, Par(GameObject.Find("enemieDead(Clone)")));
        Host.Seconds(4.5f);
        Assert.Null(GameObject.Find("enemieDead(Clone)"));
        // Timeline from the kill: no enemy at 47.5 s, a new venom at 49 s with the spawn cut-in's
        // control mode 0.
        Host.Seconds(28);
        Assert.Empty(Enemies());
        Host.Seconds(1.5f);
        Assert.Equal(new[] { "enemievenom(Clone)" }, Enemies().Select(x => x.name));
        Assert.Equal(0, Zone.Loc.currControlMode);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void SpikesStopTheAgentAndASecondKillCountsNothing()
    {
        EnemieScript e = Spawned(T.shiva, 0, d => d.needAttack[0] = false);
        // The spike trigger on the shiva sets intPar 6 and turns its agent off.
        Box("kolyaKillTag", e.transform.position);
        Host.Frame(2);
        Assert.Equal(6, Par(e.gameObject));
        Assert.False(e.GetComponent<NavMeshAgent>().enabled);
        // An arrow hit and the platform trap after the spike kill: 7.1 s later the kill count is
        // still 1, intPar stays 6, and no achievement other than the spike one is reported.
        e.colArrow.GetComponent<ArrowHitEnemie>().hitToMe();
        Box("platformaKillTag", e.transform.position);
        Host.Seconds(7.1f);
        Assert.Equal(1, Kills());
        Assert.Equal(6, Par(e.gameObject));
        Assert.True(Played(e, "enemieUpalSkolyevAudioClip"));
        Assert.DoesNotContain(Host.AchievementReports, r => r.id != "ACHIEVEMENT_ID_KOLYA");
        Assert.Empty(Host.Exceptions);
    }

    static void Traps(LocationScript1 loc)
    {
        // Objects the trap states drive; the tests read the "state" integer on these Animators and
        // the particle system's isPlaying.
        loc.killKolyaGO = Zone.Go("killKolya");
        loc.killKolyaGO.AddComponent<Animator>();
        loc.killPlatformaGO = Zone.Go("killPlatforma");
        loc.killPlatformaGO.AddComponent<Animator>();
        loc.killFirePartillesGO = new[] { Zone.Go("fireParticles") };
        loc.killFirePartillesGO[0].AddComponent<ParticleSystem>();
    }

    [Fact]
    public void TrapsFireFromTheHeroOrAnEnemy()
    {
        GameObject pad = null;
        EnemieScript e = Spawned(T.dementor, 0, d => d.needAttack[0] = false, loc => { Traps(loc); pad = Trap("fireActivateTag", new Vector3(-15, 0, -15)); });
        LocationScript1 loc = Zone.Loc;
        // Stepping on the fire pad sets fireKillState to 2 without writing a PlayerPrefs key for
        // it, plays the pad's sound and turns on the fire container, the enemy fire trigger and
        // the particles.
        HeroAt(pad.transform.position);
        Host.Frame(2);
        Assert.Equal(2, State((int)GameStates.gameStates.fireKillState));
        Assert.False(PlayerPrefs.HasKey("fireKillState0"));
        Assert.True(pad.GetComponent<AudioSource>().isPlaying);
        Assert.True(loc.killFireContainerGO.activeSelf && loc.fireTriggerEnemieGO.activeSelf);
        Assert.True(loc.killFirePartillesGO[0].GetComponent<ParticleSystem>().isPlaying);
        // Off the pad for 2 s, then back on: 2.1 s later the state is back at 1 and both fire
        // objects are off.
        HeroAt(Vector3.zero);
        Host.Seconds(2);
        HeroAt(pad.transform.position);
        Host.Seconds(2.1f);
        Assert.Equal(1, State((int)GameStates.gameStates.fireKillState));
        Assert.False(loc.killFireContainerGO.activeSelf || loc.fireTriggerEnemieGO.activeSelf);
        // A spike pad under the enemy: state 2 at once, the animator state goes 0 then 1 after 0.5
        // s, and after 8 s more it is back to 0 with the state at 1.
        Trap("kolyaActivateTag", e.transform.position);
        Host.Frame(2);
        Assert.Equal(2, State((int)GameStates.gameStates.kolyaKillState));
        Assert.Equal(0, loc.killKolyaGO.GetComponent<Animator>().GetInteger("state"));
        Host.Seconds(0.5f);
        Assert.Equal(1, loc.killKolyaGO.GetComponent<Animator>().GetInteger("state"));
        Host.Seconds(8);
        Assert.Equal(0, loc.killKolyaGO.GetComponent<Animator>().GetInteger("state"));
        Assert.Equal(1, State((int)GameStates.gameStates.kolyaKillState));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TheMonitorCyclesCamerasAndFiresATrap()
    {
        GuardMonitorScript g = null;
        Spawned(T.dementor, 0, d => d.needAttack[0] = false, loc =>
        {
            Traps(loc);
            g = (loc.guardZoneGO = Zone.Go("guardZone")).AddComponent<GuardMonitorScript>();
            // Seven cameras; the text shows the index plus one, so camera 0 reads "camera 1".
            g.cameraGuard = Enumerable.Range(0, 7).Select(i => Zone.Go("guardCam" + i).AddComponent<Camera>()).ToArray();
            g.textGO = Zone.Go("guardText");
            g.textGO.AddComponent<TMPro.TextMeshPro>();
            g.currLocationGO = loc.gameObject;
            Box("heroInGuardZoneTrigger", new Vector3(-15, 0, -15));
        });
        // Indices of the cameras that are both enabled and active.
        Func<int[]> on = () => Enumerable.Range(0, 7).Where(i => g.cameraGuard[i].enabled && g.cameraGuard[i].gameObject.activeSelf).ToArray();
        Assert.Empty(on());
        HeroAt(new Vector3(-15, 0, -15));
        Host.Frame(2);
        Assert.Equal(new[] { 0 }, on());
        Assert.Equal("camera 1", g.textGO.GetComponent<TMPro.TextMeshPro>().text);
        // Four steps right from camera 0 give camera 4, whose action sets the spike state to 2 and
        // leaves fire and platform at 1.
        for (int i = 0; i < 4; i++) g.listRight();
        Assert.Equal(new[] { 4 }, on());
        g.actionPressed();
        Assert.Equal(new[] { 2, 1, 1 }, new[] { State((int)GameStates.gameStates.kolyaKillState), State((int)GameStates.gameStates.fireKillState), State((int)GameStates.gameStates.platformaKillState) });
        // Five steps left from 4 wrap around: 3, 2, 1, 0, then 6, shown as "camera 7"; its action
        // starts the fire.
        for (int i = 0; i < 5; i++) g.listLeft();
        Assert.Equal("camera 7", g.textGO.GetComponent<TMPro.TextMeshPro>().text);
        g.actionPressed();
        Assert.Equal(2, State((int)GameStates.gameStates.fireKillState));
        // One more step left gives camera 5, which starts the platform trap and sets its animator
        // state to 1.
        g.listLeft();
        g.actionPressed();
        Assert.Equal(2, State((int)GameStates.gameStates.platformaKillState));
        Assert.Equal(1, Zone.Loc.killPlatformaGO.GetComponent<Animator>().GetInteger("state"));
        // Leaving the guard zone turns every camera off.
        HeroAt(Vector3.zero);
        Host.Frame(2);
        Assert.Empty(on());
        Assert.Empty(Host.Exceptions);
    }
}
