using System;
using System.Collections;
using UnityEngine;

using PlayFab;

/// <summary>
/// The player's economy: coins, lives, hints and arrows with their unlimited flags, kept in
/// PlayerPrefs. Also the lives refill timer, the no-ads flag, the daily prize, and what is sent to
/// the game's server (language and hunter score). Must be created before FBManager, whose Awake
/// already uses Instance.
/// </summary>
public class PlayFabManager : MonoBehaviour
{
    public static PlayFabManager Instance;

    //********************************************tuning
    public int maxLives = 5;                        // the refill stops at this many lives
    public int secondsToAddLive = 1200;             // one life every 20 minutes
    public int timeToDecWaitOnRewardVideo = 600;    // seconds a rewarded video cuts from the wait
    public int addCoinsRewardCount = 50;            // coins a coin video pays
    public int dailyPrizeCount = 100;               // coins of the daily prize
    public int startCoinsCount = 0;                 // counters on the very first start
    public int startHintsCount = 3;
    public int startArrowCount = 10;
    public string fbShareLink = "https://example.com/game";

    //********************************************player state (1 = on for the flags)
    public int coinsCount;
    public int livesCount;
    public int hintsCount;
    public int arrowCount;
    public int infinityLives;
    public int infinityHints;
    public int interstitialRemoved;
    public int hunterScore;                         // monsters killed, all slots together

    // waitLives equal to 1 means a life is being refilled; timeToAddLive shows the time left
    // as "mm:ss" and is empty otherwise.
    public int waitLives;
    public string timeToAddLive = string.Empty;
    private float secondsLeftToAddLive;

    private const string COINS_KEY = "playFabManagerCoins";
    private const string LIVES_KEY = "playFabManagerLives";
    private const string HINTS_KEY = "playFabManagerHints";
    private const string ARROWS_KEY = "playFabManagerArrows";
    private const string INFINITY_LIVES_KEY = "playFabManagerInfinityLives";
    private const string INFINITY_HINTS_KEY = "playFabManagerInfinityHints";
    private const string INTERSTITIAL_REMOVED_KEY = "playFabManagerInterstitialRemoved";
    private const string HUNTER_SCORE_KEY = "playFabManagerHunterScore";
    private const string WAIT_LIVES_KEY = "playFabManagerWaitLives";
    private const string SECONDS_TO_ADD_LIVE_KEY = "playFabManagerSecondsToAddLive";
    private const string DAILY_PRIZE_DAY_KEY = "playFabManagerDailyPrizeDay";

    /// <summary>
    /// Instance is set first, so the managers awoken after this one can use it. Only the first
    /// instance registers, loads the counters and is kept across scene loads; later ones stay inert.
    /// </summary>
    void Awake()
    {
        if (!Instance)
        {
            Instance = this;
            DontDestroyOnLoad(transform.root.gameObject);
        }
        else
        {
            return;
        }
        loadState();
    }

    void Start()
    {
        if (Instance != this)
        {
            return;
        }
        tryStartUpdateLives();
        StartCoroutine(dailyPrizeNumerator());
    }

    private int loadInt(string key, int defaultValue)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetInt(key);
        }
        return defaultValue;
    }

    private void loadState()
    {
        coinsCount = loadInt(COINS_KEY, startCoinsCount);
        livesCount = loadInt(LIVES_KEY, maxLives);
        hintsCount = loadInt(HINTS_KEY, startHintsCount);
        arrowCount = loadInt(ARROWS_KEY, startArrowCount);
        infinityLives = loadInt(INFINITY_LIVES_KEY, 0);
        infinityHints = loadInt(INFINITY_HINTS_KEY, 0);
        interstitialRemoved = loadInt(INTERSTITIAL_REMOVED_KEY, 0);
        hunterScore = loadInt(HUNTER_SCORE_KEY, 0);
        waitLives = loadInt(WAIT_LIVES_KEY, 0);
        secondsLeftToAddLive = PlayerPrefs.HasKey(SECONDS_TO_ADD_LIVE_KEY) ? PlayerPrefs.GetFloat(SECONDS_TO_ADD_LIVE_KEY) : 0;
        setTimeToAddLiveText();
    }

    private void saveState()
    {
        PlayerPrefs.SetInt(COINS_KEY, coinsCount);
        PlayerPrefs.SetInt(LIVES_KEY, livesCount);
        PlayerPrefs.SetInt(HINTS_KEY, hintsCount);
        PlayerPrefs.SetInt(ARROWS_KEY, arrowCount);
        PlayerPrefs.SetInt(INFINITY_LIVES_KEY, infinityLives);
        PlayerPrefs.SetInt(INFINITY_HINTS_KEY, infinityHints);
        PlayerPrefs.SetInt(INTERSTITIAL_REMOVED_KEY, interstitialRemoved);
        PlayerPrefs.SetInt(HUNTER_SCORE_KEY, hunterScore);
        PlayerPrefs.SetInt(WAIT_LIVES_KEY, waitLives);
        PlayerPrefs.SetFloat(SECONDS_TO_ADD_LIVE_KEY, secondsLeftToAddLive);
        PlayerPrefs.Save();
    }

    //********************************************coins
    public void addCoins(int count)
    {
        coinsCount += count;
        saveState();
    }

    // The callers check the balance first; the count never goes below 0.
    public void decCoins(int count)
    {
        coinsCount = Mathf.Max(0, coinsCount - count);
        saveState();
    }

    //********************************************lives
    /// <summary>
    /// True with a life left or with unlimited lives.
    /// </summary>
    public bool haveLives()
    {
        return livesCount > 0 || infinityLives == 1;
    }

    /// <summary>
    /// Spends one life unless lives are unlimited, and starts the refill if it is not running.
    /// </summary>
    public void decLivesCount()
    {
        if (infinityLives == 1)
        {
            return;
        }
        if (livesCount > 0)
        {
            livesCount--;
        }
        saveState();
        tryStartUpdateLives();
    }

    // Bought packs may go above maxLives; at or above it the refill stops.
    public void addLives(int count)
    {
        livesCount += count;
        saveState();
        tryStartUpdateLives();
    }

    public void unlockInfinityLives()
    {
        infinityLives = 1;
        saveState();
        tryStartUpdateLives();
    }

    /// <summary>
    /// Starts the wait for the next life when lives are below maxLives and no wait is running; a
    /// running wait goes on. With enough lives, or unlimited ones, the wait is stopped.
    /// </summary>
    public void tryStartUpdateLives()
    {
        if (infinityLives == 1 || livesCount >= maxLives)
        {
            waitLives = 0;
            secondsLeftToAddLive = 0;
        }
        else if (waitLives != 1)
        {
            waitLives = 1;
            secondsLeftToAddLive = secondsToAddLive;
        }
        else
        {
            return;
        }
        setTimeToAddLiveText();
        saveState();
    }

    /// <summary>
    /// The lives reward of a video: cuts the running wait by timeToDecWaitOnRewardVideo seconds,
    /// which may give the life at once. Without a running wait it does nothing.
    /// </summary>
    public void rewardVideoComplete()
    {
        if (waitLives != 1)
        {
            return;
        }
        secondsLeftToAddLive -= timeToDecWaitOnRewardVideo;
        if (secondsLeftToAddLive <= 0)
        {
            liveRefilled();
        }
        else
        {
            setTimeToAddLiveText();
            saveState();
        }
    }

    // The wait is over: one life is added and the next wait starts if still below maxLives.
    private void liveRefilled()
    {
        livesCount++;
        waitLives = 0;
        secondsLeftToAddLive = 0;
        saveState();
        tryStartUpdateLives();
        setTimeToAddLiveText();
    }

    private void setTimeToAddLiveText()
    {
        if (waitLives != 1)
        {
            timeToAddLive = string.Empty;
            return;
        }
        int seconds = Mathf.CeilToInt(secondsLeftToAddLive);
        if (seconds < 0)
        {
            seconds = 0;
        }
        timeToAddLive = (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
    }

    /// <summary>
    /// Counts the wait down in game time. The time left is written to PlayerPrefs each time the
    /// shown text changes, so the next start goes on from there.
    /// </summary>
    void Update()
    {
        if (Instance != this || waitLives != 1)
        {
            return;
        }
        secondsLeftToAddLive -= Time.deltaTime;
        if (secondsLeftToAddLive <= 0)
        {
            liveRefilled();
            return;
        }
        string prevText = timeToAddLive;
        setTimeToAddLiveText();
        if (timeToAddLive != prevText)
        {
            PlayerPrefs.SetFloat(SECONDS_TO_ADD_LIVE_KEY, secondsLeftToAddLive);
            PlayerPrefs.Save();
        }
    }

    void OnApplicationQuit()
    {
        if (Instance == this)
        {
            saveState();
        }
    }

    //********************************************hints
    public void addHints(int count)
    {
        hintsCount += count;
        saveState();
    }

    // Spends one hint unless hints are unlimited.
    public void decHints()
    {
        if (infinityHints == 1)
        {
            return;
        }
        if (hintsCount > 0)
        {
            hintsCount--;
        }
        saveState();
    }

    public void unLockInfinityHints()
    {
        infinityHints = 1;
        saveState();
    }

    //********************************************arrows
    public void addArrows(int count)
    {
        arrowCount += count;
        saveState();
    }

    public void decArrow()
    {
        if (arrowCount > 0)
        {
            arrowCount--;
        }
        saveState();
    }

    //********************************************ads
    // Every real-money pack except the monster packs sets this no-ads flag.
    public void removeInterstitital()
    {
        interstitialRemoved = 1;
        saveState();
    }

    //********************************************daily prize
    /// <summary>
    /// Once a calendar day (local date, the last one kept in PlayerPrefs) MenuMain gets the daily
    /// prize, in coins. Waits one frame so the menu panels have run their Start first. The day is
    /// kept only when the prize was handed over.
    /// </summary>
    private IEnumerator dailyPrizeNumerator()
    {
        yield return null;
        string today = DateTime.Now.ToString("yyyy-MM-dd");
        string lastDay = PlayerPrefs.HasKey(DAILY_PRIZE_DAY_KEY) ? PlayerPrefs.GetString(DAILY_PRIZE_DAY_KEY) : string.Empty;
        if (lastDay != today && MenuMain.Instance)
        {
            PlayerPrefs.SetString(DAILY_PRIZE_DAY_KEY, today);
            PlayerPrefs.Save();
            MenuMain.Instance.showDailyPrizeMenu(dailyPrizeCount);
        }
    }

    //********************************************server
    /// <summary>
    /// Sends the current language of MenuMain. MenuMain has already saved it locally, so a failed
    /// call loses nothing.
    /// </summary>
    public void saveLangToPlayFab()
    {
        if (!MenuMain.Instance)
        {
            return;
        }
        int lang = MenuMain.Instance.getCurrLang();
        PlayFabServer.SaveLanguage(lang, ok => Debug.Log("PlayFabManager->saveLangToPlayFab " + lang + " " + ok));
    }

    /// <summary>
    /// Called on every monster killed, after GameSettings saved the slot's kill count: counts the
    /// kill in the hunter score, keeps it, then sends the new total.
    /// </summary>
    public void incHighScoreHunter()
    {
        hunterScore++;
        saveState();
        int score = hunterScore;
        PlayFabServer.SetHunterScore(score, ok => Debug.Log("PlayFabManager->incHighScoreHunter " + score + " " + ok));
    }

    //********************************************debug
    // Debug lines of FBManager.
    public void addOutText3(string s)
    {
        Debug.Log("PlayFabManager->outText3 " + s);
    }

    // Debug lines of AdsManager.
    public void addOutText4(string s)
    {
        Debug.Log("PlayFabManager->outText4 " + s);
    }
}
