// The menus, one short test a job, run from their start on the example's main scene.
using System.Linq;
using System.Reflection;
using Facebook.Unity;
using PlayFab;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

/// <summary>
/// Menu tests drive the main scene by name with MainScene.Press("Type.method", args) and read its
/// text dump from MainScene.Show(); Restart relaunches with the saved PlayerPrefs, and
/// Restart(action) changes the host before the relaunch.
/// </summary>
public class MenuJobs : TestBase
{
    static MenuMain M { get { return MenuMain.Instance; } }
    static PlayFabManager Pf { get { return PlayFabManager.Instance; } }
    /// <summary>
    /// Every press is followed by a check for exceptions, so a failing press fails at that step and
    /// not at the end.
    /// </summary>
    static object P(string press, params object[] a)
    {
        object r = MainScene.Press(press, a);
        Assert.Empty(Host.Exceptions);
        return r;
    }
    /// <summary>
    /// Object here is UnityEngine.Object, as no System namespace is imported.
    /// </summary>
    static T Get<T>() where T : Object { return (T)MainScene.Find(typeof(T)); }
    static string Open { get { return MainScene.Show().Split('\n')[2]; } }
    static string Rows { get { return MainScene.Show().Split('\n')[1]; } }
    /// <summary>
    /// Text item i in the current language, used to match labels without hard-coding the words.
    /// </summary>
    static string Txt(int i) { return Resources.Load<TextDataSO>("TextData").textItems[i].textItems[M.getCurrLang()]; }
    static bool On(GameObject g) { return g.activeInHierarchy; }
    /// <summary>
    /// Reads a private instance field; a wrong name makes GetField return null and GetValue throw.
    /// </summary>
    static T F<T>(object o, string name) { return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o); }

    // A saved slot record (as an earlier session wrote it), then a new launch.
    void Saved(int n, int zone, int enemie, int diff, int kills)
    {
        // isEmpty 1 marks a slot holding a game: a new game writes 1 and a delete writes 0.
        PlayerPrefs.SetInt("SlotStateisEmpty" + n, 1);
        PlayerPrefs.SetInt("SlotStatezoneInd" + n, zone);
        PlayerPrefs.SetInt("SlotStateenemie" + n, enemie);
        PlayerPrefs.SetInt("SlotStatedifficulty" + n, diff);
        PlayerPrefs.SetInt("SlotStateenemieKillCount" + n, kills);
        PlayerPrefs.SetInt("SlotStateprogress" + n, 0);
        // Saved and relaunched so the menu reads the record at start, as after an earlier session.
        PlayerPrefs.Save();
        Restart();
    }

    // Slot list → slot → zone, monster, difficulty panels up to the difficulty one.
    static void ToDifficulty(int slot)
    {
        P("MenuMain.showSetCurrSlot");
        P("MenuSetSlotScript.pressedStartConfigGame", slot);
        P("MenuSelectZoneScript.pressedNext");
        // One step right on the monster list picks monster 1, which the new-game test then finds
        // saved.
        P("MenuSelectEnemieScript.pressedListRight");
        P("MenuSelectEnemieScript.pressedNext");
    }

    [Fact]
    public void LanguageIsSavedSentToTheServerAndTakenFromTheSystem()
    {
        // Language 1 is the default on a first launch.
        Assert.Equal(1, PlayerPrefs.GetInt(MenuMain.CURR_LANG_KEY));
        MenoConfig c = Get<MenoConfig>();
        LanguageListenerBasic l = Get<LanguageListenerBasic>();
        c.btnLangPressed(2);
        Host.Frame();
        Assert.Equal(2, PlayerPrefs.GetInt(MenuMain.CURR_LANG_KEY));
        Assert.Equal(2, PlayFabServer.Language);
        // Only indicator 2 of the six is on, and the logo holder has one child, the language-2
        // logo.
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, 6).Where(i => c.langIndicators[i].activeSelf));
        Assert.Equal(new[] { "logo2(Clone)" }, l.parentGO.GetComponentsInChildren<Transform>(true).Skip(1).Select(t => t.name));
        Restart();
        Assert.Equal("GER", M.getCurrLangName());
        PlayerPrefs.DeleteKey(MenuMain.CURR_LANG_KEY);
        PlayerPrefs.Save();
        // With the key removed, a French system language selects 5 and writes it.
        Restart(() => Host.SystemLanguage = SystemLanguage.French);
        Assert.Equal(5, PlayerPrefs.GetInt(MenuMain.CURR_LANG_KEY));
        PlayerPrefs.DeleteKey(MenuMain.CURR_LANG_KEY);
        PlayerPrefs.Save();
        // A Japanese system language falls back to "EN" and writes no key.
        Restart(() => Host.SystemLanguage = SystemLanguage.Japanese);
        Assert.Equal("EN", M.getCurrLangName());
        Assert.False(PlayerPrefs.HasKey(MenuMain.CURR_LANG_KEY));
    }

    [Fact]
    public void CountersShowAndTheLivesWaitGoesOnAfterTheAppIsKilled()
    {
        Pf.addCoins(7);
        Pf.decLivesCount();
        Host.Frame();
        // 7 coins, 5 − 1 = 4 lives, a wait of 20:00 for the next life, and 3 hints.
        Assert.Equal("7 4 20:00 3", string.Join(" ", M.coinsCountText.text, M.livesCountText.text, M.timeToAddLives.text, M.hintsCountText.text));
        // At 0.5 s a frame, 300 simulated seconds take 600 frames.
        Host.FrameTime = 0.5f;
        Host.Seconds(300);
        Restart();
        // After the relaunch the wait has gone on by at least those 300 s from 20:00, so it shows
        // 14:5x with 4 lives.
        Assert.StartsWith("4 14:5", M.livesCountText.text + " " + M.timeToAddLives.text);
        Assert.False(On(M.infinityLivesIMageGO) || On(M.infinityHintsIMageGO));
        P("MenuMain.showSetCurrSlot");
        MenuSetSlotScript s = Get<MenuSetSlotScript>();
        Assert.Equal("4 " + Pf.timeToAddLive, s.livesCountText.text + " " + s.timeToAddLives.text);
        // With infinite lives and hints unlocked, the infinity images replace the counts and the
        // get-more buttons on both panels.
        Pf.unlockInfinityLives();
        Pf.unLockInfinityHints();
        Host.Frame();
        P("MenuSetSlotScript.pressedClozePanel");
        Assert.True(s.infinityLivesIMageGO.activeSelf && M.infinityLivesIMageGO.activeSelf && M.infinityHintsIMageGO.activeSelf);
        Assert.False(s.livesCountText.gameObject.activeSelf || M.livesCountText.gameObject.activeSelf || M.btnGetLivesGO.activeSelf);
        Assert.False(M.hintsCountText.gameObject.activeSelf || M.btnGetHintsMenuGO.activeSelf);
    }

    [Fact]
    public void SlotListShowsEachSlotsRecord()
    {
        // Slot index 1 is shown as row 2; its row lists the saved zone, monster and difficulty
        // labels and the kill count 3, while the other two slots read "new game".
        Saved(1, 0, 1, 2, 3);
        P("MenuSetSlotScript.pressedClozePanel");
        Assert.Contains("menuMain", Open);
        P("MenuMain.showSetCurrSlot");
        Assert.Contains("menuSetSlot", Open);
        Assert.DoesNotContain("menuMain", Open);
        Assert.Equal("slots: " + Txt(18) + " 1: new game | " + Txt(18) + " 2: " + string.Join(", ", Txt(14), Txt(19), Txt(50), Txt(20) + " - 3")
            + " | " + Txt(18) + " 3: new game", Rows);
        P("MenuSetSlotScript.pressedClozePanel");
        Assert.Contains("menuMain", Open);
        Assert.DoesNotContain("menuSetSlot", Open);
    }

    [Fact]
    public void NewGameSavesTheSlotSpendsALifeAndLoadsTheZone()
    {
        ToDifficulty(2);
        Assert.Contains("MenuSelectDifficulty", Open);
        // One step right selects difficulty 1; pressedNext is called directly, so exceptions are
        // checked only at the end.
        P("MenuSelectDifficultyScript.pressedListRight");
        Get<MenuSelectDifficultyScript>().pressedNext();
        Host.Seconds(0.5f);
        // Loading shows 0 % at 0.5 s and 30 % one frame later.
        Assert.Contains("loading 0 %", Open);
        Host.Frame();
        Assert.Contains("loading 30 %", Open);
        Host.Seconds(4);
        // The slot 2 record: used, zone 0, monster 1, difficulty 1, no kills, no progress.
        Assert.Equal(new[] { 1, 0, 1, 1, 0, 0 }, new[] { "isEmpty", "zoneInd", "enemie", "difficulty", "enemieKillCount", "progress" }.Select(k => PlayerPrefs.GetInt("SlotState" + k + 2)));
        // Starting spent one of the 5 lives and scene1 is loaded.
        Assert.StartsWith("lang EN | coins 0 | lives 4", MainScene.Show());
        Assert.EndsWith("scene scene1", MainScene.Show().Split('\n')[0]);
        Assert.DoesNotContain("loading", Open);
        // Both managers now work on slot 2.
        Assert.Equal(new[] { 2, 2 }, new[] { F<int>(HintManager.Instance, "currGameSlot"), F<int>(InventoryManager.Instance, "currGameSlot") });
        Assert.Equal(1, M.sloteOnStartGame.enemieType);
        Assert.False(M.audioSource.isPlaying);
        var e = Host.AnalyticsEvents.Single(a => a.name == "Game_Start").data;
        // The analytics event carries the chosen difficulty 1 and monster 1.
        Assert.Equal(new object[] { 1, 1 }, new[] { "difficulty", "enemieType" }.Select(k => e[k]));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void NewGameWithoutLivesOpensGetLives()
    {
        ToDifficulty(0);
        // With no lives the press opens the get-lives panel over the difficulty panel, writes no
        // slot record and stays in the main scene.
        Pf.livesCount = 0;
        P("MenuSelectDifficultyScript.pressedNext");
        Assert.Contains("menuGetLives", Open);
        Assert.Contains("MenuSelectDifficulty", Open);
        Assert.False(PlayerPrefs.HasKey("SlotStateisEmpty0"));
        Assert.EndsWith("scene sceneMain", MainScene.Show().Split('\n')[0]);
        // After one life is added, the same press spends it and loads scene1.
        Pf.addLives(1);
        P("MenuSelectDifficultyScript.pressedNext");
        Assert.Equal(0, Pf.livesCount);
        Assert.EndsWith("scene scene1", MainScene.Show().Split('\n')[0]);
    }

    [Fact]
    public void BackStepsThroughTheNewGamePanels()
    {
        ToDifficulty(0);
        // Each back press closes one panel and opens the one before, down to the slot list.
        P("MenuSelectDifficultyScript.pressedBack");
        Assert.Contains("MenuSelectEnemie", Open);
        Assert.DoesNotContain("MenuSelectDifficulty", Open);
        P("MenuSelectEnemieScript.pressedBack");
        Assert.Contains("MenuSelectZone", Open);
        P("MenuSelectZoneScript.pressedBack");
        Assert.Contains("menuSetSlot", Open);
        Assert.DoesNotContain("MenuSelect", Open);
        // Going forward again without moving the monster list still saves monster 1.
        P("MenuSetSlotScript.pressedStartConfigGame", 0);
        P("MenuSelectZoneScript.pressedNext");
        P("MenuSelectEnemieScript.pressedNext");
        P("MenuSelectDifficultyScript.pressedNext");
        Assert.Equal(1, PlayerPrefs.GetInt("SlotStateenemie0"));
        Assert.Equal("scene1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ContinueLoadsTheSlotsZoneAndSpendsALife()
    {
        Saved(0, 0, 2, 3, 5);
        P("MenuMain.showSetCurrSlot");
        // Continue spends one life and loads the slot's zone with its monster 2.
        P("MenuSetSlotScript.pressedContinueGame", 0);
        Assert.Equal(4, Pf.livesCount);
        Assert.EndsWith("scene scene1", MainScene.Show().Split('\n')[0]);
        Assert.DoesNotContain("menuSetSlot", Open);
        Assert.Equal(2, M.sloteOnStartGame.enemieType);
        var e = Host.AnalyticsEvents.Single(a => a.name == "Game_Continue").data;
        // The event carries the saved difficulty 3, monster 2 and kill count 5.
        Assert.Equal(new object[] { 3, 2, 5 }, new[] { "difficulty", "enemieType", "enemieKillCount" }.Select(k => e[k]));
        // A second continue press spends nothing: lives stay at 4.
        P("MenuSetSlotScript.pressedContinueGame", 0);
        Assert.Equal(4, Pf.livesCount);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void DeleteAsksThenClearsTheSlotItsHintsAndItsInventory()
    {
        // Per-slot keys for slot 0 from the hint manager, the inventory and the hero, all expected
        // gone after the delete; "…Ind0" + "40" joins to the same key checked at the end.
        PlayerPrefs.SetInt("hintManagerActionCompleteInd0" + "40", 1);
        PlayerPrefs.SetInt("hintManagercurrAction0", 7);
        PlayerPrefs.SetInt("cellState011", 3);
        PlayerPrefs.SetInt("itemAmount011", 2);
        string[] hero = { "heroIsAlive_key0", "heroSitOrStand_key0", "enemieCountKey0", "enemiePosKey_xenemieNameKey000", "enemieTypeKeyenemieNameKey000" };
        foreach (string k in hero) PlayerPrefs.SetInt(k, 1);
        Saved(0, 0, 1, 1, 4);
        P("MenuMain.showSetCurrSlot");
        P("MenuSetSlotScript.pressedDeleteSlot", 0);
        Assert.Contains("animatorYouSure", Open);
        // No keeps the slot: its row still lists the saved fields.
        P("MenuSetSlotScript.pressedSureNo");
        Assert.Contains(", ", Rows.Split('|')[0]);
        P("MenuSetSlotScript.pressedDeleteSlot", 0);
        P("MenuSetSlotScript.pressedSureYes");
        Assert.DoesNotContain("animatorYouSure", Open);
        Assert.EndsWith("1: new game", Rows.Split('|')[0].Trim());
        // Yes resets used, kills and progress to 0 but leaves the monster choice at 1.
        Assert.Equal(new[] { 0, 0, 0, 1 }, new[] { "isEmpty", "enemieKillCount", "progress", "enemie" }.Select(k => PlayerPrefs.GetInt("SlotState" + k + 0)));
        // PlayerPrefs.HasKey is passed as the predicate, so no seeded key may remain.
        Assert.DoesNotContain(new[] { "hintManagerActionCompleteInd040", "hintManagercurrAction0", "cellState011", "itemAmount011" }.Concat(hero), PlayerPrefs.HasKey);
    }

    [Fact]
    public void CarouselsMoveByButtonsAndSwipesAndATapGoesOn()
    {
        P("MenuMain.showSetCurrSlot");
        P("MenuSetSlotScript.pressedStartConfigGame", 0);
        MenuSelectZoneScript z = Get<MenuSelectZoneScript>();
        // Two steps right reach the last zone; after the 1 s slide it offers no next, no select
        // and no right, only left, and sound 82 has played.
        z.pressedListRight();
        z.pressedListRight();
        Host.Seconds(1);
        Assert.False(z.btnNextGO.activeSelf || z.selectGO.activeSelf || z.btnRightGO.activeSelf);
        Assert.True(z.btnLeftGO.activeSelf);
        Assert.Contains(SoundManager.Instance.GetComponents<AudioSource>().SelectMany(a => a.PlayedOneShots), c => c.name == "S82");
        z.pressedListLeft();
        Host.Seconds(1);
        Assert.True(z.btnNextGO.activeSelf && z.selectGO.activeSelf);
        // Down and up at the same point count as a tap, which moves on to the monster panel.
        Host.MousePosition = new Vector3(500, 300, 0);
        z.listZoneAndContinuePointerDown();
        Host.MouseUp();
        z.listZoneAndContinuePointerUp();
        Host.Seconds(1);
        Assert.Contains("MenuSelectEnemie", Open);
        MenuSelectEnemieScript e = Get<MenuSelectEnemieScript>();
        // The pointer goes down at x 500 and comes up at x 100, a 400 px swipe to the left.
        e.listZoneAndContinuePointerDown();
        Host.Frame();
        Host.MousePosition = new Vector3(100, 300, 0);
        Host.Frame();
        Host.MouseUp();
        e.listZoneAndContinuePointerUp();
        Host.Seconds(1);
        // After the swipe the list sits at x −6 with description 50, and the panel stays open.
        Assert.Equal(-6f, F<GameObject>(e, "listObjContGO").transform.localPosition.x);
        Assert.Equal(Txt(50), e.textDescriptionGO.text);
        Assert.Contains("MenuSelectEnemie", Open);
        // Five more steps right reach the last monster, which offers no next, right or get-new
        // button.
        for (int i = 0; i < 5; i++) P("MenuSelectEnemieScript.pressedListRight");
        Assert.Equal(Txt(48), e.textDescriptionGO.text);
        Assert.False(e.btnNextGO.activeSelf || e.btnRightGO.activeSelf || e.getNewGO.activeSelf);
        P("MenuSelectEnemieScript.pressedNext");
        Assert.Contains("MenuSelectDifficulty", Open);
    }

    [Fact]
    public void ALockedMonsterIsBoughtForCoinsOrOpensGetCoins()
    {
        // Monster 2 is locked through its unlock key, then the game relaunches.
        PlayerPrefs.SetInt("SlotStatunlockEnemiesState2", 0);
        PlayerPrefs.Save();
        Restart();
        P("MenuMain.showSetCurrSlot");
        P("MenuSetSlotScript.pressedStartConfigGame", 0);
        P("MenuSelectZoneScript.pressedNext");
        P("MenuSelectEnemieScript.pressedListRight");
        P("MenuSelectEnemieScript.pressedListRight");
        MenuSelectEnemieScript e = Get<MenuSelectEnemieScript>();
        Assert.True(e.getNewGO.activeSelf);
        Assert.False(e.btnNextGO.activeSelf);
        // The locked monster shows a buy panel at 500 coins instead of next, and a tap does
        // nothing.
        Assert.Equal("500", e.getNewPriceCoinsGO.text);
        e.listZoneAndContinuePointerDown();
        e.listZoneAndContinuePointerUp();
        // With 0 coins the buy opens the get-coins panel and the monster stays locked.
        P("MenuSelectEnemieScript.pressedGetForCoins");
        Assert.Contains("menuGetCoins", Open);
        Assert.Equal(0, GameSettings.Instance.getUnlockEnemies(2));
        // 600 coins buy it: 600 − 500 leaves 100, the key becomes 1, next and select appear, and
        // the panel stays open.
        Pf.addCoins(600);
        P("MenuSelectEnemieScript.pressedGetForCoins");
        Assert.Equal(100, Pf.coinsCount);
        Assert.Equal(1, PlayerPrefs.GetInt("SlotStatunlockEnemiesState2"));
        Assert.True(e.btnNextGO.activeSelf && e.selectGO.activeSelf);
        Assert.False(e.getNewGO.activeSelf);
        Assert.DoesNotContain("MenuSelectDifficulty", Open);
    }

    [Fact]
    public void AComingSoonZoneOffersNoNextNorBuyAndIgnoresATap()
    {
        P("MenuMain.showSetCurrSlot");
        P("MenuSetSlotScript.pressedStartConfigGame", 0);
        // The second zone offers no next, no buy and no select, and a tap leaves the zone panel
        // open.
        P("MenuSelectZoneScript.pressedListRight");
        MenuSelectZoneScript z = Get<MenuSelectZoneScript>();
        Assert.False(z.btnNextGO.activeSelf || z.getNewGO.activeSelf || z.selectGO.activeSelf);
        z.listZoneAndContinuePointerDown();
        z.listZoneAndContinuePointerUp();
        Host.Seconds(1);
        Assert.Contains("MenuSelectZone", Open);
        Assert.DoesNotContain("MenuSelectEnemie", Open);
    }

    [Fact]
    public void ShopListsTheMonstersAndIsGoneInAZone()
    {
        P("MenuMain.showShopMenu");
        Assert.Contains("MenuShop", Open);
        Assert.DoesNotContain("menuMain", Open);
        MenuShopScript s = Get<MenuShopScript>();
        // The shop opens on description 50; one step right shows 51.
        Assert.Equal(Txt(50), s.textDescriptionGO.text);
        Assert.True(s.activatedGO.activeSelf);
        P("MenuShopScript.pressedListRight");
        Assert.Equal(Txt(51), s.textDescriptionGO.text);
        P("MenuShopScript.pressedBack");
        Assert.Contains("menuMain", Open);
        Assert.DoesNotContain("MenuShop", Open);
        ToDifficulty(0);
        P("MenuSelectDifficultyScript.pressedNext");
        // After a zone is loaded, neither shop script is in the scene.
        Assert.Null(MainScene.Find(typeof(MenuShopScript)));
        Assert.Null(MainScene.Find(typeof(MenuShop3dScript)));
    }

    [Fact]
    public void DailyPrizeOnceADayAndAfterAZoneInTheMenu()
    {
        // The first launch shows the daily prize with 100 coins.
        MenuDailyPrizeScript d = Get<MenuDailyPrizeScript>();
        Assert.Contains("menuDailyPrize", Open);
        Assert.Equal("+ 100", d.coinsText.text);
        // A second launch the same day shows none.
        Restart();
        d = Get<MenuDailyPrizeScript>();
        Assert.DoesNotContain("menuDailyPrize", Open);
        ToDifficulty(0);
        P("MenuSelectDifficultyScript.pressedNext");
        // A prize raised inside a zone waits until the menu is back, then shows 30 coins with the
        // menu music playing.
        M.showDailyPrizeMenu(30);
        Host.Frame();
        Assert.DoesNotContain("menuDailyPrize", Open);
        P("MenuMain.backFromZone");
        Assert.Contains("menuDailyPrize", Open);
        Assert.Contains("scene sceneMain", MainScene.Show());
        Assert.Equal("+ 30", d.coinsText.text);
        Assert.True(M.audioSource.isPlaying);
        // Two picks give one prize: 30 coins, with box 3 open and box 1 closed.
        d.pressed3();
        d.pressed1();
        Assert.Equal(30, Pf.coinsCount);
        Assert.True(d.s3Open.activeSelf && d.s1Cloze.activeSelf);
        // The panel closes by itself within 3 s; a later prize of 20 brings coins to 50.
        Host.Seconds(3);
        Assert.DoesNotContain("menuDailyPrize", Open);
        M.showDailyPrizeMenu(20);
        d.pressed2();
        Assert.Equal(50, Pf.coinsCount);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void SoundAndMusicSwitchesAndVolumeAreSaved()
    {
        P("MenuMain.btnConfigPressed");
        P("MenoConfig.pressedSoundPanel");
        MenoConfig c = Get<MenoConfig>();
        Assert.Contains("menuConfig", Open);
        Assert.True(c.soundPanelGo.activeSelf && c.sOnGO.activeSelf && c.mOnGO.activeSelf);
        // The On buttons mute sound and music, show the Off buttons and stop the menu music.
        c.sOnGO.GetComponent<Button>().onClick.Invoke();
        c.mOnGO.GetComponent<Button>().onClick.Invoke();
        Host.Frame();
        Assert.True(SoundManager.GetSoundMuted() && SoundManager.GetMusicMuted());
        Assert.True(c.sOffGO.activeSelf && c.mOffGO.activeSelf);
        Assert.False(c.sOnGO.activeSelf || c.mOnGO.activeSelf || M.audioSource.isPlaying);
        // The music Off button turns music back on; the slider sets its volume to 0.3.
        c.mOffGO.GetComponent<Button>().onClick.Invoke();
        c.musicSliderGO.GetComponent<Slider>().value = 0.3f;
        Host.Frame();
        Assert.True(M.audioSource.isPlaying && c.mOnGO.activeSelf);
        Assert.Equal(0.3f, M.audioSource.volume, 3);
        P("MenoConfig.hidePanel");
        Assert.DoesNotContain("menuConfig", Open);
        // After a relaunch, sound is still muted and music volume is still 0.3.
        Restart();
        Assert.True(SoundManager.GetSoundMuted());
        Assert.Equal(0.3f, SoundManager.GetMusicVolume(), 3);
    }

    [Fact]
    public void StickPlaceSensitivityAndTransparencyAreSaved()
    {
        Vector3 layout = new Vector3(-300, -150, 0);
        // Default stick position.
        Assert.Equal(layout, GameSettings.Instance.getStickPos());
        P("MenuMain.btnConfigPressed");
        MenoConfig c = Get<MenoConfig>();
        Assert.True(c.controlPanelGo.activeSelf && c.tittleRT.activeSelf);
        Host.MousePosition = new Vector3(100, 100, 0);
        // The stick is dragged from (100, 100) to (600, 400) and ends at (400, 200), saved and
        // also set on the real stick, and the title moves from the right-top to the left-bottom
        // spot.
        Host.MouseDown();
        c.pressedStick();
        Host.Frame();
        Host.MousePosition = new Vector3(600, 400, 0);
        Host.Frame();
        Host.MouseUp();
        Host.Frame();
        Vector3 corner = new Vector3(400, 200, 0);
        Assert.Equal(corner, c.stickGO.transform.localPosition);
        Assert.Equal(corner, GameSettings.Instance.getStickPos());
        Assert.Equal(corner, c.realStickGO.transform.localPosition);
        Assert.True(c.tittleLB.activeSelf && !c.tittleRT.activeSelf);
        c.sensitivitySliderGO.GetComponent<Slider>().value = 0.5f;
        c.transparenceSliderGO.GetComponent<Slider>().value = 0.4f;
        // Transparency 0.4 becomes the alpha of the HUD image at once.
        Assert.Equal(0.4f, c.sitHudGo.GetComponent<Image>().color.a, 3);
        P("MenoConfig.hidePanel");
        Restart();
        // The stick place, sensitivity 0.5 and transparency 0.4 survive a relaunch.
        Assert.Equal(corner, GameSettings.Instance.getStickPos());
        Assert.Equal(corner, Get<MenoConfig>().realStickGO.transform.localPosition);
        Assert.Equal(0.5f, GameSettings.Instance.getSensitivityControl(), 3);
        Assert.Equal(0.4f, GameSettings.Instance.getAlphaHud(), 3);
    }

    [Fact]
    public void MenuHuntAndFinishMusicFollowTheMusicSwitch()
    {
        AudioSource a = M.audioSource;
        Assert.True(a.isPlaying);
        Assert.Same(M.musicMenu, a.clip);
        M.playMusicHunt();
        // The hunt music is one of three clips.
        Assert.Contains(a.clip, new[] { M.hunt1, M.hunt2, M.hunt3 });
        M.stopMusic();
        // 4 s after stopMusic the source is silent.
        Host.Seconds(4);
        Assert.False(a.isPlaying);
        SoundManager.Instance.muteMusic();
        // The finish music does not start while music is muted, and starts after unmuting.
        M.playMusicMenuFinish();
        Assert.False(a.isPlaying);
        SoundManager.Instance.unMuteMusic();
        M.playMusicMenuFinish();
        Assert.Same(M.musicFinishScene, a.clip);
        Assert.True(a.isPlaying);
    }

    [Fact]
    public void MenuMonsterTurnsByDragAndHidesBehindPanels()
    {
        MenuMainEnemieContScript c = Get<MenuMainEnemieContScript>();
        GameObject en = c.enArGO.Single(g => g.activeSelf);
        Host.MousePosition = new Vector3(500, 300, 0);
        // A drag of 60 px to the right turns the monster to a y angle between 330° and 359° and
        // does not set intPar to 2.
        M.downRotateEnemie();
        Host.MousePosition = new Vector3(560, 300, 0);
        M.moveRotateEnemie();
        M.upRotateEnemie();
        float y = en.transform.rotation.eulerAngles.y;
        Assert.InRange(y, 330f, 359f);
        Assert.NotEqual(2, en.GetComponent<Animator>().GetInteger("intPar"));
        // A press and release without moving sets intPar to 2.
        M.downRotateEnemie();
        M.upRotateEnemie();
        Assert.Equal(2, en.GetComponent<Animator>().GetInteger("intPar"));
        // The monster hides while the slot list is open and shows again once it closes.
        P("MenuMain.showSetCurrSlot");
        Assert.DoesNotContain(c.enArGO, g => g.activeSelf);
        P("MenuSetSlotScript.pressedClozePanel");
        Assert.Single(c.enArGO, g => g.activeSelf);
        ToDifficulty(0);
        P("MenuSelectDifficultyScript.pressedNext");
        P("MenuMain.backFromZone");
        // Fetched again after the zone round trip; one monster shows, and the slot list still
        // hides it.
        c = Get<MenuMainEnemieContScript>();
        Assert.Single(c.enArGO, g => g.activeSelf);
        P("MenuMain.showSetCurrSlot");
        Assert.DoesNotContain(c.enArGO, g => g.activeSelf);
    }

    [Fact]
    public void MessagesStackAndCloseOneByOne()
    {
        M.showMenuMsg("a");
        M.showMenuMsg("b");
        Host.Frame();
        MsgMenu[] m = M.menuMsgCont.GetComponentsInChildren<MsgMenu>();
        Assert.Equal(new[] { "a", "b" }, m.Select(x => x.textMsg.text));
        // Splitting by "menuMsg" gives one part more than there are matches, so 2 means two open
        // messages.
        Assert.Equal(2, Open.Split("menuMsg").Length - 1);
        // Closing needs both the close press and the endHideAnim message; then only "b" remains.
        m[0].pressedClozeBtn();
        m[0].gameObject.SendMessage("endHideAnim");
        Host.Frame();
        Assert.Equal(new[] { "b" }, M.menuMsgCont.GetComponentsInChildren<MsgMenu>().Select(x => x.textMsg.text));
    }

    [Fact]
    public void InfoPanelShareAndMoreGames()
    {
        // The social SDK is initialised at start.
        Assert.True(StandInFacebook.Initialized);
        P("MenuMain.showMenuInfo");
        Assert.Contains("menuInfo", Open);
        P("MenuInfoScript.hide");
        Assert.DoesNotContain("menuInfo", Open);
        // Share logs "testevent" and shares the link kept in PlayFabManager.
        P("MenuMain.btnShareFBPressed");
        Assert.Contains("testevent", StandInFacebook.AppEvents);
        Assert.Equal(Pf.fbShareLink, StandInFacebook.Shares.Single().ContentUrl.ToString());
        P("MenuMain.btnMoreGamesPressed");
        // More games opens exactly one URL, in the store's developer page form.
        Assert.StartsWith("https://play.google.com/store/apps/dev?id=", Host.OpenedUrls.Single());
    }

    [Fact]
    public void ScreenFactorAndCameraSizeFitTheScreen()
    {
        Assert.Equal(1f, GameSettings.Instance.screenK);
        Assert.Equal(5f, Camera.main.orthographicSize);
        Restart(() => Host.SetScreen(1920, 1080));
        // At 1920 × 1080 the factor is 0.533, which equals 1024 / 1920 to three places.
        Assert.Equal(0.533f, GameSettings.Instance.screenK, 3);
        Restart(() => Host.SetScreen(1024, 768));
        Assert.Equal(1f, GameSettings.Instance.screenK);
        // At 1024 × 768 the factor is 1 and the camera size grows from 5 to 6.667.
        Assert.Equal(6.667f, Camera.main.orthographicSize, 3);
    }

    [Fact]
    public void EmptySlotsLockedZonesAndRepeatedPressesAreIgnored()
    {
        Saved(0, 0, 0, 0, 1);
        // Pressed with the slot list closed; the final count of 4 lives, one below the 5 of a
        // launch, means only one press in this test spent a life.
        P("MenuSetSlotScript.pressedContinueGame", 0);
        P("MenuSetSlotScript.pressedDeleteSlot", 1);
        // Deleting an empty slot writes nothing for it.
        P("MenuSetSlotScript.pressedSureYes");
        Assert.False(PlayerPrefs.HasKey("SlotStateisEmpty1"));
        P("MenuMain.showSetCurrSlot");
        P("MenuSetSlotScript.pressedStartConfigGame", 1);
        MenuSelectZoneScript z = Get<MenuSelectZoneScript>();
        z.pressedListRight();
        z.pressedListRight();
        // Next on the coming-soon zone does nothing; the list stays at x −650.
        z.pressedNext();
        Host.Seconds(1);
        Assert.Equal(-650f, z.listObjContGO.transform.localPosition.x);
        Assert.Contains("MenuSelectZone", Open);
        P("MenuSelectZoneScript.pressedListLeft");
        P("MenuSelectZoneScript.pressedNext");
        P("MenuSelectEnemieScript.pressedNext");
        MenuSelectDifficultyScript d = Get<MenuSelectDifficultyScript>();
        // A double press on next starts one game: lives end at 4 and slot 1 is marked used.
        d.pressedNext();
        d.pressedNext();
        Host.Seconds(1);
        Assert.Equal(4, Pf.livesCount);
        Assert.Equal(1, PlayerPrefs.GetInt("SlotStateisEmpty1"));
    }
}
