/*
 * Keeps game-wide settings in one MonoBehaviour that other code reaches through the static
 * Instance. Awake loads them from PlayerPrefs, and the methods write them back as they change.
 * initSlots reads three save slots into memory. setCurrSlotInd or userBeginGameInNewSlot picks one
 * as current, and getCurrSaveSlot and enemieKilled then act on that index. Enemy and zone unlock
 * states live in int arrays sized from the enums, and control settings stay in fields until
 * setGameControlToPlayerPrefs stores them.
 */
using UnityEngine;

public class GameSettings : MonoBehaviour {
    /// <summary>
    /// Set by the first instance to run Awake. Any later instance finds it already set and skips
    /// all loading, so other classes read settings through this reference.
    /// </summary>
    public static GameSettings Instance;

    public static int addLives1 = 5;
    public static int addLives2 = 25;
    public static int addCoins1 = 50;
    public static int addCoins2 = 500;
    public static int addCoins3 = 3000;
    public static int addHints1 = 2;
    public static int addHints2 = 6;
    public static int addArrow1 = 3;
    public static int addArrow2 = 20;
    public static int addArrow3 = 500;


    /// <summary>
    /// Index into saveSlots for the current game. It starts at 0 and the setters do not range-check
    /// it, so a value outside 0..2 throws on the next slot access.
    /// </summary>
    private int currSlot;
    private SaveSlotState[] saveSlots;
    private bool isInitSlots;
    private bool isInitUnlockZonesEnemies;

    
    /// <summary>
    /// Kept as an int so it can go to PlayerPrefs. It is 0 until isStickPos is first called or a
    /// stored 1 is loaded, and 1 afterwards. initControl reads the saved stick position only when
    /// it is 1.
    /// </summary>
    private int wasSaveStickPos=0;
    /// <summary>
    /// Larger of the two reference-to-screen size ratios computed in Awake.
    /// </summary>
    public float screenK;

    ///*******   DONT CHANGE OREDER!!!  
    public enum GameStateIsEmpty {
        empty,
        notEmpty
    };

    public enum GameStateZoneInd {
        zone1,
        comingSoon
    };

    public enum GameStateEnemieType {
        dementor,
        venom,
        shiva,
        dementorVenom,
        venomShiva,
        dementorShiva,
        comingSoon
    };

    public enum GameStateDifficulty {
        sandbox,
        easy,
        middle,
        hard,
        veryhard,
    };
    
    public string[] namesOfEnemieType = { "Dementor", "Venom", "Slasher", "Dementor + Venom", "Venom + Slasher", "Dementor + Slasher", "Coming Soon"};
    /// <summary>
    /// Paired by position with namesOfEnemieType and the GameStateEnemieType order, so all three
    /// must keep the same length and order.
    /// </summary>
    public int[] enemiesNameIndexInTextData = {49,50,51,52,53,54,48};

    /// <summary>
    /// Slot keys are these prefixes followed by the slot number; for example, progressKey for slot
    /// 2 becomes "SlotStateprogress2".
    /// </summary>
    private string isEmptyKey = "SlotStateisEmpty";
    private string zoneIndKey = "SlotStatezoneInd";
    private string enemieTypeKey = "SlotStateenemie";
    private string difficultyKey = "SlotStatedifficulty";
    private string enemieKillCountKey = "SlotStateenemieKillCount";
    private string progressKey = "SlotStateprogress";

    // user GameControls params
    private float sensitivityControl = 1;
    private string sensitivityControlKey = "sensitivityControlKey";
    private float alphaHud = 1;
    private string alphaHudKey = "alphaHudKey";
    public Vector3 stickPos = new Vector3(0,0,0);
    private int[] unlockEnemiesState;
    private int[] unlockZonesState;

    private string wasSaveStickPosKey = "wasSaveStickPosKey";
    private string stickPosXKey = "stickPosXKey";
    private string stickPosYKey = "stickPosYKey";

    /// <summary>
    /// Indexed directly by zone number in getSceneName, which does no range check.
    /// </summary>
    private string[] zoneSceneNames = {
        "scene1"
    };

    private string unlockEnemiesStateKey = "SlotStatunlockEnemiesState";
    private string unlockZonesStateKey = "SlotStatunlockZonesState";

   
    public void setSensitivityControl(float sens) {
        sensitivityControl = sens;
    }
    public float getSensitivityControl() {
        return sensitivityControl;
    }
    public void setAlphaHud(float hud) {
        alphaHud = hud;
    }
    public float getAlphaHud() {
        return alphaHud;
    }
    /// <summary>
    /// On the first call while the flag is 0, this sets the flag to 1 and returns false; every
    /// later call returns true. The new flag reaches PlayerPrefs only through
    /// setGameControlToPlayerPrefs.
    /// </summary>
    public bool isStickPos() {
        if (wasSaveStickPos == 0) {
            wasSaveStickPos = 1;
            return false;
        } else {
            return true;
        }
    }
    public void setStickPos(Vector3 newPos) {
        stickPos = newPos;
    }
    /// <summary>
    /// Writes all control fields in one batch and flushes them. The setters above change only
    /// memory, so their values are not stored until this runs.
    /// </summary>
    public void setGameControlToPlayerPrefs() {
        PlayerPrefs.SetFloat(sensitivityControlKey, sensitivityControl);
        PlayerPrefs.SetFloat(alphaHudKey, alphaHud);

        PlayerPrefs.SetInt(wasSaveStickPosKey, wasSaveStickPos);
        PlayerPrefs.SetFloat(stickPosXKey, stickPos.x);
        PlayerPrefs.SetFloat(stickPosYKey, stickPos.y);

        PlayerPrefs.Save();
    }
    public Vector3 getStickPos() {
        return stickPos;
    }
    /// <summary>
    /// Each value is overwritten only when its key exists, so a fresh install keeps the field
    /// initializers: 1, 1 and a zero stick position.
    /// </summary>
    private void initControl() {
        string key = sensitivityControlKey;
        if (PlayerPrefs.HasKey(key)) {
            sensitivityControl = PlayerPrefs.GetFloat(key);
        }

        key = alphaHudKey;
        if (PlayerPrefs.HasKey(key)) {
            alphaHud = PlayerPrefs.GetFloat(key);
        }
        //-- stick pos
        key = wasSaveStickPosKey;
        if (PlayerPrefs.HasKey(key)) {
            wasSaveStickPos = PlayerPrefs.GetInt(key);
        }

        // A missing X or Y key leaves that axis at 0, and z is always 0.
        if (wasSaveStickPos == 1) {
            float sx = 0;
            float sy = 0;

            key = stickPosXKey;
            if (PlayerPrefs.HasKey(key)) {
                sx = PlayerPrefs.GetFloat(key);
            }
            key = stickPosYKey;
            if (PlayerPrefs.HasKey(key)) {
                sy = PlayerPrefs.GetFloat(key);
            }
            stickPos = new Vector3(sx, sy,0.0f);
        }

    }

    public string getSceneName(int zoneInd) {
        return zoneSceneNames[zoneInd];
    }

    void Awake() {
        if (Instance) {
            return;
        } else {
            Instance = this;
        }
        // Slots, unlock states and controls are loaded here, before any other script's Start can
        // query them through Instance.
        initSlots();
        initUnlockEnemiesZones();
        initControl();
        // For example, on 1920x1080 both ratios are 0.533, so ky is taken. On 800x600, kx is 1.28
        // and ky is 0.96, so screenK is 1.28.
        float kx = 1024.0f / Screen.width;
        float ky = 576.0f / Screen.height;
        if(kx > ky) {
            screenK = kx;
        } else {
            screenK = ky;
        }
       

    }
    void Start() {
        
    }
    private void initSlots() {
        // Always three slots. Each starts as a default SaveSlotState, and any field without a
        // stored key keeps that default.
        saveSlots = new SaveSlotState[3];
        for (int i = 0; i < 3; i++) {
            saveSlots[i] = new SaveSlotState();
            string key = isEmptyKey + i.ToString();
            if (PlayerPrefs.HasKey(key)) {
                saveSlots[i].isEmpty = PlayerPrefs.GetInt(key);
            }
            key = zoneIndKey + i.ToString();
            if (PlayerPrefs.HasKey(key)) {
                saveSlots[i].zoneInd = PlayerPrefs.GetInt(key);
            }
            key = enemieTypeKey + i.ToString();
            if (PlayerPrefs.HasKey(key)) {
                saveSlots[i].enemieType = PlayerPrefs.GetInt(key);
            }
            key = difficultyKey + i.ToString();
            if (PlayerPrefs.HasKey(key)) {
                saveSlots[i].difficulty = PlayerPrefs.GetInt(key);
            }
            key = enemieKillCountKey + i.ToString();
            if (PlayerPrefs.HasKey(key)) {
                saveSlots[i].enemieKillCount = PlayerPrefs.GetInt(key);
            }
            key = progressKey + i.ToString();
            if (PlayerPrefs.HasKey(key)) {
                saveSlots[i].progress = PlayerPrefs.GetInt(key);
            }

        }
        isInitSlots = true;
    }

    /// <summary>
    /// Loads the slots if they are not yet loaded. getCurrSaveSlot has no such check and assumes
    /// Awake already ran initSlots.
    /// </summary>
    public SaveSlotState getSaveSlot(int slotInd) {
        if (!isInitSlots) {
            initSlots();
        }
        return saveSlots[slotInd];
    }

    public SaveSlotState getCurrSaveSlot() {
        return saveSlots[currSlot];
    }

    public void setCurrSlotInd(int slotInd) {
        currSlot = slotInd;
        Debug.Log("GameSettings->setCurrSlotInd " + currSlot);
        
    }

    /// <summary>
    /// Replaces the slot object with the caller's instance and makes it current. It then writes all
    /// six fields under the slot's keys and flushes, so the slot survives a restart.
    /// </summary>
    public void userBeginGameInNewSlot(int slotInd, SaveSlotState slotState) {
        currSlot = slotInd;
        saveSlots[currSlot] = slotState;

        Debug.Log("GameSettings->userBeginGameInNewSlot " + currSlot);
        //----- WRITE TO PPREFS!!!
            string key = isEmptyKey + currSlot.ToString();
            PlayerPrefs.SetInt(key, saveSlots[currSlot].isEmpty);
            key = zoneIndKey + currSlot.ToString();
            PlayerPrefs.SetInt(key, saveSlots[currSlot].zoneInd);
            key = enemieTypeKey + currSlot.ToString();
            PlayerPrefs.SetInt(key, saveSlots[currSlot].enemieType);
            key = difficultyKey + currSlot.ToString();
            PlayerPrefs.SetInt(key, saveSlots[currSlot].difficulty);
            key = enemieKillCountKey + currSlot.ToString();
            PlayerPrefs.SetInt(key, saveSlots[currSlot].enemieKillCount);
            key = progressKey + currSlot.ToString();
            PlayerPrefs.SetInt(key, saveSlots[currSlot].progress);
       
            Debug.Log(saveSlots[currSlot].isEmpty.ToString());
            Debug.Log(saveSlots[currSlot].zoneInd.ToString());
            Debug.Log(saveSlots[currSlot].enemieType.ToString());
            Debug.Log(saveSlots[currSlot].difficulty.ToString());
            Debug.Log(saveSlots[currSlot].enemieKillCount.ToString());

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Resets only isEmpty, kill count and progress, in memory and in PlayerPrefs. Zone, enemy type
    /// and difficulty keep their values, and these writes are not flushed here with
    /// PlayerPrefs.Save.
    /// </summary>
    public void deleteSlot(int slotInd) {
        saveSlots[slotInd].isEmpty = 0;
        saveSlots[slotInd].enemieKillCount = 0;
        saveSlots[slotInd].progress = 0;
        string key = isEmptyKey + slotInd.ToString();
        PlayerPrefs.SetInt(key, saveSlots[slotInd].isEmpty);
        key = enemieKillCountKey + slotInd.ToString();
        PlayerPrefs.SetInt(key, saveSlots[slotInd].enemieKillCount);
        key = progressKey + slotInd.ToString();
        PlayerPrefs.SetInt(key, saveSlots[slotInd].progress);
    }

    /// <summary>
    /// Increments the current slot's kill count and persists it at once. It then reports to the two
    /// server managers, whose Instance references must be set when this is called.
    /// </summary>
    public void enemieKilled() {
        Debug.Log("enemieKilled" + currSlot);
        saveSlots[currSlot].enemieKillCount++;
        string key = enemieKillCountKey + currSlot.ToString();
        PlayerPrefs.SetInt(key, saveSlots[currSlot].enemieKillCount);
        PlayerPrefs.Save();
        // update server
        PlayFabManager.Instance.incHighScoreHunter();
        SocialManager.Instance.PostToLeaderboardHunter();
    }
    public void initUnlockEnemiesZones() {
        
        // The first entry is fixed at 1 and the last (comingSoon) at 2, and neither is read from
        // PlayerPrefs. Middle entries default to 1 when no key is stored. With seven enemy values,
        // indices 1..5 are read; with two zone values, the zone loop runs zero times.
        int enemiesLength = System.Enum.GetValues(typeof(GameStateEnemieType)).Length;
        unlockEnemiesState = new int[enemiesLength];
        unlockEnemiesState[0] = 1;
        unlockEnemiesState[enemiesLength-1] = 2;
        for (int i = 1; i < enemiesLength-1; i++) {
            string key = unlockEnemiesStateKey + i.ToString();
            if (PlayerPrefs.HasKey(key)) {
                unlockEnemiesState[i] = PlayerPrefs.GetInt(key);
            } else {
                unlockEnemiesState[i] = 1;
            }
        }

        int zonesLength = System.Enum.GetValues(typeof(GameStateZoneInd)).Length;
        unlockZonesState = new int[zonesLength];
        unlockZonesState[0] = 1;
        unlockZonesState[zonesLength - 1] = 2;
        for (int i = 1; i < zonesLength-1; i++) {
            string key = unlockZonesStateKey + i.ToString() ;
            if (PlayerPrefs.HasKey(key)) {
                unlockZonesState[i] = PlayerPrefs.GetInt(key);
            } else {
                unlockZonesState[i] = 1;
            }
        }

        isInitUnlockZonesEnemies = true;
    }
    /// <summary>
    /// Sets the state to 1 and stores it under the indexed key. It does not check
    /// isInitUnlockZonesEnemies, so it relies on Awake having built the array.
    /// </summary>
    public void unlockEnemie(int enemieInd) {

        unlockEnemiesState[enemieInd] = 1;
        string key = unlockEnemiesStateKey + enemieInd.ToString();
        PlayerPrefs.SetInt(key, unlockEnemiesState[enemieInd]);
        PlayerPrefs.Save();
    }
    public int getUnlockEnemies(int enemieInd) {
        if (!isInitUnlockZonesEnemies) {
            initUnlockEnemiesZones();
        }
        return unlockEnemiesState[enemieInd];
    }

    public void unlockZone(int zoneInd) {

        unlockZonesState[zoneInd] = 1;
        string key = unlockZonesStateKey + zoneInd.ToString();
        PlayerPrefs.SetInt(key, unlockZonesState[zoneInd]);
        PlayerPrefs.Save();
    }
    public int getUnlockZoneState(int zoneInd) {
        // Rebuilds both arrays from PlayerPrefs on every call, instead of checking the init flag
        // as getUnlockEnemies does.
        initUnlockEnemiesZones();
        return unlockZonesState[zoneInd];
    }
}
