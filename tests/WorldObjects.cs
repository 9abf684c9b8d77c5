// The world's objects in a zone: wardrobe, planks, loop zone, box, skull, state objects, scenery, first hint.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityStandIn;
using Xunit;
using S = GameStates.gameStates;
using Object = UnityEngine.Object;

/// <summary>
/// Facts here build objects in the running zone and read the results from GameStates, PlayerPrefs
/// and animators. What survives a save is checked through the Continue helper below.
/// </summary>
public class WorldObjectsTests : TestBase
{
    /// <summary>
    /// Looked up on every use because the hero camera can be destroyed and recreated; it throws if
    /// no active MainCameraHero exists.
    /// </summary>
    static Vector3 Eye { get { return GameObject.Find("MainCameraHero").transform.position; } }
    static int State(S s) { return GameStates.Instance.getGameStateValue((int)s); }
    /// <summary>
    /// Reads an Animator integer, "intPar" unless another name is given, and throws if the object
    /// has no Animator.
    /// </summary>
    static int Par(GameObject g, string p = "intPar") { return g.GetComponent<Animator>().GetInteger(p); }

    // A second launch: the slot continued (a life spent), the zone loaded with extra, the wake-up ended.
    void Continue(Action<LocationScript1> extra)
    {
        // Restart clears the event listeners, so lists from W.Listen made before this call stop
        // filling. Zone.Register comes before the menu presses so that extra is in place when the
        // zone loads.
        Restart();
        Zone.Register(extra);
        MainScene.Press("MenuMain.showSetCurrSlot");
        MainScene.Press("MenuMain.continueGameInSlot", 0);
        Zone.WakeUp();
    }

    static void Hold(int item)
    {
        // Adds the item, then scans each cell's saved id under "cellState0" plus the cell index,
        // so cell 3 is read from "cellState03". The first cell holding the item is pressed, and
        // inHandItemInd is checked again each time, so a second matching cell is not pressed once
        // the item is in hand. If no cell holds it, only the frame runs.
        InventoryManager.Instance.addItemToInventory(item);
        for (int i = 0; i < InventoryManager.Instance.cellGO.Length; i++)
            if (PlayerPrefs.GetInt("cellState0" + i) == item && InventoryManager.Instance.inHandItemInd != item) InventoryManager.Instance.itemPrecced(i);
        Host.Frame();
    }

    [Fact]
    public void WardrobeOpensByTapAndClosesOnTheHero()
    {
        Zone.Start();
        Host.Seconds(0.5f);
        GameObject sh = Zone.Go("shkaf");
        sh.AddComponent<Animator>();
        HiddenShkafScript s = sh.AddComponent<HiddenShkafScript>();
        s.triggerHideShkafEnemieGO = W.Box("hide", "enemieTouchClozeHiddenShkaf", new Vector3(0, 0.5f, -8));
        W.Box("shkafDoor", "Untagged", Eye + new Vector3(0, 0, 2), false).AddComponent<HiddenShkafDoorScript>().shkafScript = s;
        W.Box("inside", "Untagged", new Vector3(0, 0.5f, 8)).AddComponent<HideShkafTrigger>().shkafScript = s;
        Host.Frame();
        // The hide trigger, placed at z -8 away from the hero, must start inactive.
        Assert.False(s.triggerHideShkafEnemieGO.activeSelf);
        W.ClearSounds();
        // A tap opens the wardrobe to 1, and a second tap right away leaves it at 1. After 0.6 s,
        // stepping into the inside trigger closes it to 2, turns the hide trigger on and plays ids
        // 48 and 49.
        W.Tap();
        Assert.Equal(1, Par(sh));
        W.Tap();
        Assert.Equal(1, Par(sh));
        Host.Seconds(0.6f);
        W.Go(0, 8);
        Assert.Equal(2, Par(sh));
        Assert.True(s.triggerHideShkafEnemieGO.activeSelf);
        Assert.Equal(new[] { 48, 49 }, W.Sounds().OrderBy(x => x));
        // Once the hero is out and 0.6 s have passed, a tap reopens it and turns the hide trigger
        // off, and another tap 0.6 s later closes it again.
        W.Go(0, 0);
        Host.Seconds(0.6f);
        W.Tap();
        Assert.Equal(1, Par(sh));
        Assert.False(s.triggerHideShkafEnemieGO.activeSelf);
        Host.Seconds(0.6f);
        W.Tap();
        Assert.Equal(2, Par(sh));
    }

    static void Planks(LocationScript1 loc)
    {
        // Four kinematic planks hang at y 3, z 10, with x = i - 10, so x runs from -10 to -7. They
        // stay put until the game moves them.
        GameObject[] d = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            d[i] = Zone.Go("doska" + i);
            d[i].transform.position = new Vector3(i - 10, 3, 10);
            d[i].AddComponent<BoxCollider>().size = new Vector3(0.9f, 0.1f, 2);
            d[i].AddComponent<Rigidbody>().isKinematic = true;
        }
        loc.doskaPadaet1 = d[0]; loc.doskaPadaet2 = d[1]; loc.doskaPadaet3 = d[2]; loc.doskaPadaet4 = d[3];
        loc.doskiUpali = Zone.Go("doskiUpali");
    }

    [Fact]
    public void PlanksFallOnceForGood()
    {
        Zone.Start(0, 0, 0, Planks);
        // The plank state starts at 1. Touching the heroTouchDoski box moves it to 2, saves it
        // under doskiState0 and plays HERO_UPAL; by 1 s plank 3 is below y 2, and by 2.1 s the
        // fallen set is shown and plank 1 is hidden.
        Assert.Equal(1, State(S.doskiState));
        W.Box("doski", "heroTouchDoski", new Vector3(0, 0.5f, 6));
        W.ClearSounds();
        W.Go(0, 6);
        Assert.Equal(2, State(S.doskiState));
        Assert.Equal(2, PlayerPrefs.GetInt("doskiState0"));
        Assert.Contains((int)SoundsIDenum.HERO_UPAL, W.Sounds());
        Host.Seconds(1);
        Assert.True(Zone.Loc.doskaPadaet3.transform.position.y < 2);
        Host.Seconds(1.1f);
        Assert.True(Zone.Loc.doskiUpali.activeSelf);
        Assert.False(Zone.Loc.doskaPadaet1.activeSelf);

        // After a second launch, the saved state 2 must show the fallen set at once and keep the
        // planks hidden.
        Continue(Planks);
        Assert.Equal(2, State(S.doskiState));
        Assert.True(Zone.Loc.doskiUpali.activeSelf);
        Assert.False(Zone.Loc.doskaPadaet2.activeSelf);
    }

    [Fact]
    public void LoopPlaysWhileTheHeroIsInside()
    {
        Zone.Start();
        // A 2 m trigger with an AudioSource at z 6. The loop must play while the hero stands
        // inside, stop when he leaves, and stay silent on entry once sound is muted.
        GameObject z = W.Box("drips", "Untagged", new Vector3(0, 0.5f, 6), true, 2);
        AudioSource a = z.AddComponent<AudioSource>();
        a.clip = Host.Asset<AudioClip>("drips");
        z.AddComponent<LoopSoundScrript>().audioSorse = a;
        Host.Frame();
        W.Go(0, 6);
        Assert.True(a.isPlaying);
        W.Go(0, 0);
        Assert.False(a.isPlaying);
        SoundManager.Instance.muteSound();
        W.Go(0, 6);
        Assert.False(a.isPlaying);
    }

    [Fact]
    public void BoxKnocksOnlyOnHardImpacts()
    {
        Zone.Start();
        // Two free boxes, one starting 0.95 higher than the other. Over 1.5 s, exactly one knock,
        // id 12, is expected from the pair.
        foreach (Vector3 p in new[] { new Vector3(5, 1.5f, 5), new Vector3(-5, 0.55f, 5) })
        {
            GameObject b = W.Box("box", "Untagged", p, false);
            b.AddComponent<Rigidbody>();
            b.AddComponent<DynamicBoxScript>();
        }
        W.ClearSounds();
        Host.Seconds(1.5f);
        Assert.Equal(new[] { 12 }, W.Sounds());
    }

    [Fact]
    public void SkullGoesToTheInventory()
    {
        Zone.Start();
        GameObject skull = Zone.Go("skull");
        // Unity's Destroy takes effect after the frame, so the frame runs before Assert.False
        // checks that the skull is gone. Cell 0 must then hold id 23 with amount 1.
        skull.AddComponent<AddSkullAfterKillEnemie>().btnPressed();
        Host.Frame();
        Assert.False(skull);
        Assert.Equal(23, PlayerPrefs.GetInt("cellState00"));
        Assert.Equal(1, PlayerPrefs.GetInt("itemAmount00"));
    }

    [Fact]
    public void PressSetsAState()
    {
        Zone.Start();
        // The event name is the state's int value as a string. setNewState must store 3, save it
        // under the state name plus 0 and fire that event once.
        List<string> got = W.Listen(((int)S.doorStete9).ToString());
        ChangeGameStates c = Zone.Go("switch").AddComponent<ChangeGameStates>();
        c.actionID = S.doorStete9;
        c.newValue = 3;
        c.setNewState();
        Assert.Equal(3, State(S.doorStete9));
        Assert.Equal(3, PlayerPrefs.GetInt("doorStete90"));
        Assert.Single(got);
    }

    [Fact]
    public void HeldItemOnAnObjectChangesItsState()
    {
        Zone.Start();
        Host.Seconds(0.5f);
        GameObject lk = W.Box("lock", "Untagged", Eye + new Vector3(0, 0, 2), false);
        // Two ChangeStateUseItem components sit on one lock. The first moves state 1 to 2 when the
        // held item matches, removes the item and sets doorStete9 to 4. The second handles state
        // 2, going to 3 with the item or to 5 without it.
        lk.AddComponent<Btn2d>();
        ChangeStateUseItem a = lk.AddComponent<ChangeStateUseItem>();
        a.actionID = S.doorStete1; a.currtState = 1; a.targetState = 2;
        a.itemForRemoveID = Items.gameItems.key1; a.needRemoveItemAfterAction = true;
        a.needAdditionalAction = true; a.actionIDAdd = S.doorStete9; a.targetStateAdd = 4;
        ChangeStateUseItem b = lk.AddComponent<ChangeStateUseItem>();
        b.actionID = S.doorStete1; b.currtState = 2; b.targetState = 3;
        b.itemForRemoveID = Items.gameItems.key1; b.needTriggerStateEvent = true; b.targetStateIfNot = 5;
        // Holding item 6 changes nothing. Holding item 1 moves the lock to 2 in one tap (not on to
        // 3), empties the hand to 0 and removes item 1 from every cell. A further tap with nothing
        // in hand gives 5.
        Hold(6);
        W.Tap();
        Assert.Equal(1, State(S.doorStete1));
        Hold(1);
        W.Tap();
        Assert.Equal(2, State(S.doorStete1));
        Assert.Equal(4, State(S.doorStete9));
        Assert.Equal(0, InventoryManager.Instance.inHandItemInd);
        Assert.DoesNotContain(1, Enumerable.Range(0, InventoryManager.Instance.cellGO.Length).Select(i => PlayerPrefs.GetInt("cellState0" + i)));
        W.Tap();
        Assert.Equal(5, State(S.doorStete1));
    }

    [Fact]
    public void UsedItemGivesAnother()
    {
        Zone.Start();
        Host.Seconds(0.5f);
        GameObject tap = W.Box("tapPipe", "Untagged", Eye + new Vector3(0, 0, 2), false);
        tap.AddComponent<Btn2d>();
        ChangeStateUseAddItem c = tap.AddComponent<ChangeStateUseAddItem>();
        c.actionID = S.doorStete1; c.currtState = 1; c.targetState = 2;
        c.itemForRemoveID = Items.gameItems.gaechniuKluch; c.needRemoveItemAfterAction = true;
        c.itemForAddID = Items.gameItems.kran;
        // Holding item 5 leaves the state at 1; holding item 13 moves it to 2 and swaps 13 for 14
        // in the cells.
        Hold(5);
        W.Tap();
        Assert.Equal(1, State(S.doorStete1));
        Hold(13);
        W.Tap();
        Assert.Equal(2, State(S.doorStete1));
        int[] cells = Enumerable.Range(0, InventoryManager.Instance.cellGO.Length).Select(i => PlayerPrefs.GetInt("cellState0" + i)).ToArray();
        Assert.Contains(14, cells);
        Assert.DoesNotContain(13, cells);
    }

    [Fact]
    public void SceneryFollowsAState()
    {
        Zone.Start();
        S st = S.doorStete9;
        GameObject shown = Zone.Go("shown"), anim = Zone.Go("anim"), moved = Zone.Go("moved");
        anim.AddComponent<Animator>();
        // Three skin components follow doorStete9: one toggles shown, one sets anim's intPar and
        // one tweens moved. Each entry lists the value it reacts to and a sound id.
        ActivePropSkinComponent ac = Zone.Go("skinA").AddComponent<ActivePropSkinComponent>();
        ac.actionID = st; ac.targetGO = shown;
        ac.stateValue = new[] { new StateValue { value = 1, actState = false, sound = 7 }, new StateValue { value = 2, actState = true, sound = 5 } };
        AnimatorPropSkinComponent an = Zone.Go("skinB").AddComponent<AnimatorPropSkinComponent>();
        an.actionID = st; an.targetGO = anim; an.animatorParameterName = "intPar";
        an.stateValue = new[] { new StateValueAnimator { value = 1, animatorState = 1, animatorStateOnStart = 4 }, new StateValueAnimator { value = 2, animatorState = 2, animationDelay = 0.5f, sound = 9 } };
        MovePropSkinComponent mv = Zone.Go("skinC").AddComponent<MovePropSkinComponent>();
        mv.actionID = st; mv.targetGO = moved;
        mv.stateValue = new[] { new StateValueMove { value = 1, pos = new Vector3(1, 0, 0), needMove = true, tweenTime = 1 }, new StateValueMove { value = 2, pos = new Vector3(1, 0, 3), needMove = true, tweenTime = 1, sound = 11 } };
        GameObject late = Zone.Go("late");
        ActivePropSkinComponent ad = Zone.Go("skinD").AddComponent<ActivePropSkinComponent>();
        ad.actionID = S.doorStete8; ad.targetGO = late;
        ad.stateValue = new[] { new StateValue { value = 1, actState = true }, new StateValue { value = 2, actState = false, actionDelay = 0.5f } };
        // After two frames, the skins are expected to be handed to an
        // ActivePropSkinComponentInPlay on VC_container and the original component removed. Every
        // target should already match its value 1 entries, including the on-start animator value
        // 4, with moved placed at (1, 0, 0) at once.
        Host.Frame(2);
        GameObject vc = GameObject.Find("VC_container");
        Assert.NotNull(vc.GetComponent<ActivePropSkinComponentInPlay>());
        Assert.False(GameObject.Find("skinA").GetComponent<ActivePropSkinComponent>());
        Assert.False(shown.activeSelf);
        Assert.Equal(4, Par(anim));
        Assert.Equal(new Vector3(1, 0, 0), moved.transform.position);

        W.ClearSounds();
        // Changing to 2 shows the target at once, while the 0.5 s animation delay keeps intPar at
        // 4. The tween from z 0 to 3 over 1 s is halfway at 0.5 s, z 1.5, inside the checked range
        // of 1 to 2.
        GameStates.Instance.setGameStateValue((int)st, 2);
        Host.Frame(2);
        Assert.True(shown.activeSelf);
        Assert.Equal(GameStates.tempGameStateValue, State(st));
        Assert.Equal(4, Par(anim));
        Host.Seconds(0.5f);
        Assert.InRange(moved.transform.position.z, 1f, 2f);
        Host.Seconds(0.6f);
        // By 1.1 s the animator reads 2, moved ends at (1, 0, 3), and sound ids 5, 9 and 11 have
        // each played.
        Assert.Equal(2, Par(anim));
        Assert.Equal(new Vector3(1, 0, 3), moved.transform.position);
        Assert.Equal(2, State(st));
        Assert.Equal(new[] { 5, 9, 11 }, W.Sounds().OrderBy(x => x));

        W.ClearSounds();
        // Setting 1 with true, false returns every target to its value 1 entry by 1.1 s without
        // any sound.
        GameStates.Instance.setGameStateValue((int)st, 1, true, false);
        Host.Seconds(1.1f);
        Assert.False(shown.activeSelf);
        Assert.Equal(1, Par(anim));
        Assert.Equal(new Vector3(1, 0, 0), moved.transform.position);
        Assert.Empty(W.Sounds());

        // A change with no delay cancels a pending delayed one.
        GameStates.Instance.setGameStateValue((int)S.doorStete8, 2);
        Host.Frame(2);
        GameStates.Instance.setGameStateValue((int)S.doorStete8, 1);
        // The cancelled 0.5 s deactivation would have run well within this second, so late must
        // still be active.
        Host.Seconds(1);
        Assert.True(late.activeSelf);
    }

    static void Hint(LocationScript1 loc)
    {
        loc.firstHintGO = Zone.Go("firstHint");
    }

    [Fact]
    public void FirstHintUntilTheMattressOpens()
    {
        // The hint is shown at start. matrasOpened hides it and saves 1 under
        // MenuMain.firstStartGameKey, and a second launch keeps it hidden.
        Zone.Start(0, 0, 0, Hint);
        Assert.True(Zone.Loc.firstHintGO.activeSelf);
        Zone.Loc.matrasOpened();
        Assert.False(Zone.Loc.firstHintGO.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt(MenuMain.firstStartGameKey));
        Continue(Hint);
        Assert.False(Zone.Loc.firstHintGO.activeSelf);
    }

    static void Balista(LocationScript1 loc)
    {
        // The Z part is a child of the Y part, which sits under the location turned 90 degrees
        // about y; the arrow start point is at (0, 1.5, 3).
        loc.balistaYGO = Zone.Go("balistaY", loc.gameObject);
        loc.balistaYGO.transform.rotation = Quaternion.Euler(0, 90, 0);
        loc.balistaZGO = Zone.Go("balistaZ", loc.balistaYGO);
        loc.arrowInitContGO = Zone.Go("arrowInit");
        loc.arrowInitContGO.transform.position = new Vector3(0, 1.5f, 3);
        GameObject a = Host.Prefab("arrow");
        // The arrow gets a thin collider 0.5 long along its z axis, a rigidbody and an audio
        // source, all set on the ArrowScript before it becomes loc.arrowPrefab.
        a.AddComponent<BoxCollider>().size = new Vector3(0.05f, 0.05f, 0.5f);
        ArrowScript s = a.AddComponent<ArrowScript>();
        s.rb = a.AddComponent<Rigidbody>();
        s.audioSource = a.AddComponent<AudioSource>();
        Host.Fill(s);
        loc.arrowPrefab = a;
    }

    // An enemy as its prefab holds it for an arrow: a body trigger, a hit collider handing hits on.
    static GameObject Enemy(Vector3 at)
    {
        // Built inactive and activated only at the end, because Unity delays Awake and OnEnable of
        // components added to an inactive object until activation. EnemieScript therefore starts
        // with all its fields set.
        GameObject g = Zone.Go("enemie");
        g.transform.position = at;
        g.SetActive(false);
        EnemieScript e = g.AddComponent<EnemieScript>();
        e.colMain = g.AddComponent<BoxCollider>();
        e.colMain.isTrigger = true;
        e.animator = g.AddComponent<Animator>();
        e.audioSorse = g.AddComponent<AudioSource>();
        NavMeshAgentOf(e, g.AddComponent<UnityEngine.AI.NavMeshAgent>());
        GameObject hodit = Zone.Go("hodit", g);
        hodit.AddComponent<AudioSource>();
        e.enemieHoditBehaviour = hodit.AddComponent<DementorHoditScript>();
        Host.Fill(e.enemieHoditBehaviour);
        GameObject hit = Zone.Go("hitCol", g);
        hit.tag = "hitEnemieTag";
        BoxCollider b = hit.AddComponent<BoxCollider>();
        // The hit collider is 6 tall, 1 wide and 0.6 deep, is tagged hitEnemieTag, and points back
        // at the enemy root.
        b.size = new Vector3(1, 6, 0.6f);
        e.colArrow = b;
        hit.AddComponent<ArrowHitEnemie>().mainParent = g;
        g.SetActive(true);
        return g;
    }

    static void NavMeshAgentOf(EnemieScript e, UnityEngine.AI.NavMeshAgent a)
    {
        // The agent is disabled and written into EnemieScript's private navMeshAgent field by
        // reflection. If that field is missing, GetField returns null and SetValue throws.
        a.enabled = false;
        typeof(EnemieScript).GetField("navMeshAgent", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(e, a);
    }

    [Fact]
    public void BallistaAimsReloadsAndItsArrowKills()
    {
        Zone.Start(0, 0, 0, Balista);
        Host.Seconds(0.5f);
        LocationScript1 loc = Zone.Loc;
        InventoryManager inv = InventoryManager.Instance;
        // Ballista control must switch to mode 2, enable its camera and remove the hero camera.
        loc.balistaShowControl();
        Assert.Equal(2, loc.currControlMode);
        Assert.True(loc.cameraBalistaGO.enabled);
        Assert.False(GameObject.Find("MainCameraHero"));
        Host.SetTouches(W.T(TouchPhase.Began));
        Host.Frame();
        // Twenty moves of dy 30 are expected to turn both the Z part and rotateContX to 340
        // degrees, that is, minus 20.
        for (int i = 0; i < 20; i++)
        {
            Host.SetTouches(W.T(TouchPhase.Moved, 512, 288, 0, 30));
            Host.Frame();
        }
        Host.SetTouches();
        Assert.Equal(340f, loc.balistaZGO.transform.eulerAngles.z, 1);
        Assert.Equal(340f, GameObject.Find("rotateContX").transform.eulerAngles.x, 1);

        // Firing before a reload must spawn no arrow. Reloading and then firing spends one arrow
        // and saves state 2 under balistatState0.
        inv.balistaFire();
        Host.Frame();
        Assert.Null(Object.FindObjectOfType<ArrowScript>());
        int arrows = PlayFabManager.Instance.arrowCount;
        inv.balistaReload();
        inv.balistaFire();
        Assert.Equal(arrows - 1, PlayFabManager.Instance.arrowCount);
        Assert.Equal(2, PlayerPrefs.GetInt("balistatState0"));
        // After 1.7 s, a second reload leaves the count at one less than the start, and no arrow
        // remains. Firing at the enemy 8 m ahead then spawns an arrow and saves state 1.
        Host.Seconds(1.7f);
        inv.balistaReload();
        Assert.Equal(arrows - 1, PlayFabManager.Instance.arrowCount);
        Assert.Null(Object.FindObjectOfType<ArrowScript>());
        GameObject enemy = Enemy(new Vector3(0, 0, 8));
        inv.balistaFire();
        Assert.NotNull(Object.FindObjectOfType<ArrowScript>());
        Assert.Equal(1, PlayerPrefs.GetInt("balistatState0"));
        // Within 0.5 s the arrow is expected to be gone, the enemy's intPar to be 5,
        // Enemy_Kill_Balista to be reported and no exception to be logged.
        Host.Seconds(0.5f);
        Assert.Equal(5, Par(enemy));
        Assert.Contains(Host.AnalyticsEvents, e => e.name == "Enemy_Kill_Balista");
        Assert.Empty(Host.Exceptions);
        Assert.Null(Object.FindObjectOfType<ArrowScript>());

        // With no arrows, a reload opens menuGetArrow and keeps the state at 1. Leaving control
        // returns to mode 1 with the hero camera enabled.
        PlayFabManager.Instance.arrowCount = 0;
        inv.balistaReload();
        Host.Frame();
        Assert.Contains("menuGetArrow", MainScene.Show());
        Assert.Equal(1, State(S.balistatState));
        inv.balistaBackFromControl();
        Assert.Equal(1, loc.currControlMode);
        Assert.True(GameObject.Find("MainCameraHero").GetComponent<Camera>().enabled);
    }
}
