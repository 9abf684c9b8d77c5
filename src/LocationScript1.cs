/*
 * Runs one location's scripted events on top of LocationScriptBasic's hooks: enemy spawning with a
 * camera cutscene, three timed kill effects, falling boards, trigger cameras and the balista.
 * initEnemieOnStart and enemieIsDead queue enemy types into enemieNeedAdd through delayed
 * coroutines, and myUpdate spawns at most one per pass, at least 3 s apart, while control is
 * enabled. spawnEnemie saves currControlMode into prevControlMode and disables control for a
 * camera sequence of about 5.5 s that ends by restoring the balista or hero view. The kill effects
 * and the balista keep their progress in GameStates through getState and setState, and each kill
 * effect starts only from value 1 and is set back to 1 by its own timer. myAwake must run before
 * myStart and myUpdate, which use the cameras and text it finds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.AI;

public class LocationScript1 : LocationScriptBasic
{
    public GameObject enemiePrefabDementor;
    /// <summary>
    /// Enemy type codes used by initEnemieOnStart, enemieIsDead, the spawn queue and spawnEnemie;
    /// each one selects one of the three prefabs.
    /// </summary>
    private static int DEMENTOR = 0;

    public GameObject enemiePrefabVenom;
    private static int VENOM = 1;

    public GameObject enemiePrefabShiva;
    private static int SHIVA = 2;

    public GameObject enemieSpawnPositionGO;

    /// <summary>
    /// Path points given to every spawned enemy's EnemieScript, together with mainMovePointsEnemie
    /// and enemieStartMovePointGO; all enemies are handed these same array references.
    /// </summary>
    [SerializeField]
    private Transform[] movePointsEnemie;

    [SerializeField]
    private Transform[] mainMovePointsEnemie;
    public Transform enemieStartMovePointGO;

    public Camera cameraSpawnEnemieGO;

    public Camera cameraBalistaGO;

    //основная камера (которая висит на герое)
    private Camera mainCamera;

    //ЧЕЛОВЕЧешка
    public GameObject heroGO;

    //таблица врагов для спавна 0 - дементор, 1- Веном, 2 - Шива. Если таблица не пуха - спавнить врагов
    private SaveSlotState slotState;

    //нужно ли добавлять врага при старте
    private bool needAddEnemieOnStart = false;

    //нужно ли обновить таблицу врагов при следующей смерти одного из врагов
    private bool needAddEnemieOnEnemieDead = false;

    /// <summary>
    /// Hint object that myStart hides when MenuMain reports firstStartGame as 1, and that
    /// matrasOpened hides as well.
    /// </summary>
    public GameObject firstHintGO;


    private Text debugTexCamerasGO;
    /// <summary>
    /// Writes the enabled flag of the spawn, balista and main cameras to the debug Text on every
    /// frame from myUpdate; it needs debugTexCamerasGO and mainCamera from myAwake.
    /// </summary>
    void setEnableCamerasToText()
    {
        string res = string.Empty;
        res += "cameraSpawnEnemieGO " + cameraSpawnEnemieGO.enabled.ToString() + "\n";
        res += "cameraBalistaGO " + cameraBalistaGO.enabled.ToString() + "\n";
         res += "mainCamera " + mainCamera.enabled.ToString() + "\n";
        debugTexCamerasGO.text = res;
    }

    /// <summary>
    /// Finds the debug Text and the MainCameraHero camera by name and registers this object as
    /// Instance; GameObject.Find only returns active objects, so both must be active when Awake
    /// runs.
    /// </summary>
    public override void myAwake()
    {
        debugTexCamerasGO = GameObject.Find("debugTexCameras").GetComponent<Text>();
        Instance = this;
        mainCamera = GameObject.Find("MainCameraHero").GetComponent<Camera>();
    }

   

    /// <summary>
    /// Order matters: the extra cameras are turned off and scene props are set from saved game
    /// states first, then slotState is read before initEnemieOnStart uses it to queue enemies.
    /// </summary>
    public override void myStart()
    {
        //первоначально камера спауна врагов должна быть выключена
        cameraSpawnEnemieGO.enabled = false;
        cameraSpawnEnemieGO.gameObject.SetActive(false);

        cameraBalistaGO.enabled = false;
        cameraBalistaGO.gameObject.SetActive(false);
        initKillFireOnStart();
        initDoskiStateOnStart();
        initBalistaOnStart();
        cameraForFireGO.gameObject.SetActive(false);
        cameraForFireGO.enabled = false;

        heroGO.GetComponent<HeroScript>().initOnStart();

        //получить таблицу врагов
        slotState = MenuMain.Instance.sloteOnStartGame;

        //спавн всех врагов которые были до выхода из игры
        initEnemieOnStart();

        // A value of 1 hides the hint at once; any other value leaves it as placed in the scene
        // until matrasOpened runs.
        if (MenuMain.Instance.firstStartGame == 1)
        {
            firstHintGO.SetActive(false);
        }
    }

    public void matrasOpened()
    {
        firstHintGO.SetActive(false);
         MenuMain.Instance.setFirstStart();
    }

    /// <summary>
    /// Called every frame by the base Update: refreshes the camera debug text, then spawns at most
    /// one queued enemy.
    /// </summary>
    public override void myUpdate()
    {
        setEnableCamerasToText();
        updateSpawnEnemie();
    }

    public override void pauseGame( string _s, bool isHeroMadeEvent)
    {
    }

    public override void resumeGame( string _s, bool isHeroMadeEvent)
    {
    }

    public override void hideMainCamera()
    {
        mainCamera.enabled = false;
        mainCamera.gameObject.SetActive( false);
    }

    public override void showMainCamera()
    {
        mainCamera.gameObject.SetActive( true);
        mainCamera.enabled = true;
    }

    /// <summary>
    /// Rebuilds the enemies stored in the slot: enemieType 0 to 2 queues one enemy after 10 s, 3 to
    /// 5 queues a pair at 10 s and 13 s, and any other value queues nothing.
    /// </summary>
    private void initEnemieOnStart()
    {
        if (slotState.enemieType == 0)
        {
            StartCoroutine(spawnEnemieCoroutine(10, DEMENTOR));
        }
        else if (slotState.enemieType == 1)
        {
            StartCoroutine(spawnEnemieCoroutine(10, VENOM));
        }
        else if (slotState.enemieType == 2)
        {
            StartCoroutine(spawnEnemieCoroutine(10, SHIVA));
        }
        else if (slotState.enemieType == 3)
        {
            StartCoroutine(spawnEnemieCoroutine(10, DEMENTOR));
            StartCoroutine(spawnEnemieCoroutine(13, VENOM));
        }
        else if (slotState.enemieType == 4)
        {
           StartCoroutine(spawnEnemieCoroutine(10, VENOM));
            StartCoroutine(spawnEnemieCoroutine(13, SHIVA));
        }
        else if (slotState.enemieType == 5)
        {
           StartCoroutine(spawnEnemieCoroutine(10,DEMENTOR));
            StartCoroutine(spawnEnemieCoroutine(13 , SHIVA));
        }
    }

     /// <summary>
     /// Seconds between an enemy's death and its replacement being queued; set in the Inspector, 30
     /// by default.
     /// </summary>
     public float timeToRespawnEnemie = 30;

    /// <summary>
    /// Queues a replacement of the same type after timeToRespawnEnemie seconds; enemieTransform is
    /// not used here and unknown types are ignored.
    /// </summary>
    public override void enemieIsDead( int deadType, Transform enemieTransform)
    {
        if (deadType == DEMENTOR)
        {
            StartCoroutine( spawnEnemieCoroutine(timeToRespawnEnemie, DEMENTOR));
        }
        else if (deadType == VENOM)
        {
            StartCoroutine(spawnEnemieCoroutine(timeToRespawnEnemie, VENOM));
        }
        else if (deadType == SHIVA)
        {
            StartCoroutine(spawnEnemieCoroutine(timeToRespawnEnemie, SHIVA));
        }
    }

    /// <summary>
    /// Waits delay seconds, then appends the type to enemieNeedAdd and stamps lastAddEnemieTime, so
    /// the spawn in updateSpawnEnemie comes more than 3 s later: an entry queued at t = 10 spawns
    /// on the first frame after t = 13, provided the game is unpaused and control is enabled.
    /// </summary>
    private IEnumerator spawnEnemieCoroutine(float delay = 15, int enemieType = 0)
    {
     
        yield return new WaitForSeconds(delay);

        lastAddEnemieTime = Time.timeSinceLevelLoad;
        enemieNeedAdd.Add(enemieType);

    }

    /// <summary>
    /// First-in, first-out list of enemy type codes waiting to spawn; spawnEnemieCoroutine appends
    /// to it and updateSpawnEnemie removes from the front.
    /// </summary>
    private List<int> enemieNeedAdd = new List<int>();
    /// <summary>
    /// Time.timeSinceLevelLoad of the last enqueue or spawn, which sets the 3-second spacing.
    /// </summary>
    private float lastAddEnemieTime = 0;

    /// <summary>
    /// Spawns only while the inventory is not paused and control is not disabled; because
    /// spawnEnemie disables control for its cutscene, the remaining queued enemies wait until
    /// backCameraAfterSpawnEnemie restores control, then 3 more seconds.
    /// </summary>
    private void updateSpawnEnemie()
    {
        if (!InventoryManager.Instance.isPaused)
        {
            if (currControlMode != (int)ControlTypeLoc.disable)
            {
                if (enemieNeedAdd.Count > 0)
                {
                    // чтобы враги появляились нет чаще чем раз в 3 секунды. 
                    if (Time.timeSinceLevelLoad - lastAddEnemieTime > 3)
                    {
                        // Stamping the time before spawning restarts the 3-second gap for the next
                        // queued entry.
                        lastAddEnemieTime = Time.timeSinceLevelLoad;
                        spawnEnemie(enemieNeedAdd[0]);
                        enemieNeedAdd.RemoveAt(0);
                    }
                }
            }
        }
    }

    

    /// <summary>
    /// Instantiates one enemy under this location at enemieSpawnPositionGO and hands it the shared
    /// path points; enemieType must be DEMENTOR, VENOM or SHIVA, because newEnemieGOtmp is used
    /// without a null check.
    /// </summary>
    public void spawnEnemie(int enemieType)
    {
      
        // The camera cutscene plays only when none is running; an enemy spawned during one is
        // still created but starts no second cutscene.
        if (!inshowControlCoroutine)
        {
            inshowControlCoroutine = true;
            //выключить все камемеры какиеберн, включить сразу камеры число. и отключить через 5 секунд
            prevControlMode = currControlMode;
            currControlMode = (int)ControlTypeLoc.disable;
            StartCoroutine(changeCameraToSpawnEnemie());
            InventoryManager.Instance.totalHide();
            // Timeline from this call: spawn camera on at 0.5 s, panel hidden and
            // ENEMIE_FINISH_INSTANTIATE raised at 5 s, previous camera and control back at 5.5 s,
            // when inshowControlCoroutine is cleared.
            showControlCoroutine = StartCoroutine(showControlNumerator(5f));

            MenuMain.Instance.showSpawnEnemiePanel();
            CanvasPanelBasic.fastDestroy();

            SoundManager.PlaySound(99);
        }

        GameObject newEnemieGOtmp = null;

        if (enemieType ==DEMENTOR)
        {
            newEnemieGOtmp = Instantiate(enemiePrefabDementor, gameObject.transform);
        }
        else if (enemieType == VENOM)
        {
            newEnemieGOtmp = Instantiate(enemiePrefabVenom, gameObject.transform);
        }
        else if (enemieType == SHIVA)
        {
            newEnemieGOtmp = Instantiate(enemiePrefabShiva, gameObject.transform);
        }

        newEnemieGOtmp.transform.position = enemieSpawnPositionGO.transform.position;

        newEnemieGOtmp.GetComponent<EnemieScript>().movePointsEnemie = movePointsEnemie;
        newEnemieGOtmp.GetComponent<EnemieScript>().mainMovePointsEnemie = mainMovePointsEnemie;
        newEnemieGOtmp.GetComponent<EnemieScript>().enemieStartMovePointGO = enemieStartMovePointGO;

        // Raised for every spawned enemy, whether or not a cutscene started.
        EventManager.TriggerEvent(MyEventsNames.ENEMIE_START_INSTANTIATE, false);
    }

    //камера к враагу. пауза любой камеру и вся интеракция с игроком.камеру по таймеру туда обратно.модель которая с палкой уйдет в куст. появится враг.
    //откючение всех камер и включение на 6 секунд камеры, которая показывает спавн врага. после 5 секунд вернуть игру как было
    private Coroutine showControlCoroutine;

    /// <summary>
    /// True from the start of a spawn cutscene until backCameraAfterSpawnEnemie finishes, so camera
    /// switches never overlap.
    /// </summary>
    private bool inshowControlCoroutine = false;

    /// <summary>
    /// Ends the cutscene after delay seconds; the camera restore runs another 0.5 s later in its
    /// own coroutine.
    /// </summary>
    private IEnumerator showControlNumerator(float delay=5)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(backCameraAfterSpawnEnemie());
        MenuMain.Instance.hideSpawnEnemiePanel();

        EventManager.TriggerEvent(MyEventsNames.ENEMIE_FINISH_INSTANTIATE, false);
    }

    

    /// <summary>
    /// 0.5 s after the spawn call, turns off the hero and balista cameras and turns on the spawn
    /// camera.
    /// </summary>
    private IEnumerator changeCameraToSpawnEnemie()
    {
        yield return new WaitForSeconds(0.5f);
        mainCamera.enabled = false;
        mainCamera.gameObject.SetActive(false);
        cameraBalistaGO.enabled = false;
        cameraBalistaGO.gameObject.SetActive(false);
        cameraSpawnEnemieGO.enabled = true;
        cameraSpawnEnemieGO.gameObject.SetActive(true);
    }

    /// <summary>
    /// Returns to the balista camera and controls when prevControlMode was balista, otherwise to
    /// the hero camera and the item in hand, and only then clears inshowControlCoroutine so the
    /// next spawn can play a cutscene.
    /// </summary>
    private IEnumerator backCameraAfterSpawnEnemie()
    {
        yield return new WaitForSeconds(0.5f);

        if (prevControlMode == (int)ControlTypeLoc.balista)
        {
            currControlMode = (int)ControlTypeLoc.balista;
            cameraSpawnEnemieGO.enabled = false;
            cameraSpawnEnemieGO.gameObject.SetActive(false);
            cameraBalistaGO.enabled = true;
            cameraBalistaGO.gameObject.SetActive(true);
            InventoryManager.Instance.balistaShowControl();
        }
        else
        {
            currControlMode = (int)ControlTypeLoc.hero;
            cameraSpawnEnemieGO.enabled = false ;
            cameraSpawnEnemieGO.gameObject.SetActive(false);
            mainCamera.enabled = true;
            mainCamera.gameObject.SetActive(true);
            InventoryManager.Instance.showInHand();
        }

        inshowControlCoroutine = false;

    }

    #region Dairy
    public void addDairy()
    {
    }
    #endregion




    #region SpecialFunction

    public override void objectPressed(Transform goTransform)
    {

    }

    /// <summary>
    /// Handles game-state events; _s must parse as an integer, or int.Parse throws FormatException.
    /// Case 0 unlocks the achievement only when doorStete1 is 3, cases 8, 11, 13, 22 and 27
    /// broadcast NAVMESH_CHANGED, and other values do nothing.
    /// </summary>
    public override void changeStateFunction( string _s, bool isHeroMadeEvent=true)
    {
        switch (int.Parse(_s))
        {
            case 0:
                if (getState(GameStates.gameStates.doorStete1) == 3)
                {
                    SocialManager.Instance.unlockAchivment("ACHIEVEMENT_ID_PLACEHOLDER");
                }
                break;
            case 11:
            case 13:
            case 8:
            case 27:
            case 22:
                navMeshChanged();break;

            
        }
    }

    #endregion

    #region KillFire

    /// <summary>
    /// Maps guard monitor buttons: 0 is fire and 1 is kolya, both delayed 0.3 s; 2 is platforma
    /// with no delay; other indices are ignored.
    /// </summary>
    public void guardMonitorActionPressed(int actionInd)
    {
        if (actionInd == 0)
        {
            showKillFireEffect(0.3f);
        }
        else if (actionInd == 1)
        {
            showKillKolyaEffect(0.3f);
        }
        else if (actionInd == 2)
        {
            showKillPlatformaEffect();
        }
    }


    public GameObject killFireContainerGO;

    public GameObject fireTriggerEnemieGO;

    public GameObject[] killFirePartillesGO;
    

    public AudioSource fireAudioSource;

    public AudioClip fireAudioClip;

  /// <summary>
  /// Stops every fire particle system and hides the fire container and the enemy fire trigger, so
  /// the effect starts idle.
  /// </summary>
  private   void initKillFireOnStart()
    {
        foreach(GameObject g in killFirePartillesGO)
        {
            g.GetComponent<ParticleSystem>().Stop();
        }

        killFireContainerGO.SetActive(false);
        fireTriggerEnemieGO.SetActive(false);
    }

    /// <summary>
    /// Runs only when fireKillState is 1 and sets it to 2 without requesting a save, which blocks
    /// further triggers until stopFireEffectCoroutine sets it back to 1.
    /// </summary>
    public override void showKillFireEffect(float delay)
    {
        if (getState( GameStates.gameStates.fireKillState) == 1)
        {
            setState( GameStates.gameStates.fireKillState, 2, false);
            StartCoroutine(showKillFireEffectNumerator(delay));
        }
    }

    /// <summary>
    /// After delay seconds, plays the fire clip at the current sound volume unless sound is muted,
    /// shows the container, plays all particles and enables the enemy trigger; the effect lasts 4
    /// s, so a press with 0.3 s delay keeps the effect busy for about 4.3 s.
    /// </summary>
    private IEnumerator showKillFireEffectNumerator(float delay)
    {
        yield return new WaitForSeconds(delay);

        fireAudioSource.volume = SoundManager.GetSoundVolume();
        if (!SoundManager.GetSoundMuted())
            fireAudioSource.PlayOneShot(fireAudioClip);

        killFireContainerGO.SetActive(true);

        foreach(GameObject g in killFirePartillesGO)
        {
            g.GetComponent<ParticleSystem>().Play();
        }

        StartCoroutine(stopFireEffectCoroutine());

        fireTriggerEnemieGO.SetActive(true);
    }

    /// <summary>
    /// Stops the particles and hides both objects, and resets fireKillState to 1 last, so the
    /// effect can start again only after cleanup.
    /// </summary>
    private IEnumerator stopFireEffectCoroutine()
    {
        yield return new WaitForSeconds(4);

        foreach (GameObject g in killFirePartillesGO)
        {
            g.GetComponent<ParticleSystem>().Stop();
        }

        killFireContainerGO.SetActive(false);
        fireTriggerEnemieGO.SetActive(false);

        setState( GameStates.gameStates.fireKillState, 1, false);
    }

    #endregion


    #region killKolya

    public GameObject killKolyaGO;


    public AudioSource kolyaAudioSource;

    public AudioClip kolyaVidv;
    public AudioClip kolyaZadv;

    /// <summary>
    /// Uses the same 1 to 2 to 1 guard as the fire effect, on kolyaKillState.
    /// </summary>
    public override void showKillKolyaEffect(float delay)
    {
        if (getState(GameStates.gameStates.kolyaKillState) == 1)
        {
            setState(GameStates.gameStates.kolyaKillState, 2, false);
            StartCoroutine(showKillKolyaEffectNumerator(delay));
        }
    }

    /// <summary>
    /// Timeline after delay: first clip and Animator state 1 at once, second clip at 7 s, then
    /// Animator state 0 and kolyaKillState back to 1 at 8 s.
    /// </summary>
    private IEnumerator showKillKolyaEffectNumerator(float delay)
    {
        yield return new WaitForSeconds(delay);

       

        kolyaAudioSource.volume = SoundManager.GetSoundVolume();
        if (!SoundManager.GetSoundMuted())
            kolyaAudioSource.PlayOneShot(kolyaVidv);

        killKolyaGO.GetComponent<Animator>().SetInteger("state", 1);
        StartCoroutine(stopKolyaEffectCoroutine());

        StartCoroutine(kolyaZadvSound());
    }

    IEnumerator kolyaZadvSound()
    {
        yield return new WaitForSeconds(7);

        kolyaAudioSource.volume = SoundManager.GetSoundVolume();
        if (!SoundManager.GetSoundMuted())
            kolyaAudioSource.PlayOneShot(kolyaZadv);
    }

    private IEnumerator stopKolyaEffectCoroutine()
    {
        yield return new WaitForSeconds(8);

        killKolyaGO.GetComponent<Animator>().SetInteger("state", 0);

        setState(GameStates.gameStates.kolyaKillState, 1, false);
    }



    #endregion

    #region KillPlatforma

    public GameObject killPlatformaGO;


    public AudioSource platformaAudioSource;

    public AudioClip platformaOpusk;

    public  AudioClip platformaPodn;
    /// <summary>
    /// Starts with no delay: Animator state 1, first clip and guard state 2; the second clip plays
    /// at 3 s, and stopPlatformaEffectCoroutine resets the Animator and platformaKillState to 1 at
    /// 6.5 s.
    /// </summary>
    public override void showKillPlatformaEffect()
    {
        if (getState(GameStates.gameStates.platformaKillState) == 1)
        {
            killPlatformaGO.GetComponent<Animator>().SetInteger("state", 1);
            setState(GameStates.gameStates.platformaKillState, 2, false);

            platformaAudioSource.volume = SoundManager.GetSoundVolume();
            if (!SoundManager.GetSoundMuted())
                platformaAudioSource.PlayOneShot(platformaOpusk);

            StartCoroutine(stopPlatformaEffectCoroutine());
            StartCoroutine(platformaPodnimSound());
        }
    }


    IEnumerator platformaPodnimSound()
    {
        yield return new WaitForSeconds(3);

        platformaAudioSource.volume = SoundManager.GetSoundVolume();
        if (!SoundManager.GetSoundMuted())
            platformaAudioSource.PlayOneShot(platformaPodn);

    }

    private IEnumerator stopPlatformaEffectCoroutine()
    {
        yield return new WaitForSeconds(6.5f);

        killPlatformaGO.GetComponent<Animator>().SetInteger("state", 0);

        setState(GameStates.gameStates.platformaKillState, 1, false);
    }


    #endregion

    #region doski

    public GameObject doskaPadaet1;
    public GameObject doskaPadaet2;
    public GameObject doskaPadaet3;
    public GameObject doskaPadaet4;
    public GameObject doskiUpali;
    
    /// <summary>
    /// One-time collapse: when doskiState is 1 it is set to 2 with a save, the four boards become
    /// non-kinematic so physics drops them, and after 2 s disableDoski swaps them for doskiUpali.
    /// </summary>
    public override void heroTouchDoski_Loc1()
    {
        if (getState(GameStates.gameStates.doskiState) == 1)
        {
            setState(GameStates.gameStates.doskiState, 2);
            doskaPadaet1.GetComponent<Rigidbody>().isKinematic = false;
            doskaPadaet2.GetComponent<Rigidbody>().isKinematic = false;
            doskaPadaet3.GetComponent<Rigidbody>().isKinematic = false;
            doskaPadaet4.GetComponent<Rigidbody>().isKinematic = false;
            StartCoroutine(disableDoski());
        }
    }

    private IEnumerator disableDoski()
    {
        yield return new WaitForSeconds(2);
        doskiUpali.SetActive(true);
        doskaPadaet1.SetActive(false);
        doskaPadaet2.SetActive(false);
        doskaPadaet3.SetActive(false);
        doskaPadaet4.SetActive(false);
    }

    /// <summary>
    /// Sets the boards from saved state on load: 1 shows the four loose boards, and any other value
    /// shows only doskiUpali.
    /// </summary>
    private void initDoskiStateOnStart()
    {
        if (getState(GameStates.gameStates.doskiState) == 1)
        {
            doskiUpali.SetActive(false);
            doskaPadaet1.SetActive(true);
            doskaPadaet2.SetActive(true);
            doskaPadaet3.SetActive(true);
            doskaPadaet4.SetActive(true);
        }
        else
        {
            doskiUpali.SetActive(true);
            doskaPadaet1.SetActive(false);
            doskaPadaet2.SetActive(false);
            doskaPadaet3.SetActive(false);
            doskaPadaet4.SetActive(false);
        }
    }
    #endregion


    #region camera fire

    public Camera cameraForFireGO;

    /// <summary>
    /// The fire camera is on only while the hero is inside the fire camera trigger; myStart turns
    /// it off at load.
    /// </summary>
    public override void heroInFireCameraTrigger_Enter_Loc1()
    {
        cameraForFireGO.gameObject.SetActive(true);
        cameraForFireGO.enabled = true;
    }

    public override void heroInFireCameraTrigger_Exit_Loc1()
    {
        cameraForFireGO.gameObject.SetActive(false);
        cameraForFireGO.enabled = false;
    }
    #endregion

    public GameObject guardZoneGO;

    /// <summary>
    /// Entering the guard zone turns on the GuardMonitorScript cameras, and leaving it turns them
    /// all off.
    /// </summary>
    public override void heroInGuardZoneTrigger_Enter_Loc1()
    {
        guardZoneGO.GetComponent<GuardMonitorScript>().setCamera();
    }

    public override void heroInGuardZoneTrigger_Exit_Loc1()
    {
        guardZoneGO.GetComponent<GuardMonitorScript>().disambeAllCameras();
    }

    #region balista
    public GameObject arrowPrefab;

    public GameObject arrowInitContGO;

    public GameObject balistaYGO;
    public GameObject balistaZGO;
    public Animator balistaAnimator;

    /// <summary>
    /// Set at load when balistatState is 2 or 1.6 s after a reload, and cleared by each shot;
    /// balistaFire needs this flag and state 2.
    /// </summary>
    private bool mayShootArrow = false;
   
    /// <summary>
    /// A balista saved in state 2, the value balistaReload sets, starts with Animator intPar 1 and
    /// can shoot at once.
    /// </summary>
    private void initBalistaOnStart()
    {
        if (getState(GameStates.gameStates.balistatState) == 2)
        {
            balistaAnimator.SetInteger("intPar", 1);
            mayShootArrow = true;
        }

    }

    /// <summary>
    /// Pitch limits in euler degrees for balistaZGO's z angle: angles between limitDown and limitUp
    /// on the 180 side are pushed to the nearer limit, so with 20 and 340 the allowed range is 340
    /// to 360 and 0 to 20.
    /// </summary>
    public float limitUp = 340;
    public float limitDown = 20;
    /// <summary>
    /// Adds newCoord.x to the current z angle and newCoord.y to the current y angle. Clamp
    /// examples: z 10 + 15 = 25 is below 180 and above 20, so it becomes 20; z 350 - 20 = 330
    /// becomes 340; a sum of -5 passes both checks unchanged, which equals 355.
    /// </summary>
    public override void balistaRotate( Vector2 newCoord)
    {
        Vector2 targetRot = new Vector2(balistaZGO.transform.rotation.eulerAngles.z + newCoord.x, balistaYGO.transform.rotation.eulerAngles.y + newCoord.y);

        if (targetRot.x > 180 && targetRot.x < limitUp)
        {
            targetRot.x = limitUp;
        }

        if (targetRot.x < 180 && targetRot.x > limitDown)
        {
            targetRot.x = limitDown;
        }

        // Slerp with Time.deltaTime * 20 eases toward the target: at 60 fps t is about 0.33 per
        // frame, and below 20 fps t reaches 1 and the move is instant. The pitch object reuses the
        // yaw just applied, so it turns with the base.
        balistaYGO.transform.rotation = Quaternion.Slerp(balistaYGO.transform.rotation, Quaternion.Euler(0, targetRot.y, 0), Time.deltaTime * 20);

        balistaZGO.transform.rotation = Quaternion.Slerp(balistaZGO.transform.rotation, Quaternion.Euler(0, balistaYGO.transform.rotation.eulerAngles.y, targetRot.x), Time.deltaTime * 20);


        balistaRotationY = balistaYGO.transform.rotation.eulerAngles;
        balistaRotationZ = balistaZGO.transform.rotation.eulerAngles;
    }

    /// <summary>
    /// Enters balista mode: calls resetNewCoord on LocationController2, leaves only the balista
    /// camera on and shows the balista controls.
    /// </summary>
    public void balistaShowControl()
    {
        currControlMode = (int)ControlTypeLoc.balista;

        gameObject.GetComponent<LocationController2>().resetNewCoord();

        cameraSpawnEnemieGO.enabled = false;
        cameraSpawnEnemieGO.gameObject.SetActive(false);
        mainCamera.enabled = false;
        mainCamera.gameObject.SetActive(false);
        cameraBalistaGO.gameObject.SetActive(true);
        cameraBalistaGO.enabled = true;
        InventoryManager.Instance.balistaShowControl();

        SoundManager.PlaySound(68);
    }
    
    /// <summary>
    /// Fires only when mayShootArrow is set and balistatState is 2; it drops the state to 1 with a
    /// save, spawns an arrow at arrowInitContGO aimed by the balista pitch and by the yaw minus 90,
    /// and blocks further shots until balistaReload.
    /// </summary>
    public override void balistaFire()
    {
        if (!mayShootArrow)
            return;

        if (getState(GameStates.gameStates.balistatState) == 2)
        {
            setState(GameStates.gameStates.balistatState, 1);


            balistaAnimator.SetInteger("intPar", 2);

            GameObject newArrow = Instantiate(arrowPrefab);

            newArrow.transform.position = arrowInitContGO.transform.position;
            Vector3 arrowRot = new Vector3(balistaZGO.transform.rotation.eulerAngles.z, balistaYGO.transform.rotation.eulerAngles.y-90, 0);

            newArrow.transform.rotation = Quaternion.Euler(arrowRot);






            mayShootArrow = false;


            // Two independent draws: about 34% sound 69, then 0.66 × 0.67 ≈ 44% sound 70 and 0.66
            // × 0.33 ≈ 22% sound 71.
            if (UnityEngine.Random.value > 0.66f)
                SoundManager.PlaySound(69);
            else if (UnityEngine.Random.value > 0.33f)
                SoundManager.PlaySound(70);
            else
                SoundManager.PlaySound(71);
        }
    }
    
     /// <summary>
     /// Only from state 1: with arrows left it spends one, sets state 2 and Animator intPar 1, and
     /// allows firing 1.6 s later; with no arrows it opens the get-arrow menu instead.
     /// </summary>
     public override void balistaReload()
    {
        if (getState(GameStates.gameStates.balistatState) == 1)
        {
            if (PlayFabManager.Instance.arrowCount > 0)
            {
                PlayFabManager.Instance.decArrow();
                setState(GameStates.gameStates.balistatState, 2);
                balistaAnimator.SetInteger("intPar", 1);
                StartCoroutine(mayShotToYes());

                SoundManager.PlaySound(73);
            }
            else
            {
                balistaAddArrow();
            }
        }
    }

    private IEnumerator mayShotToYes()
    {
        yield return new WaitForSeconds(1.6f);
        mayShootArrow = true;
    }

    /// <summary>
    /// Leaves the balista: resets controller input, turns off the spawn and balista cameras and
    /// turns the hero camera back on.
    /// </summary>
    public override void balistaBack()
    {
        currControlMode = (int)ControlTypeLoc.hero;

        gameObject.GetComponent<LocationController2>().resetNewCoord();

        cameraSpawnEnemieGO.enabled = false;
        cameraSpawnEnemieGO.gameObject.SetActive(false);
        cameraBalistaGO.enabled = false;
        cameraBalistaGO.gameObject.SetActive(false);
        mainCamera.gameObject.SetActive(true);
        mainCamera.enabled = true;
        SoundManager.PlaySound(68);
    }

    public override void balistaAddArrow()
    {
        MenuMain.Instance.showGetArrowMenu();
    }


    #endregion

    /// <summary>
    /// The trigger transform is stored before CALL_ENEMIE_TYIGGER_ENTER is raised, so a listener
    /// that reads lastCallEnemeiePosition during the event sees this trigger.
    /// </summary>
    public override void callEnemieTrigger_Enter_Loc1(Transform callTriggerPosition)
    {
        lastCallEnemeiePosition = callTriggerPosition;
        EventManager.TriggerEvent(MyEventsNames.CALL_ENEMIE_TYIGGER_ENTER, false);
    }


    /// <summary>
    /// Broadcasts NAVMESH_CHANGED; changeStateFunction calls it for a fixed set of state events.
    /// </summary>
    public void navMeshChanged()
    {
        
        EventManager.TriggerEvent(MyEventsNames.NAVMESH_CHANGED, false);
    }


}
