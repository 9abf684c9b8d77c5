// The main scene ("sceneMain") as the Unity scene holds it, built for the stand-in host, and the
// helpers the example and the tests share: start the game, press a button, read what the menu shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandIn;
using Object = UnityEngine.Object;

public static class MainScene
{
    static List<Component> made = new List<Component>();

    public static void Register()
    {
        Host.RegisterScene("sceneMain", Build);
        Host.RegisterScene("scene1", () => { }); // the zone: not written, holds nothing
        Host.RegisterScene("House", () => { });
    }

    /// <summary>
    /// Starts the game as a new process would: a fresh host (PlayerPrefs from prefsPath, null = a new
    /// temp file), the main scene loaded and run for 2 seconds. device, if given, sets the device's
    /// screen and system language before the scene loads.
    /// </summary>
    public static void Start(string prefsPath = null, Action device = null)
    {
        Host.Reset(prefsPath);
        if (device != null) device();
        Register();
        Host.LoadFirstScene("sceneMain");
        Host.Seconds(2);
    }

    /// <summary>
    /// A button press: "Class.method" with its arguments, called on the active instance of that class
    /// (or statically), then a second of frames. Returns what the method returned.
    /// </summary>
    public static object Press(string press, params object[] args)
    {
        string[] p = press.Split('.');
        Type t = typeof(MenuMain).Assembly.GetType(p[0]) ?? throw new ArgumentException("no class " + p[0]);
        MethodInfo m = t.GetMethods().First(x => x.Name == p[1] && x.GetParameters().Length >= args.Length);
        object[] a = m.GetParameters().Select((x, i) => i < args.Length ? Convert.ChangeType(args[i], x.ParameterType) : x.DefaultValue).ToArray();
        object target = m.IsStatic ? null : Find(t) ?? throw new InvalidOperationException("no active " + p[0]);
        object r = m.Invoke(target, a);
        Host.Seconds(1);
        return r;
    }

    /// <summary>The active instance of a class in the loaded scenes (null if none).</summary>
    public static Object Find(Type t)
    {
        return Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(t.IsInstanceOfType);
    }

    /// <summary>
    /// What the menu shows, in three lines: language and the counters (PlayFabManager's, which the menus
    /// display), the slot list's rows, the open panels (Animator intPar 1, inside no closed panel).
    /// </summary>
    public static string Show()
    {
        PlayFabManager p = PlayFabManager.Instance;
        string lives = p.infinityLives == 1 ? "unlimited" : p.livesCount + (p.waitLives == 1 ? " (next in " + p.timeToAddLive + ")" : "");
        MenuSetSlotScript s = MenuMain.Instance.menuSetSlotGO.GetComponent<MenuSetSlotScript>();
        string[] rows = new string[3];
        for (int i = 0; i < 3; i++)
            rows[i] = s.TextSaveTittle[i].text + ": " + (!s.panelLoadGameGO[i].activeSelf ? "new game"
                : string.Join(", ", s.TextDifficulty[i].text, s.TextZone[i].text, s.TextEnenie[i].text, s.TextKillEnemiesCount[i].text));
        List<string> open = Object.FindObjectsOfType<Animator>().Where(Open).Select(a => a.name).ToList();
        if (MenuMain.Instance.loadingSceneMenu.activeInHierarchy) open.Add("loading " + MenuMain.Instance.loadingSceneMenuText.text);
        return "lang " + MenuMain.Instance.getCurrLangName() + " | coins " + p.coinsCount + " | lives " + lives
            + " | hints " + (p.infinityHints == 1 ? "unlimited" : p.hintsCount.ToString()) + " | scene " + SceneManager.GetActiveScene().name
            + "\nslots: " + string.Join(" | ", rows) + "\nopen: " + string.Join(", ", open);
    }

    // A panel is open when its intPar is 1 (0 for the main menu and a message, open by default) and no panel around it is
    // closed; a menu monster while it is active.
    static bool Open(Animator a)
    {
        if (a.GetComponent<EnemieMainMenuScript>()) return true;
        int v = a.GetInteger("intPar");
        bool open = v == 1 || v == 0 && (a.GetComponent<MenuMain>() || a.GetComponent<MsgMenu>());
        Transform up = a.transform.parent;
        return open && (up == null || up.GetComponentInParent<Animator>() == null || Open(up.GetComponentInParent<Animator>()));
    }

    /// <summary>Builds what sceneMain holds, wired as the scene wires it. Awake runs after the build, in this order.</summary>
    public static void Build()
    {
        made.Clear();
        TextDataSO text = Resources.Load<TextDataSO>("TextData");

        // The managers; PlayFabManager first (FBManager.Awake uses it). Kept across loads: a reloaded
        // scene's copy destroys itself.
        GameObject managers = Go("managers", null);
        Add<DoNotDestroyOnLoad2>(managers);
        Add<PlayFabManager>(Go("PlayFabManager", managers));
        GameSettings settings = Add<GameSettings>(Go("GameSettings", managers));
        Add<GameStates>(Go("GameStates", managers)).debugVal = new tempValToDebug[0];
        SoundManager sound = Add<SoundManager>(Go("SoundManager", managers));
        Add<SocialManager>(Go("SocialManager", managers));
        AdsManager ads = Add<AdsManager>(Go("AdsManager", managers));
        Add<InAppPurchaseManager>(Go("InAppPurchaseManager", managers));
        Add<FBManager>(Go("FBManager", managers));

        // The menu canvas, kept across loads the same way; the hint manager and the in-game HUD live on it.
        GameObject canvas = Go("menuCanvas", null);
        Add<DoNotDestroyOnLoad>(canvas);
        Add<HintManager>(Go("hintManager", canvas));
        InventoryManager inv = Add<InventoryManager>(Go("inventory", canvas));
        inv.itemAnimContainer = Go("itemAnimContainer", inv.gameObject);
        inv.itemInPanelContainer = Go("itemInPanelContainer", inv.gameObject);
        InvInHandScript hand = Add<InvInHandScript>(Go("inHand", inv.gameObject));
        Holders<Text>(hand, "amountTextGO");
        inv.inHandGO = hand.gameObject;
        inv.joystickGO = Add<FixedJoystick>(Go("moveJoystick", inv.gameObject)).gameObject;
        inv.cellGO = new GameObject[12];
        for (int i = 0; i < inv.cellGO.Length; i++)
        {
            cellScript c = Add<cellScript>(Go("cell" + i, inv.gameObject));
            c.ind = i;
            Holders<Text>(c, "amountTextGO");
            inv.cellGO[i] = c.gameObject;
        }
        Holders<Image>(inv, "sitHudGo", "upHudGo", "hintFonHudGo", "inHandFonHudGo", "stickBackHugGo", "stickHandleHugGo");
        Holders<Slider>(inv, "sensitivitySliderGO");
        inv.sensitivitySliderGO.GetComponent<Slider>().onValueChanged.AddListener(settings.setSensitivityControl);

        // The main menu and every panel it drives (an Animator's intPar 1 shows a panel, 2 hides it).
        MenuMain menu = Panel<MenuMain>("menuMain", canvas);
        MenuSetSlotScript slots = Panel<MenuSetSlotScript>("menuSetSlot", canvas);
        Arrays(slots, 3);
        menu.menuSetSlotGO = slots.gameObject;
        LanguageListenerBasic logo = Add<LanguageListenerBasic>(Go("logo", menu.gameObject)); // the title, one prefab a language
        typeof(LanguageListenerBasic).GetField("resourcesPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(logo, "lang/logo");
        logo.parentGO = logo.gameObject;
        for (int i = 0; i < 6; i++) Host.RegisterResource("lang/logo" + i, Host.Prefab("logo" + i));
        menu.menuGetCoinsGO = Panel<MenuGetCoinsScript>("menuGetCoins", canvas).gameObject;
        menu.menuGetLivesGO = Panel<MenuGetLivesScript>("menuGetLives", canvas).gameObject;
        menu.getHintsMenuGO = Panel<MenuGetHintsScript>("menuGetHints", canvas).gameObject;
        menu.MenuGetArrowGO = Panel<MenuGetArrowScript>("menuGetArrow", canvas).gameObject;
        menu.DailyPrizMenuGO = Panel<MenuDailyPrizeScript>("menuDailyPrize", canvas).gameObject;
        menu.menuInfoGO = ads.infoPanelGO = Panel<MenuInfoScript>("menuInfo", canvas).gameObject;
        menu.MenuYouDeadGO = Panel<MenuYouDeadScript>("menuYouDead", canvas).gameObject;
        menu.PanelDamageGO = Panel<PanelDamageScript>("panelDamage", canvas).gameObject;
        menu.EnemieSpawnPanelGO = Panel<EnemieSpawnPanelScript>("panelEnemieSpawn", canvas).gameObject;
        menu.PanelArrowsAddedGO = Panel<PanelArrowsAddedScript>("panelArrowsAdded", canvas).gameObject;
        menu.finalPanelGO = Panel<Animator>("finalPanel", canvas).gameObject;
        panelLoadingScript loading = Add<panelLoadingScript>(Go("loadingSceneMenu", canvas));
        LoadingAnimScript spinner = Add<LoadingAnimScript>(Go("loadAnim", loading.gameObject));
        spinner.speed1 = 6; spinner.speed2 = -4; spinner.speed3 = 3; // degrees a frame, as the scene sets them
        loading.loadAnimGO = spinner.gameObject;
        menu.loadingSceneMenu = loading.gameObject;
        menu.loadingSceneMenuText = Add<Text>(Go("loadingText", loading.gameObject));
        menu.menuMsgCont = Go("menuMsgCont", canvas);
        menu.LocationPanelCanvasContainer = Go("LocationPanelCanvasContainer", canvas); // the puzzle panels open in it
        menu.conFigSlotContainerGO = Go("conFigSlotContainer", canvas);
        menu.menuShopContainerGO = Go("menuShopContainer", canvas);
        menu.listObj3dGoContGO = Panel<Animator>("listObj3dGoCont", canvas).gameObject;
        menu.listObj3dGoContINGO = Go("listObj3dGoContIN", menu.listObj3dGoContGO);
        menu.Shop3dGoContGO = Panel<Animator>("Shop3dGoCont", canvas).gameObject;
        menu.Shop3dGoContINGO = Go("Shop3dGoContIN", menu.Shop3dGoContGO);

        // The config panel: its sliders and on/off buttons joined to what they call.
        MenoConfig config = Panel<MenoConfig>("menuConfig", canvas);
        menu.menuConfigGO = config.gameObject;
        Arrays(config, 6);
        config.realStickGO = inv.joystickGO;
        config.stickGO = Go("stickGO", config.gameObject); // the stick preview at its layout place, in its box
        config.stickGO.transform.localPosition = new Vector3(-300, -150, 0);
        config.cornerLeftBottomGo = Go("cornerLeftBottomGo", config.gameObject);
        config.cornerLeftBottomGo.transform.localPosition = new Vector3(-400, -200, 0);
        config.cornerRightTopGo = Go("cornerRightTopGo", config.gameObject);
        config.cornerRightTopGo.transform.localPosition = new Vector3(400, 200, 0);
        Holders<Image>(config, "sitHudGo", "hintFonHudGo", "inHandFonHudGo", "stickBackHugGo", "stickHandleHugGo");
        Holders<Slider>(config, "soundSliderGO", "musicSliderGO", "sensitivitySliderGO", "transparenceSliderGO");
        config.soundSliderGO.GetComponent<Slider>().onValueChanged.AddListener(sound.setSoundVolume);
        config.musicSliderGO.GetComponent<Slider>().onValueChanged.AddListener(v => { sound.setMusicVolume(v); menu.changeMusicVolume(); });
        config.sensitivitySliderGO.GetComponent<Slider>().onValueChanged.AddListener(settings.setSensitivityControl);
        config.transparenceSliderGO.GetComponent<Slider>().onValueChanged.AddListener(v => { settings.setAlphaHud(v); config.setAlphaHud(v); });
        Holders<Button>(config, "sOnGO", "sOffGO", "mOnGO", "mOffGO");
        Click(config.sOnGO, sound.muteSound, config.changeMuted);
        Click(config.sOffGO, sound.unMuteSound, config.changeMuted);
        Click(config.mOnGO, sound.muteMusic, menu.muteMusic, config.changeMuted);
        Click(config.mOffGO, sound.unMuteMusic, menu.unMuteMusic, config.changeMuted);

        // The prefabs (assets): the message, the new-game wizard's panels with their 3D lists, the shop.
        MsgMenu msg = Add<MsgMenu>(Prefab("menuMsg"));
        menu.menuMsgPrefab = msg.gameObject;
        MenuSelectZoneScript zone = Add<MenuSelectZoneScript>(Prefab("MenuSelectZone"));
        zone.listObjContGO = Go("listObjCont", zone.gameObject);
        zone.listObjGO = Objs("zone", zone.listObjContGO, Enum.GetValues(typeof(GameSettings.GameStateZoneInd)).Length);
        menu.MenuSelectZonePrefab = zone.gameObject;
        MenuSelectEnemieScript enemie = Add<MenuSelectEnemieScript>(Prefab("MenuSelectEnemie"));
        MenuSelectEnemies3dScript enemie3d = Add<MenuSelectEnemies3dScript>(Host.Prefab("MenuSelectEnemies3d"));
        enemie3d.listObjContGO = Go("listObjCont", enemie3d.gameObject);
        enemie3d.listObjGO = Objs("enemie", enemie3d.listObjContGO, Enum.GetValues(typeof(GameSettings.GameStateEnemieType)).Length);
        enemie.listObj3dPrefab = enemie3d.gameObject;
        menu.MenuSelectEnemiePrefab = enemie.gameObject;
        MenuSelectDifficultyScript diff = Add<MenuSelectDifficultyScript>(Prefab("MenuSelectDifficulty"));
        diff.listObjContGO = Go("listObjCont", diff.gameObject);
        diff.listObjGO = Objs("difficulty", diff.listObjContGO, Enum.GetValues(typeof(GameSettings.GameStateDifficulty)).Length);
        menu.MenuSelectDifficultyPrefab = diff.gameObject;
        MenuShopScript shop = Add<MenuShopScript>(Prefab("MenuShop"));
        MenuShop3dScript shop3d = Add<MenuShop3dScript>(Host.Prefab("MenuShop3d"));
        shop3d.listObjContGO = Go("listObjCont", shop3d.gameObject);
        shop3d.listObjGO = Objs("item", shop3d.listObjContGO, Enum.GetValues(typeof(GameSettings.GameStateEnemieType)).Length - 2);
        shop.listObj3dPrefab = shop3d.gameObject;
        menu.MenuShopPrefab = shop.gameObject;

        // The 3D monsters of the main menu (scene objects: rebuilt on every load), and the camera.
        MenuMainEnemieContScript cont = Add<MenuMainEnemieContScript>(Go("menuEnemiesCont", null));
        cont.enArGO = new GameObject[3];
        cont.enArGoScript = new EnemieMainMenuScript[3];
        for (int i = 0; i < 3; i++)
        {
            cont.enArGoScript[i] = Panel<EnemieMainMenuScript>("menuEnemie" + i, cont.gameObject);
            cont.enArGO[i] = cont.enArGoScript[i].gameObject;
            cont.enArGO[i].SetActive(false);
        }
        GameObject cam = Go("Main Camera", null);
        cam.tag = "MainCamera";
        Camera camera = Add<Camera>(cam);
        camera.orthographic = true;
        camera.orthographicSize = 5;
        Add<CameraResize>(cam);

        // The text table to every script that reads it, then blank objects for the still-empty fields.
        foreach (Component c in made)
        {
            FieldInfo f = c.GetType().GetField("textData");
            if (f != null && f.GetValue(c) == null) f.SetValue(c, text);
            Host.Fill(c);
        }
    }

    static GameObject Go(string name, GameObject parent)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        return g;
    }

    static GameObject Prefab(string name)
    {
        GameObject g = Host.Prefab(name);
        g.AddComponent<Animator>();
        return g;
    }

    static T Add<T>(GameObject g) where T : Component
    {
        return (T)Add(g, typeof(T));
    }

    static Component Add(GameObject g, Type t)
    {
        Component c = g.AddComponent(t);
        made.Add(c);
        return c;
    }

    // A menu panel: its own object with an Animator and the panel's script.
    static T Panel<T>(string name, GameObject parent) where T : Component
    {
        GameObject g = Go(name, parent);
        if (typeof(T) != typeof(Animator)) g.AddComponent<Animator>();
        return Add<T>(g);
    }

    static GameObject[] Objs(string name, GameObject parent, int n)
    {
        GameObject[] a = new GameObject[n];
        for (int i = 0; i < n; i++) a[i] = Go(name + i, parent);
        return a;
    }

    // Sets the named GameObject fields of c to new child objects holding a T.
    static void Holders<T>(Component c, params string[] fields) where T : Component
    {
        foreach (string f in fields) c.GetType().GetField(f).SetValue(c, Add<T>(Go(f, c.gameObject)).gameObject);
    }

    // Fills every still-empty (null or 0-long) public array of objects or engine components with n new children.
    static void Arrays(Component c, int n)
    {
        foreach (FieldInfo f in c.GetType().GetFields())
        {
            Type e = f.FieldType.GetElementType();
            if (e == null || ((Array)f.GetValue(c))?.Length > 0 || !(e == typeof(GameObject) || typeof(Component).IsAssignableFrom(e))) continue;
            Array a = Array.CreateInstance(e, n);
            for (int i = 0; i < n; i++)
            {
                GameObject g = Go(f.Name + i, c.gameObject);
                a.SetValue(e == typeof(GameObject) ? g : (object)Add(g, e), i);
            }
            f.SetValue(c, a);
        }
    }

    static void Click(GameObject button, params UnityAction[] calls)
    {
        foreach (UnityAction a in calls) button.GetComponent<Button>().onClick.AddListener(a);
    }
}
