// The zone scene "scene1" as its scene and prefabs hold what the zone jobs need (hero, location, debug text,
// item icons), built on the example's main scene (the HUD, the inventory's cells and hand live there).
// Zone.Start plays a new game through MenuMain, so MenuMain's own flow loads the scene.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

public static class Zone
{
    public static GameObject Go(string name, GameObject parent = null)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        return g;
    }

    /// <summary>The scene's hero and location (null when no zone is loaded).</summary>
    public static HeroScript Hero { get { GameObject g = GameObject.Find("heroFpsCapsule"); return g ? g.GetComponent<HeroScript>() : null; } }
    public static LocationScript1 Loc { get { GameObject g = GameObject.Find("Location"); return g ? g.GetComponent<LocationScript1>() : null; } }

    /// <summary>
    /// New game in slot (zone 0, the monster type, the difficulty; one life spent) through MenuMain's presses
    /// (slot list, slot, zone, monster, difficulty);
    /// scene1 loads with extra run on its location before the blank fields are filled (enemy prefabs, doors,
    /// traps...); then the wake-up animation ends and the hero has control. Monsters come 10 s after the load.
    /// </summary>
    public static void Start(int slot = 0, int enemie = 0, int difficulty = 0, Action<LocationScript1> extra = null)
    {
        Register(extra);
        MainScene.Press("MenuMain.showSetCurrSlot");
        MainScene.Press("MenuMain.startConfigNewGameInSlot", slot);
        MainScene.Press("MenuMain.continueConfigGameInEnemies", 0);
        MainScene.Press("MenuMain.continueConfigGameInDifficukty", enemie);
        MainScene.Press("MenuMain.finishConfigGame", difficulty);
        WakeUp();
    }

    /// <summary>Registers the zone's builder for "scene1" and the item icons (prefabs holding an Image).</summary>
    public static void Register(Action<LocationScript1> extra = null)
    {
        Host.RegisterScene("scene1", () => Build(extra));
        for (int i = 1; i <= Enum.GetValues(typeof(Items.gameItems)).Length; i++)
        {
            GameObject icon = Host.Prefab("item" + i);
            icon.AddComponent<Image>();
            Host.RegisterResource("InventoryItems/item" + i, icon);
        }
    }

    /// <summary>The wake-up camera's animation ends (its animation event), then a frame.</summary>
    public static void WakeUp()
    {
        foreach (CamearaAnimStart c in UnityEngine.Object.FindObjectsOfType<CamearaAnimStart>()) c.gameObject.SendMessage("endAnimation");
        Host.Frame();
    }

    static void Build(Action<LocationScript1> extra)
    {
        BoxCollider floor = Go("floor").AddComponent<BoxCollider>();
        floor.size = new Vector3(40, 1, 40);
        floor.transform.position = new Vector3(0, -0.5f, 0);
        Go("VC_container");
        Go("debugTexCameras").AddComponent<Text>();

        // The hero: a capsule body; the camera rig (posCont > rotateContY > rotateContX > sitUpCont) follows it.
        GameObject hero = Go("heroFpsCapsule");
        hero.tag = "hero";
        hero.transform.position = new Vector3(0, 1, 0);
        hero.AddComponent<Rigidbody>();
        CapsuleCollider capsule = hero.AddComponent<CapsuleCollider>();
        capsule.height = 1.8f;
        capsule.center = new Vector3(0, 0.4f, 0);
        HeroMoveController move = hero.AddComponent<HeroMoveController>();
        HeroScript hs = hero.AddComponent<HeroScript>();
        hero.AddComponent<ZoneIndScript>();
        GameObject sitUp = Go("sitUpCont", Go("rotateContX", Go("rotateContY", Go("posCont"))));
        sitUp.transform.localPosition = new Vector3(0, move.topPosY, 0);
        HeroGoAnimatorScript goAnim = Go("heroGoAnim", sitUp).AddComponent<HeroGoAnimatorScript>();
        goAnim.heroScript = hs;
        hs.heroGoAnimator = goAnim.gameObject.AddComponent<Animator>();
        Go("MainCameraHero", goAnim.gameObject).AddComponent<Camera>();
        move.bottomCollider = capsule;
        move.topCollider = capsule;
        hs.camearDeadPrefab = Host.Prefab("cameraDead");
        hs.camearDeadPrefab.AddComponent<Camera>();
        hs.camearDeadPrefab.AddComponent<CameraAnimDeadScript>();
        hs.camearWakeUpPrefab = Host.Prefab("cameraWakeUp");
        hs.camearWakeUpPrefab.AddComponent<Camera>();
        hs.camearWakeUpPrefab.AddComponent<CamearaAnimStart>();

        // The location: its controller and touch controller; the spawn point above the floor.
        GameObject location = Go("Location");
        LocationScript1 loc = location.AddComponent<LocationScript1>();
        location.AddComponent<LocationController2>();
        hs.currLocationGO = move.currLocationGO = location;
        loc.heroGO = hero;
        loc.heroSpawnPositionGO = Go("heroSpawnPosition", location).transform;
        loc.heroSpawnPositionGO.position = new Vector3(0, 1, 0);
        loc.killFirePartillesGO = new GameObject[0];
        if (extra != null) extra(loc);
        foreach (Component c in new Component[] { hs, move, goAnim, loc }) Host.Fill(c);
    }
}
