/*
 * Drives the main menu of a Unity game: it picks and stores the interface language, plays and
 * fades menu music, and mirrors coin, life and hint counters from PlayFabManager into the HUD
 * while the menu is shown. A chain of panels (slot, zone, enemy, difficulty) builds a
 * SaveSlotState for a new game. Each step hides one panel, waits half a second and shows the next.
 * Starting or continuing a game spends a life, initialises the slot in four managers, and loads
 * the zone scene behind a progress panel. Returning to the menu, finishing the game or dying comes
 * back through this class, which also holds a daily prize shown while a zone is open until the
 * menu returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuMain : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs key for the chosen language index; Awake, getSystemLanguage and setLang all read
    /// or write it.
    /// </summary>
    public static String CURR_LANG_KEY = "CURR_LANG_KEY";
    /// <summary>
    /// PlayerPrefs key for the flag that setFirstStart writes once.
    /// </summary>
    public static String firstStartGameKey = "firstStartGameKey";

    /// <summary>
    /// Enum values are the indices into langNames and the ints stored under CURR_LANG_KEY, so the
    /// order here must match langNames element by element.
    /// </summary>
    public enum languages // индексы языков
    {
        rus,
        eng,
        ger,
        esp,
        ital,
        fra
    };

    //********************************************sound
    public AudioSource audioSource;
    public AudioClip musicMenu;
    public AudioClip musicFinishScene;
    public AudioClip hunt1;
    public AudioClip hunt2;
    public AudioClip hunt3;
    /// <summary>
    /// Set by stopMusic and stopMenuMusic and read each frame by fadeMusic; the play methods clear
    /// it so a new track is not faded out.
    /// </summary>
    bool inFadeAudioSource;


    /// <summary>
    /// When music is muted nothing happens, not even the clip assignment, so a later unMuteMusic
    /// replays whichever clip was assigned last.
    /// </summary>
    public void playMusicMenuMain()
    {
        if (!SoundManager.GetMusicMuted())
        {
            audioSource.volume = SoundManager.GetMusicVolume();
            audioSource.clip = musicMenu;
            audioSource.Play();
            inFadeAudioSource = false;
        }
    }

    public void playMusicMenuFinish()
    {
        if (!SoundManager.GetMusicMuted())
        {
            audioSource.volume = SoundManager.GetMusicVolume();
            audioSource.clip = musicFinishScene;
            audioSource.Play();
            inFadeAudioSource = false;
        }
    }

    /// <summary>
    /// Picks one of three tracks from a uniform roll in [0,1]: for example 0.2 gives hunt1, 0.5
    /// gives hunt2 and 0.9 gives hunt3.
    /// </summary>
    public void playMusicHunt()
    {
        if (!SoundManager.GetMusicMuted())
        {
            audioSource.volume = SoundManager.GetMusicVolume();
            float huntTrackRoll = UnityEngine.Random.value;
            if (huntTrackRoll < .33)
            {
                audioSource.clip = hunt1;
            }
            else if (huntTrackRoll < .66)
            {
                audioSource.clip = hunt2;
            }
            else
            {
                audioSource.clip = hunt3;
            }

            audioSource.Play();
            inFadeAudioSource = false;
        }
    }

    public void changeMusicVolume()
    {
        audioSource.volume = SoundManager.GetMusicVolume();
    }

    /// <summary>
    /// Stops playback but keeps the clip and volume, which unMuteMusic relies on to resume the same
    /// track from its start.
    /// </summary>
    public void muteMusic()
    {
        audioSource.Stop();
    }

    /// <summary>
    /// Does not check SoundManager, so it plays even if the music setting is still muted.
    /// </summary>
    public void unMuteMusic()
    {
        audioSource.Play();
    }

    /// <summary>
    /// Both stop methods only raise the fade flag; the actual volume ramp runs from Update through
    /// fadeMusic.
    /// </summary>
    private void stopMenuMusic()
    {
        inFadeAudioSource = true;
    }

    public void stopMusic()
    {
        inFadeAudioSource = true;
    }

    //постепенное затихание громкости звука
    private void fadeMusic()
    {
        // Runs once per frame from Update, lowering volume by 0.01 per frame, so a fade from 1.0
        // takes about 96 frames before the volume drops under 0.05 and playback stops.
        if (inFadeAudioSource)
        {
            if (audioSource.volume < .05)
            {
                audioSource.Stop();
                inFadeAudioSource = false;
            }

            audioSource.volume -= .01f;
        }
    }

    //отрисовка локации
    public GameObject LocationPanelCanvasContainer;
    /// <summary>
    /// Fetched in Start; show and hide drive it through the intPar parameter, 1 to show and 2 to
    /// hide.
    /// </summary>
    private Animator animator;
    //управление языком
    public int currLang = 1;
    /// <summary>
    /// Set only by the first instance to run Awake; later instances return early from Awake without
    /// reading PlayerPrefs.
    /// </summary>
    public static MenuMain Instance;
    string[] langNames = {"RU", "EN", "GER", "ESP", "IT", "FR"};
    /// <summary>
    /// Gates the per-frame HUD refresh in Update; show sets it true and hide sets it false.
    /// </summary>
    private bool isShow = true;

    /// <summary>
    /// Throws if currLang is outside 0 to 5, which can happen if PlayerPrefs holds another value,
    /// since the stored int is used unchecked.
    /// </summary>
    public string getCurrLangName()
    {
        return langNames[currLang];
    }


    /// <summary>
    /// A stored choice wins and is only re-announced through LANGUAGE_CHANGED, without saving again
    /// or pushing it to PlayFabManager. Otherwise the device language is mapped through setLang,
    /// which stores it and so makes later starts take the first branch.
    /// </summary>
    private void getSystemLanguage()
    {
        if (PlayerPrefs.HasKey(CURR_LANG_KEY))
        {
            currLang = PlayerPrefs.GetInt(CURR_LANG_KEY);
            EventManager.TriggerEvent(MyEventsNames.LANGUAGE_CHANGED, true);
            return;
        }

        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            setLang((int) languages.rus);
        }
        else if (Application.systemLanguage == SystemLanguage.English)
        {
            setLang((int) languages.eng);
        }
        else if (Application.systemLanguage == SystemLanguage.German)
        {
            setLang((int) languages.ger);
        }
        else if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            setLang((int) languages.esp);
        }
        else if (Application.systemLanguage == SystemLanguage.Italian)
        {
            setLang((int) languages.ital);
        }
        else if (Application.systemLanguage == SystemLanguage.French)
        {
            setLang((int) languages.fra);
        }
    }

    /// <summary>
    /// Order matters: the value is stored and flushed before LANGUAGE_CHANGED fires, so listeners
    /// that read PlayerPrefs see the new index. Calling it with no argument selects index 0,
    /// Russian.
    /// </summary>
    public void setLang(int lang = 0)
    {
        currLang = lang;
        PlayerPrefs.SetInt(CURR_LANG_KEY, currLang);
        PlayerPrefs.Save();
        EventManager.TriggerEvent(MyEventsNames.LANGUAGE_CHANGED, true);
        Debug.Log(CURR_LANG_KEY + currLang);
        PlayFabManager.Instance.saveLangToPlayFab();
    }

    /// <summary>
    /// Zero until setFirstStart stores 1; Awake loads the stored value.
    /// </summary>
    public int firstStartGame;

    //management live count
    public Text livesCountText;
    public GameObject ImageLivesPlusGO;
    public GameObject infinityLivesIMageGO;
    public Text timeToAddLives;

    //management hints count
    public Text hintsCountText;
    public GameObject ImageHintsPlusGO;
    public GameObject infinityHintsIMageGO;

    //management coins count
    public Text coinsCountText;

    /// <summary>
    /// Runs every frame: fading always continues, but the counter widgets are refreshed only while
    /// the menu is shown.
    /// </summary>
    private void Update()
    {
        fadeMusic();
        if (isShow)
        {
            coinsCountText.text = PlayFabManager.Instance.coinsCount.ToString();

            // A value of 1 means unlimited lives, so the count, timer, plus icon and get-lives
            // button are hidden and only the infinity image stays.
            if (PlayFabManager.Instance.infinityLives == 1)
            {
                btnGetLivesGO.SetActive(false);
                livesCountText.gameObject.SetActive(false);
                timeToAddLives.gameObject.SetActive(false);
                ImageLivesPlusGO.SetActive(false);
                infinityLivesIMageGO.SetActive(true);
            }
            else
            {
                btnGetLivesGO.SetActive(true);
                livesCountText.gameObject.SetActive(true);
                timeToAddLives.gameObject.SetActive(true);
                ImageLivesPlusGO.SetActive(true);
                infinityLivesIMageGO.SetActive(false);
                livesCountText.text = PlayFabManager.Instance.livesCount.ToString();

                // The refill countdown shows only while waitLives is 1; otherwise the text is
                // cleared so no stale time remains.
                if (PlayFabManager.Instance.waitLives == 1)
                {
                    timeToAddLives.text = (PlayFabManager.Instance.timeToAddLive).ToString();
                }
                else
                {
                    timeToAddLives.text = String.Empty;
                }
            }

            // Same pattern as lives: a value of 1 for infinityHints swaps the hint count and its
            // button for the infinity image.
            if (PlayFabManager.Instance.infinityHints == 1)
            {
                btnGetHintsMenuGO.SetActive(false);
                hintsCountText.gameObject.SetActive(false);
                ImageHintsPlusGO.SetActive(false);
                infinityHintsIMageGO.SetActive(true);
            }
            else
            {
                btnGetHintsMenuGO.SetActive(true);
                hintsCountText.gameObject.SetActive(true);
                ImageHintsPlusGO.SetActive(true);
                infinityHintsIMageGO.SetActive(false);
                hintsCountText.text = PlayFabManager.Instance.hintsCount.ToString();
            }
        }
    }

    //menu enimies
    GameObject menuEnemiesContGO;
    /// <summary>
    /// Pointer position from the previous drag event, so each move applies only the distance
    /// travelled since then.
    /// </summary>
    Vector3 prevRotEnemiePointerPos;
    Vector3 currRotEnemiePointerPos;
    /// <summary>
    /// Pointer position at press time, compared on release to tell a tap from a drag.
    /// </summary>
    Vector3 downShowAttackPos;

    private void Awake()
    {
        if (!Instance)
        {
            Instance = this;
        }
        else
        {
            return;
        }

        //init lang
        if (PlayerPrefs.HasKey(CURR_LANG_KEY))
        {
            currLang = PlayerPrefs.GetInt(CURR_LANG_KEY);
        }

        if (PlayerPrefs.HasKey(firstStartGameKey))
        {
            firstStartGame = PlayerPrefs.GetInt(firstStartGameKey);
        }
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    // Use this for initialization
    void Start()
    {
        // Start hides the loading panel and the ad panel so neither shows before a scene load asks
        // for it.
        animator = gameObject.GetComponent(typeof(Animator)) as Animator;
        isShow = true;
        getSystemLanguage();
        loadingSceneMenu.SetActive(false);
        loadingSceneMenu.GetComponent<panelLoadingScript>().hide();
        PanelLoadIntertititalAdGO.SetActive(false);

        playMusicMenuMain();
    }

    /// <summary>
    /// The flag lets callers returning from a scene or sub-menu keep the current menu enemy instead
    /// of asking the container to show a new one.
    /// </summary>
    public void show(bool needChangeEnemie = true)
    {
        animator.SetInteger("intPar", 1);
        InventoryManager.Instance.totalHide();
        isShow = true;
        if (needChangeEnemie)
        {
            changeEnemieAtMenu();
        }
    }

    //menu enemie
    void changeEnemieAtMenu()
    {
        // If the container is not in the scene yet, waitToActiveScene polls for it instead of
        // failing.
        if (!menuEnemiesContGO)
        {
            menuEnemiesContGO = GameObject.Find("menuEnemiesCont");
        }

        if (menuEnemiesContGO)
        {
            Debug.Log("changeEnemieAtMenu");
            menuEnemiesContGO.GetComponent<MenuMainEnemieContScript>().show();
        }
        else
        {
            StartCoroutine(waitToActiveScene());
        }
    }

    /// <summary>
    /// Also tells the enemy container to hide if it can be found; the animator value 2 plays the
    /// hide state.
    /// </summary>
    public void hide()
    {
        animator.SetInteger("intPar", 2);
        isShow = false;
        if (!menuEnemiesContGO)
        {
            menuEnemiesContGO = GameObject.Find("menuEnemiesCont");
        }

        if (menuEnemiesContGO)
        {
            menuEnemiesContGO.GetComponent<MenuMainEnemieContScript>().hide();
        }
    }

    /// <summary>
    /// Retries every 0.2 seconds, starting a fresh coroutine each time, with no limit, until
    /// menuEnemiesCont exists, then shows it.
    /// </summary>
    IEnumerator waitToActiveScene()
    {
        yield return new WaitForSeconds(.2f);
        menuEnemiesContGO = GameObject.Find("menuEnemiesCont");
        if (menuEnemiesContGO)
        {
            Debug.Log("waitToActiveScene");
            menuEnemiesContGO.GetComponent<MenuMainEnemieContScript>().show();
        }
        else
        {
            StartCoroutine(waitToActiveScene());
        }
    }

    /// <summary>
    /// Press handler: seeds both the drag reference and the tap origin with the same pointer
    /// position.
    /// </summary>
    public void downRotateEnemie()
    {
        prevRotEnemiePointerPos = Input.mousePosition;
        downShowAttackPos = Input.mousePosition;
    }

    /// <summary>
    /// The previous position is updated before the container check, so a drag that begins before
    /// the container appears does not jump when it is found. Example: prev (100,200) and current
    /// (110,195) give a rotation delta of (10,-5); z is dropped.
    /// </summary>
    public void moveRotateEnemie()
    {
        if (!menuEnemiesContGO)
        {
            menuEnemiesContGO = GameObject.Find("menuEnemiesCont");
        }

        currRotEnemiePointerPos = Input.mousePosition;
        Vector3 deltaVector3 = currRotEnemiePointerPos - prevRotEnemiePointerPos;
        prevRotEnemiePointerPos = currRotEnemiePointerPos;
        Vector2 deltaVector2 = new Vector2(deltaVector3.x, deltaVector3.y);
        if (!menuEnemiesContGO)
        {
            return;
        }

        menuEnemiesContGO.GetComponent<MenuMainEnemieContScript>().rotateMe(deltaVector2);
    }

    public void upRotateEnemie()
    {
        // Treats the release as a tap only if the pointer moved less than 30 divided by screenK
        // pixels since the press. For example, with screenK 1 a 20-pixel move triggers the attack
        // animation and a 40-pixel drag does not.
        if (Vector3.Distance(Input.mousePosition, downShowAttackPos) < 30f / GameSettings.Instance.screenK)
        {
            if (!menuEnemiesContGO)
            {
                menuEnemiesContGO = GameObject.Find("menuEnemiesCont");
            }

            if (!menuEnemiesContGO)
            {
                return;
            }

            menuEnemiesContGO.GetComponent<MenuMainEnemieContScript>().showAttackAnim();
        }
    }

    public void backToMainMenu()
    {
        show(true);
    }

    public int getCurrLang()
    {
        return currLang;
    }

    //btns Menu start section

    public void btnMoreGamesPressed()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }

    public void btnShareFBPressed()
    {
        FBManager.Instance.sharePressed();
    }


    //раскрывающееся сообщение
    public GameObject menuMsgPrefab;

    public GameObject menuMsgCont;


    /// <summary>
    /// Each call creates a new message instance under the container; this class keeps no reference
    /// to it afterwards.
    /// </summary>
    public void showMenuMsg(string textIn)
    {
        GameObject go = Instantiate(menuMsgPrefab, menuMsgCont.transform);
        go.GetComponent<MsgMenu>().showMsg(textIn);
    }

    //menu config
    public GameObject menuConfigGO;

    public void btnConfigPressed()
    {
        menuConfigGO.GetComponent<MenoConfig>().show();
    }

    public GameObject menuGetCoinsGO;

    public void showGetCoinsMenu()
    {
        menuGetCoinsGO.GetComponent<MenuGetCoinsScript>().show();
    }

    //menu get lives
    public GameObject menuGetLivesGO;
    public GameObject btnGetLivesGO;

    public void showGetLivesMenu()
    {
        menuGetLivesGO.GetComponent<MenuGetLivesScript>().show();
    }

    public void hideGetLivesMenu()
    {
        menuGetLivesGO.GetComponent<MenuGetLivesScript>().hide();
    }

    //Achivments slot
    public void showAchivmentsMenu()
    {
        Social.ShowAchievementsUI();
    }

    //get hints
    public GameObject getHintsMenuGO;
    public GameObject btnGetHintsMenuGO;

    public void showGetHintsMenu(bool isFromGame = false)
    {
        getHintsMenuGO.GetComponent<MenuGetHintsScript>().show(isFromGame);
    }

    public void hideGetHintsMenu()
    {
        getHintsMenuGO.GetComponent<MenuGetHintsScript>().hide();
    }
    public GameObject DailyPrizMenuGO;

    bool needShowDailyPrizeAfterGame;
    int prizeCountAfterGame;

    /// <summary>
    /// While a zone scene is open, the prize is held and shown after returning to sceneMain, either
    /// by LoadingSceneMainRealProgress or by backFromFinishScene. A second call before then
    /// overwrites the held count.
    /// </summary>
    public void showDailyPrizeMenu(int prizeCount)
    {
        if (inGameZone)
        {
            prizeCountAfterGame = prizeCount;
            needShowDailyPrizeAfterGame = true;
        }
        else
        {
            DailyPrizMenuGO.GetComponent<MenuDailyPrizeScript>().show(prizeCount);
        }
    }

    public void moreGmaesPressed()
    {
    }

    //menu info section
    public GameObject menuInfoGO;

    public void showMenuInfo()
    {
        menuInfoGO.GetComponent<MenuInfoScript>().show();
    }

    //menu set slot
    public GameObject menuSetSlotGO;

    /// <summary>
    /// Clears the slot in all four managers first, then flushes PlayerPrefs once so the deletions
    /// are written together.
    /// </summary>
    public void deleteSaveSlot(int slotInd)
    {
        GameSettings.Instance.deleteSlot(slotInd);
        HintManager.Instance.deleteSlot(slotInd);
        GameStates.Instance.deleteSlot(slotInd);
        InventoryManager.Instance.deleteSlot(slotInd);
        PlayerPrefs.Save();
    }

    public GameObject conFigSlotContainerGO;
    GameObject MenuSelectZoneGO;

    public GameObject MenuSelectZonePrefab;
    GameObject MenuSelectEnemieGO;

    public GameObject MenuSelectEnemiePrefab;

    public GameObject listObj3dGoContGO;

    public GameObject listObj3dGoContINGO;

    GameObject MenuSelectDifficultyGO;
    public GameObject MenuSelectDifficultyPrefab;

    /// <summary>
    /// The slot under construction. startConfigNewGameInSlot creates it, the zone, enemy and
    /// difficulty steps fill zoneInd, enemieType and difficulty in that order, and
    /// finishConfigGameNumerator hands it on as sloteOnStartGame.
    /// </summary>
    SaveSlotState saveSlotToConfigNewGame;

    int slotIndToStartNewGame;
    /// <summary>
    /// True while the three selection panels exist; they are created on the first new-game setup
    /// and destroyed when a game is started.
    /// </summary>
    bool isInstantiateSelectMenus = false;

    /// <summary>
    /// Each back method reverses one step of the setup chain: hide the current panel, wait 0.5
    /// seconds for its animation, then show the previous one.
    /// </summary>
    public void backFromCheckZone()
    {
        MenuSelectZoneGO.GetComponent<MenuSelectZoneScript>().hide();
        StartCoroutine(backFromCheckZoneDelay());
    }

    IEnumerator backFromCheckZoneDelay()
    {
        yield return new WaitForSeconds(.5f);
        menuSetSlotGO.GetComponent<MenuSetSlotScript>().show();
    }

    public void backFromCheckEnemie()
    {
        MenuSelectEnemieGO.GetComponent<MenuSelectEnemieScript>().hide();
        StartCoroutine(backFromCheckEnemieDelay());
    }

    IEnumerator backFromCheckEnemieDelay()
    {
        yield return new WaitForSeconds(.5f);
        MenuSelectZoneGO.GetComponent<MenuSelectZoneScript>().show();
    }

    public void backFromCheckDifficulty()
    {
        MenuSelectDifficultyGO.GetComponent<MenuSelectDifficultyScript>().hide();
        StartCoroutine(backFromCheckDifficultyDelay());
    }

    IEnumerator backFromCheckDifficultyDelay()
    {
        yield return new WaitForSeconds(.5f);
        MenuSelectEnemieGO.GetComponent<MenuSelectEnemieScript>().show();
    }

    public void showSetCurrSlot()
    {
        hide();
        StartCoroutine(showSetCurrSlotNumerator());
    }

    /// <summary>
    /// Slot the current game was started or continued with; showFinishScene reads its difficulty
    /// and counters.
    /// </summary>
    public SaveSlotState sloteOnStartGame;
    /// <summary>
    /// Set to 0 for a new game and 1 for a continued game.
    /// </summary>
    public int isStartNewGame;

    IEnumerator showSetCurrSlotNumerator()
    {
        yield return new WaitForSeconds(.5f);
        menuSetSlotGO.GetComponent<MenuSetSlotScript>().show();
    }

    public void backFromCheckSlot()
    {
        menuSetSlotGO.GetComponent<MenuSetSlotScript>().hide();
        StartCoroutine(backFromCheckSlotNumerator());
    }

    /// <summary>
    /// The menu enemy is requested before the delay so it can appear while the slot panel hides;
    /// show(false) then avoids requesting it again.
    /// </summary>
    IEnumerator backFromCheckSlotNumerator()
    {
        changeEnemieAtMenu();
        yield return new WaitForSeconds(.5f);
        show(false);
    }


    /// <summary>
    /// Starts the new-game chain for a slot: a fresh state with isEmpty 1 and zero kills and
    /// progress, the selection panels created if absent, then the zone panel shown after the slot
    /// panel's 0.5-second hide.
    /// </summary>
    public void startConfigNewGameInSlot(int slotInd)
    {
        slotIndToStartNewGame = slotInd;
        saveSlotToConfigNewGame = new SaveSlotState();
        
        
        
        saveSlotToConfigNewGame.isEmpty = 1;
        saveSlotToConfigNewGame.enemieKillCount = 0;
        saveSlotToConfigNewGame.progress = 0;

        if (!isInstantiateSelectMenus)
        {
            isInstantiateSelectMenus = true;

            MenuSelectZoneGO = Instantiate(MenuSelectZonePrefab, conFigSlotContainerGO.transform);


            MenuSelectEnemieGO = Instantiate(MenuSelectEnemiePrefab, conFigSlotContainerGO.transform);
            MenuSelectDifficultyGO = Instantiate(MenuSelectDifficultyPrefab, conFigSlotContainerGO.transform);
        }

        menuSetSlotGO.GetComponent<MenuSetSlotScript>().hide();
        StartCoroutine(delayToShowZonesMenu());
    }

    IEnumerator delayToShowZonesMenu()
    {
        yield return new WaitForSeconds(.5f);
        MenuSelectZoneGO.GetComponent<MenuSelectZoneScript>().show();
    }

    public void continueConfigGameInEnemies(int zoneInd)
    {
        saveSlotToConfigNewGame.zoneInd = zoneInd;

        MenuSelectZoneGO.GetComponent<MenuSelectZoneScript>().hide();
        StartCoroutine(delayToShowEnemiesPanel());
    }

    IEnumerator delayToShowEnemiesPanel()
    {
        yield return new WaitForSeconds(.5f);
        MenuSelectEnemieGO.GetComponent<MenuSelectEnemieScript>().show();
    }


    public void continueConfigGameInDifficukty(int enemieInd)
    {
        saveSlotToConfigNewGame.enemieType = enemieInd;
        MenuSelectEnemieGO.GetComponent<MenuSelectEnemieScript>().hide();
        StartCoroutine(delaytoShowDiffPanel());
    }

    IEnumerator delaytoShowDiffPanel()
    {
        yield return new WaitForSeconds(.5f);
        MenuSelectDifficultyGO.GetComponent<MenuSelectDifficultyScript>().show();
    }


    /// <summary>
    /// A life is spent before the delayed start, and only if one is available; with none, the
    /// get-lives menu opens and false tells the caller the game did not start.
    /// </summary>
    public bool finishConfigGame(int diff)
    {
        if (!PlayFabManager.Instance.haveLives())
        {
            showGetLivesMenu();
            return false;
        }

        PlayFabManager.Instance.decLivesCount();
        StartCoroutine(finishConfigGameNumerator(diff));
        return true;
    }

    IEnumerator finishConfigGameNumerator(int diff)
    {
        yield return new WaitForSeconds(.5f);
        isStartNewGame = 0;
        // Difficulty is written only here, so the state is complete only after this step.
        saveSlotToConfigNewGame.difficulty = diff;
        sloteOnStartGame = saveSlotToConfigNewGame;
        Debug.Log("finishConfigGameNumerator");
        //set new game
        GameSettings.Instance.userBeginGameInNewSlot(slotIndToStartNewGame, sloteOnStartGame);
        HintManager.Instance.initStatesOnCurrGameSlot(slotIndToStartNewGame);
        GameStates.Instance.initStatesOnCurrGameSlot(slotIndToStartNewGame);
        InventoryManager.Instance.initStatesOnCurrGameSlot(slotIndToStartNewGame);


        //destroy shop menu
        if (isMenuShopInit)
        {
            isMenuShopInit = false;
            MenuShopGO.GetComponent<MenuShopScript>().destoroyMe();
        }

        //destroy sub game start menu
        if (isInstantiateSelectMenus)
        {
            isInstantiateSelectMenus = false;

            Destroy(MenuSelectZoneGO);
            MenuSelectEnemieGO.GetComponent<MenuSelectEnemieScript>().destoroyMe();
            Destroy(MenuSelectDifficultyGO);
        }


        //load new game
        sceneName = GameSettings.Instance.getSceneName(sloteOnStartGame.zoneInd);
        InventoryManager.Instance.totalHide();
        stopMenuMusic();
        loadingSceneMenu.SetActive(true);
        loadingSceneMenu.GetComponent<panelLoadingScript>().show();
        // Placeholder text until the first progress frame of the loader replaces it.
        loadingSceneMenuText.text = "10 %";
        StartCoroutine(LoadingSceneRealProgress(sceneName));
        // From here daily prizes are held back until the menu scene returns.
        inGameZone = true;
        // Any exception from the analytics call is swallowed so the coroutine ends normally.
        try
        {
        AnalyticsEvent.Custom("Game_Start", new Dictionary<string, object>
        {
            {"difficulty", sloteOnStartGame.difficulty},
            {"enemieType", sloteOnStartGame.enemieType}
        });
        }
        catch (Exception)
        {
           
        }
    }

    /// <summary>
    /// Same life rule as finishConfigGame: no life means the lives menu and false, otherwise a life
    /// is spent before the delayed continue.
    /// </summary>
    public bool continueGameInSlot(int slotInd)
    {
        if (!PlayFabManager.Instance.haveLives())
        {
            showGetLivesMenu();
            return false;
        }

        PlayFabManager.Instance.decLivesCount();
        StartCoroutine(continueGameInSlotNumerator(slotInd));
        return true;
    }

    IEnumerator continueGameInSlotNumerator(int slotInd)
    {
        yield return new WaitForSeconds(.5f);
        isStartNewGame = 1;
        Debug.Log("continueGameInSlotNumerator");
        //hide set menu
        menuSetSlotGO.GetComponent<MenuSetSlotScript>().hide();

        // The three managers load state for the saved slot before GameSettings marks it current
        // and returns the saved SaveSlotState used for the zone and analytics.
        HintManager.Instance.initStatesOnCurrGameSlot(slotInd);
        GameStates.Instance.initStatesOnCurrGameSlot(slotInd);
        InventoryManager.Instance.initStatesOnCurrGameSlot(slotInd);
        GameSettings.Instance.setCurrSlotInd(slotInd);
        sloteOnStartGame = GameSettings.Instance.getSaveSlot(slotInd);
        sceneName = GameSettings.Instance.getSceneName(sloteOnStartGame.zoneInd);


        //destroy shop menu
        if (isMenuShopInit)
        {
            isMenuShopInit = false;
            MenuShopGO.GetComponent<MenuShopScript>().destoroyMe();
        }

        //destroy sub game start menu
        if (isInstantiateSelectMenus)
        {
            isInstantiateSelectMenus = false;

            Destroy(MenuSelectZoneGO);
            MenuSelectEnemieGO.GetComponent<MenuSelectEnemieScript>().destoroyMe();
            Destroy(MenuSelectDifficultyGO);
        }


        InventoryManager.Instance.totalHide();
        stopMenuMusic();
        loadingSceneMenu.SetActive(true);
        loadingSceneMenu.GetComponent<panelLoadingScript>().show();
        loadingSceneMenuText.text = "10 %";
        StartCoroutine(LoadingSceneRealProgress(sceneName));
        inGameZone = true;
        try
        {
            AnalyticsEvent.Custom("Game_Continue", new Dictionary<string, object>
        {
            {"difficulty", sloteOnStartGame.difficulty},
            {"enemieType", sloteOnStartGame.enemieType},
            {"enemieKillCount", sloteOnStartGame.enemieKillCount}
        });
        }
        catch (Exception)
        {
           
        }
    }

    /// <summary>
    /// Writes the flag only on the first call; once firstStartGame is 1 later calls do nothing.
    /// </summary>
    public void setFirstStart()
    {
        if (firstStartGame == 0)
        {
            firstStartGame = 1;
            PlayerPrefs.SetInt(firstStartGameKey, firstStartGame);
            PlayerPrefs.Save();
        }
    }

    //load scene
    public GameObject finalPanelGO;
    string sceneName;
    public GameObject deactiveOnEnterZone;
    //menu loading scene
    public GameObject loadingSceneMenu;
    public Text loadingSceneMenuText;
    /// <summary>
    /// Shared by both scene loaders, so it holds whichever load started last.
    /// </summary>
    private AsyncOperation sceneAO;

    /// <summary>
    /// With activation held back, Unity's load progress stops at 0.9, so the text climbs to about
    /// 90 % (0.45 shows "45 %"). At 0.9 activation is released, the panel is hidden and the game
    /// resumes; this block repeats on each frame until isDone turns true.
    /// </summary>
    IEnumerator LoadingSceneRealProgress(string sceneName)
    {
        //Begin to load the Scene you specify
        sceneAO = SceneManager.LoadSceneAsync(sceneName);
        //Don't let the Scene activate until you allow it to
        sceneAO.allowSceneActivation = false;

        //When the load is still in progress, output the Text and progress bar
        while (!sceneAO.isDone)
        {
            //Output the current progress
            loadingSceneMenuText.text = ((int) (sceneAO.progress * 100)) + " %";

            //Check if the load has finished
            if (sceneAO.progress >= 0.9f)
            {
                sceneAO.allowSceneActivation = true;

                loadingSceneMenu.SetActive(false);
                loadingSceneMenu.GetComponent<panelLoadingScript>().hide();
                InventoryManager.Instance.resumeGame();
            }

            yield return null;
        }
    }

    /// <summary>
    /// True from a zone load until backFromZone or backFromFinishScene; showDailyPrizeMenu reads it
    /// to decide whether to hold a prize.
    /// </summary>
    bool inGameZone;

    /// <summary>
    /// inGameZone is cleared as soon as the return load begins, not when it completes.
    /// </summary>
    public void backFromZone()
    {
        loadingSceneMenu.SetActive(true);
        loadingSceneMenu.GetComponent<panelLoadingScript>().show();
        loadingSceneMenuText.text = "10 %";
        StartCoroutine(LoadingSceneMainRealProgress("sceneMain"));
        inGameZone = false;
    }

    /// <summary>
    /// Same progress scheme as the zone loader. On activation it also shows the menu without
    /// changing the enemy, restarts the lives update, shows any held daily prize, clearing the flag
    /// so it appears once, and plays the menu music.
    /// </summary>
    IEnumerator LoadingSceneMainRealProgress(string sceneName)
    {
        //Begin to load the Scene you specify
        sceneAO = SceneManager.LoadSceneAsync(sceneName);
        //Don't let the Scene activate until you allow it to
        sceneAO.allowSceneActivation = false;

        //When the load is still in progress, output the Text and progress bar
        while (!sceneAO.isDone)
        {
            //Output the current progress
            loadingSceneMenuText.text = ((int) (sceneAO.progress * 100)) + " %";

            //Check if the load has finished
            if (sceneAO.progress >= 0.9f)
            {
                sceneAO.allowSceneActivation = true;
                loadingSceneMenu.SetActive(false);
                loadingSceneMenu.GetComponent<panelLoadingScript>().hide();
                show(false);
                PlayFabManager.Instance.tryStartUpdateLives();
                if (needShowDailyPrizeAfterGame)
                {
                    needShowDailyPrizeAfterGame = false;
                    DailyPrizMenuGO.GetComponent<MenuDailyPrizeScript>().show(prizeCountAfterGame);
                }

                playMusicMenuMain();
            }

            yield return null;
        }
    }

    /// <summary>
    /// Loads the final scene synchronously and plays the final panel's show state, 1 on intPar.
    /// </summary>
    public void showFinishScene()
    {
        InventoryManager.Instance.totalHide();
        SceneManager.LoadScene("House", LoadSceneMode.Single);
        finalPanelGO.GetComponent<Animator>().SetInteger("intPar", 1);

        // One achievement per difficulty from 0 to 4; any other difficulty value unlocks none.
        if (sloteOnStartGame.difficulty == 0)
        {
            SocialManager.Instance.unlockAchivment("ACHIEVEMENT_ID_DIFFICULTY_0");
        }
        else if (sloteOnStartGame.difficulty == 1)
        {
            SocialManager.Instance.unlockAchivment("ACHIEVEMENT_ID_DIFFICULTY_1");
        }
        else if (sloteOnStartGame.difficulty == 2)
        {
            SocialManager.Instance.unlockAchivment("ACHIEVEMENT_ID_DIFFICULTY_2");
        }
        else if (sloteOnStartGame.difficulty == 3)
        {
            SocialManager.Instance.unlockAchivment("ACHIEVEMENT_ID_DIFFICULTY_3");
        }
        else if (sloteOnStartGame.difficulty == 4)
        {
            SocialManager.Instance.unlockAchivment("ACHIEVEMENT_ID_DIFFICULTY_4");
        }

        playMusicMenuFinish();
        try
        {
        AnalyticsEvent.Custom("Game_Complete", new Dictionary<string, object>
        {
            {"difficulty", sloteOnStartGame.difficulty},
            {"enemieType", sloteOnStartGame.enemieType},
            {"enemieKillCount", sloteOnStartGame.enemieKillCount}
        });
        }
        catch (Exception)
        {
            
        }
    }

    /// <summary>
    /// Reverses showFinishScene: the panel's hide state, a synchronous load of sceneMain, then the
    /// held prize, the music and the menu without a new enemy.
    /// </summary>
    public void backFromFinishScene()
    {
        finalPanelGO.GetComponent<Animator>().SetInteger("intPar", 2);
        SceneManager.LoadScene("sceneMain", LoadSceneMode.Single);
        inGameZone = false;
        if (needShowDailyPrizeAfterGame)
        {
            needShowDailyPrizeAfterGame = false;
            DailyPrizMenuGO.GetComponent<MenuDailyPrizeScript>().show(prizeCountAfterGame);
        }

        playMusicMenuMain();
        show(false);
    }

    // MENU_YOU_DEAD stuff
    public GameObject MenuYouDeadGO;

    /// <summary>
    /// Shows the death menu and restarts the lives update.
    /// </summary>
    public void daedHero()
    {
        MenuYouDeadGO.GetComponent<MenuYouDeadScript>().show();
        PlayFabManager.Instance.tryStartUpdateLives();
        if (!PlayFabManager.Instance.haveLives())
        {
        }
    }

    public void pressedMenuYouDeadBackToMainMenu()
    {
        MenuYouDeadGO.GetComponent<MenuYouDeadScript>().hide();
        backFromZone();
    }

    /// <summary>
    /// Continuing after death costs a life like any game start; with none left the lives menu opens
    /// and the death menu stays.
    /// </summary>
    public void pressedMenuYouDeadContinueGame()
    {
        if (!PlayFabManager.Instance.haveLives())
        {
            showGetLivesMenu();
        }
        else
        {
            PlayFabManager.Instance.decLivesCount();
            StartCoroutine(pressedMenuYouDeadContinueGameNumerator());
        }
    }

    /// <summary>
    /// After the 0.5-second wait the death menu hides and listeners of CONTINUE_GAME_AFTER_DEAD
    /// resume play.
    /// </summary>
    IEnumerator pressedMenuYouDeadContinueGameNumerator()
    {
        yield return new WaitForSeconds(.5f);
        MenuYouDeadGO.GetComponent<MenuYouDeadScript>().hide();
        EventManager.TriggerEvent(MyEventsNames.CONTINUE_GAME_AFTER_DEAD, true);
    }

    //menu damage
    public GameObject PanelLoadIntertititalAdGO;
    public GameObject PanelDamageGO;

    public void showDamage()
    {
        PanelDamageGO.GetComponent<PanelDamageScript>().show();
    }

    public void hideDamage()
    {
        PanelDamageGO.GetComponent<PanelDamageScript>().hide();
    }

    //menu shop
    GameObject MenuShopGO;
    public GameObject MenuShopPrefab;
    public GameObject menuShopContainerGO;
    public GameObject Shop3dGoContGO;
    public GameObject Shop3dGoContINGO;
    /// <summary>
    /// Guards lazy creation of the shop panel; the game-start coroutines destroy the panel and
    /// reset this flag.
    /// </summary>
    bool isMenuShopInit = false;

    /// <summary>
    /// The shop is created on first use, then the main menu hides and the shop shows after the
    /// 0.5-second transition.
    /// </summary>
    public void showShopMenu()
    {
        if (!isMenuShopInit)
        {
            MenuShopGO = Instantiate(MenuShopPrefab, menuShopContainerGO.transform);
            isMenuShopInit = true;
        }

        hide();
        StartCoroutine(showShopMenuDelay());
    }

    IEnumerator showShopMenuDelay()
    {
        yield return new WaitForSeconds(.5f);
        MenuShopGO.GetComponent<MenuShopScript>().show();
    }

    public void backFromShopMenu()
    {
        MenuShopGO.GetComponent<MenuShopScript>().hide();
        StartCoroutine(backFromShopMenuDelay());
    }

    /// <summary>
    /// Calls show with its default, so leaving the shop also asks the container for a new menu
    /// enemy.
    /// </summary>
    IEnumerator backFromShopMenuDelay()
    {
        yield return new WaitForSeconds(.5f);
        show();
    }

    //menu arrows icon
    public GameObject PanelArrowsAddedGO;

    /// <summary>
    /// Passes the number of arrows to the panel that announces them.
    /// </summary>
    public void showAddArrowsMsg(int arrowsCount)
    {
        PanelArrowsAddedGO.GetComponent<PanelArrowsAddedScript>().show(arrowsCount);
    }

    //menu get arrow panel
    public GameObject MenuGetArrowGO;

    public void showGetArrowMenu()
    {
        MenuGetArrowGO.GetComponent<MenuGetArrowScript>().show();
    }

    public GameObject EnemieSpawnPanelGO;

    /// <summary>
    /// Shows the enemy spawn panel and logs the call; hideSpawnEnemiePanel below does the reverse.
    /// </summary>
    public void showSpawnEnemiePanel()
    {
        Debug.Log("showSpawnEnemiePanel");
        EnemieSpawnPanelGO.GetComponent<EnemieSpawnPanelScript>().show();
    }

    public void hideSpawnEnemiePanel()
    {
        Debug.Log("hideSpawnEnemiePanel");
        EnemieSpawnPanelGO.GetComponent<EnemieSpawnPanelScript>().hide();
    }
}
