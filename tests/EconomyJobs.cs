// The economy: the store, real-money purchases, grants, the get-menus, videos, consent, reports.
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityStandIn;
using Xunit;

public class EconomyJobs : TestBase
{
    static PlayFabManager P => PlayFabManager.Instance;
    static InAppPurchaseManager Iap => InAppPurchaseManager.Instance;
    static MenuMain M => MenuMain.Instance;
    static object Press(string p, params object[] a) => MainScene.Press(p, a);
    /// <summary>
    /// Menus here read 1 after being opened and 2 after being closed, as the asserts below expect.
    /// </summary>
    static int Par(Component c) => c.GetComponent<Animator>().GetInteger("intPar");
    /// <summary>
    /// Text of the newest MsgMenu under the message container, or null when none has been shown.
    /// </summary>
    static string Msg() => M.menuMsgCont.GetComponentsInChildren<MsgMenu>().Select(m => m.textMsg.text).LastOrDefault();
    /// <summary>
    /// Seven counters in one string, so a single before/after compare catches a change to any of
    /// them.
    /// </summary>
    static string Counts() => string.Join(" ", P.coinsCount, P.livesCount, P.hintsCount, P.arrowCount, P.infinityLives, P.infinityHints, P.interstitialRemoved);
    // A product id as the game registered it with the store: the one ending in "." + s.
    static string Id(string s) => ((IStoreController)typeof(InAppPurchaseManager).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static)
        .GetValue(null)).products.all.Select(p => p.definition.id).Single(id => id.EndsWith("." + s));

    [Fact]
    public void StoreLoadsLocalizedPricesIntoTheFourMenus()
    {
        var c = M.menuGetCoinsGO.GetComponent<MenuGetCoinsScript>();
        var l = M.menuGetLivesGO.GetComponent<MenuGetLivesScript>();
        var h = M.getHintsMenuGO.GetComponent<MenuGetHintsScript>();
        var a = M.MenuGetArrowGO.GetComponent<MenuGetArrowScript>();
        // The store must have been set up exactly once before the test body runs.
        Assert.Equal(1, StandInStore.Initializations);
        // The arrow menu's first two labels are coin costs, 50 and 200, not store prices; the
        // other eight labels are localized store prices.
        Assert.Equal("$0.99 $1.99 $2.99 $3.99 $5.99 $6.99 $8.99 50 200 $9.99",
            string.Join(" ", h.price1.text, h.price2.text, h.price3.text, l.price1.text, l.price3.text, c.price1.text, c.price3.text, a.price1.text, a.price2.text, a.price3.text));
        Assert.Equal("$10.99 $14.99", Iap.getpriceEnemiesRealMoney(1) + " " + Iap.getpriceEnemiesRealMoney(5));
        // Clearing four labels and initializing again with Iap as the listener shows that the
        // initialized callback writes them again.
        c.price1.text = l.price1.text = h.price1.text = a.price3.text = "";
        UnityPurchasing.Initialize(Iap, ConfigurationBuilder.Instance(StandardPurchasingModule.Instance()).AddProduct(Id("coins1"), ProductType.Consumable));
        // Only coins1 is in the second configuration, yet all four cleared labels are expected
        // back with their first prices.
        Assert.Equal("$0.99 $3.99 $0.99 $9.99", string.Join(" ", c.price1.text, l.price1.text, h.price1.text, a.price3.text));
    }

    [Fact]
    public void RealMoneyButtonsStartThePurchaseAndNothingIsGrantedUnpaidOrWithARefusedReceipt()
    {
        // Eleven real-money buttons, in the same order as the product ids below.
        string[] presses = { "MenuGetHintsScript.pressedHints1", "MenuGetHintsScript.pressedHints2", "MenuGetHintsScript.pressedHints3",
            "MenuGetLivesScript.pressedBtnPurch1", "MenuGetLivesScript.pressedBtnPurch2", "MenuGetLivesScript.pressedBtnPurch3",
            "MenuGetCoinsScript.pressedBtnPurch1", "MenuGetCoinsScript.pressedBtnPurch2", "MenuGetCoinsScript.pressedBtnPurch3",
            "MenuGetArrowScript.pressedBtnPurch3", "MenuShopScript.pressedGtForRealMoney" };
        string[] ids = { "hints1", "hints2", "hintsall", "lives1", "lives2", "livesall", "coins1", "coins2", "coins3", "arrows", "enemie2" };
        Press("MenuMain.showShopMenu");
        string before = Counts();
        foreach (string p in presses) Press(p);
        Assert.Equal(ids.Select(Id), StandInStore.Purchases);
        StandInStore.Purchases.Clear();
        // Second round with the store paying: the same eleven requests are made, yet counters,
        // messages and the enemy slot unlock key must be unchanged, showing that a press alone
        // grants nothing.
        StandInStore.Pays = true;
        foreach (string p in presses) Press(p);
        Assert.Equal(ids.Select(Id), StandInStore.Purchases);
        Assert.Equal(before, Counts());
        Assert.Null(Msg());
        Assert.False(PlayerPrefs.HasKey("SlotStatunlockEnemiesState1"));
    }

    [Fact]
    public void GrantMethodsPayShowAndRemoveAdsExceptCoinArrows()
    {
        var panel = M.PanelArrowsAddedGO.GetComponent<PanelArrowsAddedScript>();
        // Arrow pack 2 adds 20 to the starting 10, giving 30, opens the panel with "+20" and
        // leaves interstitials on.
        Iap.purchaseArrow2Complete();
        Assert.Equal(("+20", 1, 30, 0), (panel.addCountText.text, Par(panel), P.arrowCount, P.interstitialRemoved));
        // The panel's endAnim message moves its Animator parameter to 2.
        panel.gameObject.SendMessage("endAnim");
        Assert.Equal(2, Par(panel));
        // Pack 3 adds 500 (30 to 530) and turns interstitials off.
        Iap.purchaseArrow3Complete();
        Assert.Equal(("+500", 530, 1), (panel.addCountText.text, P.arrowCount, P.interstitialRemoved));
        Iap.purchaseCoins3Complete();
        // The coin grant and its message are checked after one frame has run.
        Host.Frame();
        Assert.Equal((3000, "+ 3000 coins"), (P.coinsCount, Msg()));
    }

    [Fact]
    public void GetCoinsShowsPacksAndTheCoinVideoPays()
    {
        var c = M.menuGetCoinsGO.GetComponent<MenuGetCoinsScript>();
        Press("MenuMain.showGetCoinsMenu");
        // The menu opens with the three pack sizes, the 50-coin video reward and the remove-ads
        // label of pack 3.
        Assert.Equal("1 +50 +500 +3000 +50 removes ads", string.Join(" ", Par(c), c.count1.text, c.count2.text, c.count3.text, c.countReward.text, c.worldRemoveAds3.text));
        // The video reward pays 50 coins, updates the coin label and counts one ad shown.
        Press("MenuGetCoinsScript.pressedBtnPurchReward");
        Assert.Equal((50, "50", 1), (P.coinsCount, c.coinsTextGO.text, StandInAds.Shows));
        Press("MenuGetCoinsScript.pressedBtnCloze");
        Assert.Equal(2, Par(c));
    }

    [Fact]
    public void GetLivesVideoOnlyWhileRefillingAndTheTimerRefillsToTheMaximum()
    {
        var l = M.menuGetLivesGO.GetComponent<MenuGetLivesScript>();
        // Baseline height, so the asserts can measure how far opening the menu moves the slots.
        float y = l.contSlotsGo.transform.localPosition.y;
        Press("MenuMain.showGetLivesMenu");
        // With lives full (5) the video slot is hidden and the slots sit 95 higher than the
        // baseline.
        Assert.Equal("1 False 95 +5 +25 - 10 min 5", string.Join(" ", Par(l), l.slotRewardGo.activeSelf, l.contSlotsGo.transform.localPosition.y - y, l.count1.text, l.count2.text, l.countRewardVideo.text, l.livesCountGO.text));
        Press("MenuGetLivesScript.pressedBtnCloze");
        // 700 s per life; after two losses lives are 3 and the timer reads 11:40, so its text
        // starts with "11:".
        P.secondsToAddLive = 700;
        P.decLivesCount();
        P.decLivesCount();
        Press("MenuMain.showGetLivesMenu");
        // Lives are refilling now, so the video slot shows and the slots are back at the baseline.
        Assert.Equal("1 True 0 3 11:", string.Join(" ", Par(l), l.slotRewardGo.activeSelf, l.contSlotsGo.transform.localPosition.y - y, l.livesCountGO.text, l.timeToAddLives.text.Substring(0, 3)));
        Press("MenuGetLivesScript.pressedBtnRewardVideo");
        // The video takes ten minutes off the timer: 11:40 becomes 1:40.
        Assert.Equal("01:", l.timeToAddLives.text.Substring(0, 3));
        // With half-second frames, 100 s covers the remaining 1:40, giving the fourth life, and
        // the timer restarts at 11:xx for the one still missing.
        Host.FrameTime = 0.5f;
        Host.Seconds(100);
        Assert.Equal((4, 1, "11:"), (P.livesCount, P.waitLives, l.timeToAddLives.text.Substring(0, 3)));
        Host.Seconds(700);
        // 700 s more brings lives to the maximum of 5, ends the wait and empties the timer text.
        Assert.Equal((5, 0, ""), (P.livesCount, P.waitLives, l.timeToAddLives.text));
        Press("MenuGetLivesScript.pressedBtnCloze");
        Assert.Equal(2, Par(l));
    }

    [Fact]
    public void GetHintsFromAZoneResumesOnCloseAndShowsUnlimited()
    {
        var h = M.getHintsMenuGO.GetComponent<MenuGetHintsScript>();
        // Opening get-hints from a zone pauses the inventory; closing it must unpause it.
        Zone.Start();
        P.hintsCount = 0;
        Press("InventoryManager.hintPrecced");
        // The first two pack labels contain spaces, stripped before the compare.
        Assert.Equal("1 True +2 +6 Unlimited hints removes ads 0", string.Join(" ", Par(h), InventoryManager.Instance.isPaused, h.addCount1.text.Replace(" ", ""), h.addCount2.text.Replace(" ", ""), h.addCount3.text, h.worldHints1.text, h.worldRemoveAds1.text, h.hintsCountText.text));
        P.unLockInfinityHints();
        // After infinite hints are unlocked and a frame runs, the count text is hidden and the
        // unlimited image shown.
        Host.Frame();
        Assert.Equal((true, false), (h.infinityHintsIMageGO.activeSelf, h.hintsCountText.gameObject.activeSelf));
        Press("MenuGetHintsScript.pressedBackBtn");
        Assert.Equal((2, false), (Par(h), InventoryManager.Instance.isPaused));
    }

    [Fact]
    public void GetArrowsForCoinsOrOpenGetCoins()
    {
        var a = M.MenuGetArrowGO.GetComponent<MenuGetArrowScript>();
        var c = M.menuGetCoinsGO.GetComponent<MenuGetCoinsScript>();
        Zone.Start();
        Zone.Loc.balistaAddArrow();
        // One frame after balistaAddArrow the arrows menu is open and the inventory paused.
        Host.Frame();
        Assert.Equal((1, true), (Par(a), InventoryManager.Instance.isPaused));
        P.addCoins(199);
        // Pack 2 costs 200: with 199 coins nothing changes and the get-coins menu opens instead.
        Press("MenuGetArrowScript.pressedBtnPurch2");
        Assert.Equal((199, 10, 1), (P.coinsCount, P.arrowCount, Par(c)));
        // Three pack-1 buys at 50 each take 199 to 49; adding 151 makes exactly 200 for pack 2,
        // ending at 0 coins and 39 arrows.
        Press("MenuGetArrowScript.pressedBtnPurch1");
        Press("MenuGetArrowScript.pressedBtnPurch1");
        Press("MenuGetArrowScript.pressedBtnPurch1");
        P.addCoins(151);
        Press("MenuGetArrowScript.pressedBtnPurch2");
        Assert.Equal("0 39 39", string.Join(" ", P.coinsCount, P.arrowCount, a.arrowCountText.text));
        // Only the four paid buys log Buy_Arrows_Coins, with the pack number as type; the refused
        // one logs nothing.
        Assert.Equal(new object[] { 1, 1, 1, 2 }, Host.AnalyticsEvents.Where(e => e.name == "Buy_Arrows_Coins").Select(e => e.data["type"]));
        Press("MenuGetArrowScript.pressedBtnCloze");
        Assert.Equal((2, false), (Par(a), InventoryManager.Instance.isPaused));
    }

    [Fact]
    public void VideoLoadsNonPersonalAndWithoutOneTheMessageShows()
    {
        // At start the ads were set up once, one reward video load was made, and its request asked
        // for non-personal ads.
        Assert.Equal("1 YOUR_ADMOB_REWARD_UNIT_ID 1", string.Join(" ", StandInAds.InitializeCount, StandInAds.Loads.Single(), StandInAds.Requests[0].Extras["npa"]));
        // Later loads fail; the video already loaded still plays once.
        StandInAds.Fills = false;
        Press("MenuGetLivesScript.pressedBtnRewardVideo");
        // With lives full the video changes no counter, but one ad is shown and a second load is
        // requested.
        Assert.Equal((1, 2, 5, 0), (StandInAds.Shows, StandInAds.Loads.Count, P.livesCount, P.waitLives));
        Press("MenuGetCoinsScript.pressedBtnPurchReward");
        // No video is left: nothing is shown, the not-loaded message appears and no coins are
        // paid.
        Assert.Equal((1, "Video is not loaded yet", 0), (StandInAds.Shows, Msg(), P.coinsCount));
    }

    [Fact]
    public void ConsentButtonsSaveTheAnswerAndTogglePanels()
    {
        AdsManager ads = AdsManager.Instance;
        string Panels() => string.Join(" ", ads.GdprPanelGo.activeSelf, ads.GdprPanelAskGo.activeSelf, ads.GdprPanelYesGo.activeSelf);
        // -1 marks a key that was never saved.
        string Saved() => PlayerPrefs.GetInt("adsManagerisPersonalAdsKey", -1) + " " + PlayerPrefs.GetInt("adsManagerwasAskKey", -1);
        Assert.Equal(("False False False", "-1 -1"), (Panels(), Saved()));
        // Yes saves personal ads and asked, shows the yes panel and reloads without the npa extra.
        Press("AdsManager.gdprAskYesPressed");
        Assert.Equal(("True False True", "1 1", false), (Panels(), Saved(), StandInAds.Requests.Last().Extras.ContainsKey("npa")));
        Press("AdsManager.gdprYesClozePressed");
        Assert.Equal("False False False", Panels());
        // No saves 0, hides every panel and reloads with npa set to "1".
        Press("AdsManager.gdprAskNoPressed");
        Assert.Equal(("False False False", "0 1", "1"), (Panels(), Saved(), StandInAds.Requests.Last().Extras["npa"]));
        // The policy link opens exactly one URL.
        Press("AdsManager.gdprAskLinkPressed");
        Assert.Equal("https://docs.example/privacy-policy", Host.OpenedUrls.Single());
        var info = M.menuInfoGO.GetComponent<MenuInfoScript>();
        // Made visible first so the press can be seen to hide it.
        info.gdprContGO.SetActive(true);
        Press("AdsManager.showGdprInfoPanelPressed");
        Assert.Equal(("False False False", false), (Panels(), info.gdprContGO.activeSelf));
    }

    [Fact]
    public void ReportsReachAnalyticsAndTheAchievementsButtonOpensTheirScreen()
    {
        Press("MenuMain.showAchivmentsMenu");
        Assert.Equal(1, Host.AchievementsUIShown);
        Press("MenuMain.showShopMenu");
        // The enemy unlock takes exactly these 100 coins, leaving 0, and saves slot 1's state as
        // 1.
        P.addCoins(100);
        Press("MenuShopScript.pressedGetForCoins");
        Assert.Equal((0, 1), (P.coinsCount, PlayerPrefs.GetInt("SlotStatunlockEnemiesState1")));
        Press("MenuShopScript.pressedBack");
        // This zone start gives Game_Start its difficulty 3 and enemieType 2; the action and the
        // one kill then appear in Action_Complete and Game_Continue.
        Zone.Start(0, 2, 3);
        HintManager.Instance.completeAction(5);
        GameSettings.Instance.enemieKilled();
        Press("MenuMain.backFromZone");
        Press("MenuMain.continueGameInSlot", 0);
        // Only these four events are compared, in logged order, each with its data keys and
        // values.
        string[] names = { "Buy_Enemy_Coins", "Game_Start", "Action_Complete", "Game_Continue" };
        Assert.Equal(new[] { "Buy_Enemy_Coins enemieType=1", "Game_Start difficulty=3 enemieType=2", "Action_Complete action_id=5",
            "Game_Continue difficulty=3 enemieType=2 enemieKillCount=1" },
            Host.AnalyticsEvents.Where(e => names.Contains(e.name)).Select(e => e.name + string.Concat(e.data.Select(d => " " + d.Key + "=" + d.Value))));
    }
}
