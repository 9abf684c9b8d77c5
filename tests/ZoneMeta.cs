// Inside a zone: the in-game menu and HUD, game states, hints, death without lives, back to the menu, kills and
// the overlays.
using System.Collections.Generic;
using System.Linq;
using PlayFab;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

/// <summary>
/// Starts a zone, then drives menus, hints, game states and deaths through their public methods and
/// Host time, reading results back from animator "intPar" values, texts, PlayerPrefs and heard
/// events. Across these tests intPar reads 1 after a show and 2 after a hide.
/// </summary>
public class ZoneMeta : TestBase
{
    const int NoMonster = 6; // "comingSoon": no monster comes in longer tests
    static InventoryManager Inv { get { return InventoryManager.Instance; } }
    static MenuMain Menu { get { return MenuMain.Instance; } }
    static PlayFabManager Pf { get { return PlayFabManager.Instance; } }
    static int Par(Component c) { return c.GetComponent<Animator>().GetInteger("intPar"); }
    static int Par(GameObject g) { return g.GetComponent<Animator>().GetInteger("intPar"); }
    /// <summary>
    /// Text i of the text data in the menu's current language, so the expected strings follow the
    /// language setting.
    /// </summary>
    static string T(int i) { return Inv.textData.textItems[i].textItems[Menu.getCurrLang()]; }
    static List<string> Heard(params string[] names)
    {
        List<string> heard = new List<string>();
        // Each heard event is recorded as its name, with "+" added when the listener's second
        // argument tests true.
        foreach (string n in names) EventManager.StartListening(n, (s, hero) => heard.Add(s + (hero ? "+" : "")));
        return heard;
    }

    [Fact]
    public void CellPanelPausesWithTheSlotInfoAndBackResumes()
    {
        Zone.Start(slot: 1, enemie: 1, difficulty: 2);
        List<string> heard = Heard(MyEventsNames.PAUSE_GAME, MyEventsNames.RESUME_GAME);
        // Unlimited hints are turned on and the hints button shown, so the test can check that
        // opening the cell panel hides it.
        Pf.unLockInfinityHints();
        Inv.getHintsGo.SetActive(true);
        Inv.showCellPanel();
        Assert.Equal(new[] { 1, 2 }, new[] { Par(Inv.cellPanelAnimator), Par(Inv.gameControlAnimator) });
        Assert.True(Inv.isPaused);
        // The header joins three texts with "  |  " and ends with the kill count, 0 in a new game.
        Assert.Equal(T(14) + "  |  " + T(50) + "  |  " + T(20) + " - 0", Inv.gameHeaderTextGO.text);
        Assert.False(Inv.getHintsGo.activeSelf);
        Assert.Equal(GameSettings.Instance.getSensitivityControl(), Inv.sensitivitySliderGO.GetComponent<Slider>().value);
        Inv.backFromCellPanel();
        Assert.Equal(new[] { 2, 1 }, new[] { Par(Inv.cellPanelAnimator), Par(Inv.gameControlAnimator) });
        Assert.False(Inv.isPaused);
        Assert.Equal(new[] { MyEventsNames.PAUSE_GAME, MyEventsNames.RESUME_GAME }, heard);
        Inv.setAlphaHud(0.25f);
        Assert.Equal(0.25f, Inv.sitHudGo.GetComponent<Image>().color.a);
        Assert.Equal(0.25f, Inv.itemAmountHudGo.color.a);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void GameStatesAreSavedPerSlotAndFireTheirNumber()
    {
        Zone.Start(slot: 2);
        GameStates gs = GameStates.Instance;
        // A state's key is its gameStates enum name followed by the slot number, 2 here.
        string key = System.Enum.GetName(typeof(GameStates.gameStates), 5) + "2";
        List<string> heard = Heard("5", "6");
        Assert.Equal(1, gs.getGameStateValue(5));
        gs.setGameStateValue(5, 2);
        // Passing false twice: the event fires without the "+" mark and no key is saved for state
        // 6.
        gs.setGameStateValue(6, 3, false, false);
        Assert.Equal(new[] { "5+", "6" }, heard);
        Assert.Equal(2, PlayerPrefs.GetInt(key));
        Assert.False(PlayerPrefs.HasKey(System.Enum.GetName(typeof(GameStates.gameStates), 6) + "2"));
        gs.setTempGameStateValue(5);
        // Two temp sets in a row followed by setPrevGameStateValue still give 2, so the second
        // temp set does not overwrite the kept previous value.
        gs.setTempGameStateValue(5);
        Assert.Equal(GameStates.tempGameStateValue, gs.getGameStateValue(5));
        gs.setPrevGameStateValue(5);
        Assert.Equal(2, gs.getGameStateValue(5));
        PlayerPrefs.SetInt(key, 4);
        gs.loadGameStateValue(5);
        Assert.Equal(4, gs.getGameStateValue(5));
        string removed = gs.setEnemiePos("", Zone.Hero.transform, 1), kept = gs.setEnemiePos("", Zone.Hero.transform, 2);
        gs.removeEnemie(removed);
        // After one enemy entry is removed, a new one gets an id different from the kept one; the
        // kept entry's type, 2, is saved under "enemieTypeKey", its id and the slot.
        Assert.NotEqual(kept, gs.setEnemiePos("", Zone.Hero.transform, 3));
        Assert.Equal(2f, PlayerPrefs.GetFloat("enemieTypeKey" + kept + "2"));
        gs.initStatesOnCurrGameSlot(0);
        // Slot 0 has no value for state 5, so it reads the default 1 again.
        Assert.Equal(1, gs.getGameStateValue(5));
        Host.Frame();
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// Builds hint data of three identical hints with two steps each: step 0 views from camera 0 at
    /// (1,2,3) and needs item 5 with one indicator, and step 1 views from (4,5,6) and shows the
    /// canvas panel "panel".
    /// </summary>
    static HintsData Hints()
    {
        HintsData d = ScriptableObject.CreateInstance<HintsData>();
        d.cameraData = new List<CameraItemDataHint> { new CameraItemDataHint { pos = new Vector3(1, 2, 3) }, new CameraItemDataHint { pos = new Vector3(4, 5, 6) } };
        HintItemData f0 = new HintItemData { cameraInd = 0, needUseItem = true, itemToUse = (Items.gameItems)5 };
        f0.indicatorItem.Add(new IndicatorItem { indicatorName = "mark", indicatorPos = new Vector3(7, 0, 0) });
        HintItemData f1 = new HintItemData { cameraInd = 1, needShowCanavsPanel = true, canvasPanelName = "panel" };
        for (int i = 0; i < 3; i++) d.hintDataList.Add(new HintDataList { hintItemData = new List<HintItemData> { f0, f1 } });
        return d;
    }

    [Fact]
    public void AHintSpendsOneAndShowsTheLowestUnfinishedStepFrameByFrame()
    {
        Zone.Start(enemie: NoMonster);
        HintManager h = HintManager.Instance;
        h.data = Hints();
        // Completing actions 0 and 1 leaves 2 as the lowest unfinished one, which the hint then
        // opens.
        h.completeAction(0);
        h.completeAction(1);
        Camera main = GameObject.Find("MainCameraHero").GetComponent<Camera>();
        Inv.hintPrecced();
        Assert.True(Inv.isPaused);
        Assert.Equal(1, Par(h.askUseHintPanelAnimator));
        // The question text ends with the number of hints left, 3.
        Assert.Equal(T(3) + "3", h.askUseHintPanelTextGO.text);
        Assert.Equal(T(4), h.askUseHintPanelText1GO.text);
        h.askUsePanelYes();
        Assert.Equal(2, Pf.hintsCount);
        // Yes spends one hint, taking the count from 3 to 2, and saves action 2 as the current one
        // for slot 0.
        Assert.Equal(2, PlayerPrefs.GetInt("hintManagercurrAction0"));
        Assert.Equal(new[] { 2, 1, 2 }, new[] { Par(h.askUseHintPanelAnimator), Par(h.showHintPanelAnimator), Par(Inv.gameControlAnimator) });
        // After about a second the main camera object is off and the hint camera shows step 0 from
        // its position, with item 5 and the indicator placed.
        Host.Seconds(1.05f);
        Assert.False(main.gameObject.activeSelf);
        Assert.True(h.hintCamera.enabled);
        Assert.Equal(new Vector3(1, 2, 3), h.hintCamera.transform.position);
        Assert.Equal("item5(Clone)", h.itemContainer.transform.GetChild(0).name);
        Assert.Equal(new Vector3(7, 0, 0), h.indicatorContainer.transform.GetChild(0).localPosition);
        Assert.True(h.btnRight.activeSelf && !h.btnLeft.activeSelf);
        // Step 1 needs no item, so the item container is cleared and its canvas panel is added.
        h.btnRightShowHintPressed();
        Host.Frame();
        Assert.Equal(new Vector3(4, 5, 6), h.hintCamera.transform.position);
        Assert.Equal(0, h.itemContainer.transform.childCount);
        Assert.Equal(1, h.panelContainer.transform.childCount);
        Assert.True(h.btnLeft.activeSelf && !h.btnRight.activeSelf);
        h.btnLeftShowHintPressed();
        Assert.Equal(new Vector3(1, 2, 3), h.hintCamera.transform.position);
        h.showHintClozePressed();
        // Closing takes about half a second; after that the pause, the hint camera and the hint
        // state are all off and the main camera is back.
        Host.Seconds(0.6f);
        Assert.False(Inv.isPaused || h.hintCamera.enabled || h.inHintState);
        Assert.True(main.enabled && main.gameObject.activeSelf);
        Assert.Equal(1, Par(Inv.gameControlAnimator));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AChosenHintIsFreeCancelSpendsNoneNoHintsOpensTheMenuUnlimitedSpendsNone()
    {
        Zone.Start(enemie: NoMonster);
        HintManager h = HintManager.Instance;
        h.data = Hints();
        h.hintPrecced();
        // Cancelling the question spends nothing, unpauses and leaves no current action (-1).
        h.askUsePanelCloze();
        Assert.Equal(3, Pf.hintsCount);
        Assert.False(Inv.isPaused);
        Assert.Equal(-1, h.currAction);
        h.hintPrecced();
        h.askUsePanelYes();
        Host.Seconds(1.1f);
        h.showHintClozePressed();
        Host.Seconds(0.6f);
        // The chosen action is still unfinished, so pressing hint again shows it straight away and
        // the count stays 2.
        h.hintPrecced();
        Assert.Equal(1, Par(h.showHintPanelAnimator));
        Assert.Equal(2, Pf.hintsCount);
        h.showHintClozePressed();
        Host.Seconds(0.6f);
        h.completeAction(0);
        Pf.hintsCount = 0;
        // With action 0 done and no hints left, pressing hint opens the hints menu instead.
        h.hintPrecced();
        Assert.Equal(1, Par(Menu.getHintsMenuGO));
        Pf.unLockInfinityHints();
        // With unlimited hints the next unfinished action, 1, is shown and the count stays 0.
        h.hintPrecced();
        Assert.Equal(1, h.currAction);
        Assert.Equal(1, Par(h.showHintPanelAnimator));
        Assert.Equal(0, Pf.hintsCount);
    }

    [Fact]
    public void CompleteActionMarksTheStepDoneAndSaved()
    {
        Zone.Start(slot: 1);
        HintManager h = HintManager.Instance;
        h.data = Hints();
        Pf.unLockInfinityHints();
        h.hintPrecced();
        // -1 leaves no mark; 3 is marked complete without changing the current action, 0.
        h.completeAction(-1);
        h.completeAction(3);
        Assert.Equal(0, h.currAction);
        h.completeAction(0);
        Assert.Equal(-1, h.currAction);
        Assert.Equal(-1, PlayerPrefs.GetInt("hintManagercurrAction1"));
        // A completion key joins the slot and the action: "13" is slot 1, action 3.
        Assert.Equal(1, PlayerPrefs.GetInt("hintManagerActionCompleteInd13"));
        Assert.Equal(1, PlayerPrefs.GetInt("hintManagerActionCompleteInd10"));
        // Two analytics events, one each for actions 3 and 0.
        Assert.Equal(2, Host.AnalyticsEvents.Count(e => e.name == "Action_Complete"));
        h.initStatesOnCurrGameSlot(1);
        // Reloading slot 1 rebuilds the flags from those keys, so actions 0 and 3 are complete.
        Assert.Equal(new[] { 1, 0, 0, 1 }, h.isActionCompleteList.Take(4));
    }

    [Fact]
    public void DeathWithNoLivesOpensGetLivesAndStaysOnThePanel()
    {
        Zone.Start(enemie: NoMonster);
        Zone.Hero.killHero(Zone.Hero.transform);
        Host.Seconds(4.1f);
        Pf.livesCount = 0;
        Menu.pressedMenuYouDeadContinueGame();
        Host.Seconds(1);
        Assert.Equal(1, Par(Menu.menuGetLivesGO));
        // With no lives the get-lives menu opens over the death menu, which stays shown.
        Assert.Equal(1, Par(Menu.MenuYouDeadGO));
        Menu.MenuYouDeadGO.GetComponent<MenuYouDeadScript>().pressedAddlive();
        Assert.Equal(1, Par(Menu.menuGetLivesGO));
        Menu.pressedMenuYouDeadBackToMainMenu();
        Assert.Equal(2, Par(Menu.MenuYouDeadGO));
        Host.Seconds(1);
        Assert.Equal("sceneMain", SceneManager.GetActiveScene().name);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void BackFromAZoneLoadsTheMenuStartsTheLivesTimerAndShowsAWaitingPrize()
    {
        Zone.Start();
        // The daily prize panel is given 7 and then hidden, to check that the menu shows it again
        // after the load.
        Menu.showDailyPrizeMenu(7);
        Menu.DailyPrizMenuGO.GetComponent<Animator>().SetInteger("intPar", 2);
        Pf.waitLives = 0;
        Inv.backToMenuPressed();
        Assert.True(Menu.loadingSceneMenu.activeSelf);
        Assert.Equal(3, Par(Inv.gameControlAnimator));
        Host.Seconds(1);
        Assert.Equal("sceneMain", SceneManager.GetActiveScene().name);
        Assert.Null(Zone.Hero);
        Assert.False(Menu.loadingSceneMenu.activeSelf);
        Assert.Equal(1, Par(Menu));
        // waitLives goes from 0 to 1 after the return, which the test takes as the lives timer
        // starting.
        Assert.Equal(1, Pf.waitLives);
        Assert.Equal(1, Par(Menu.DailyPrizMenuGO));
        Assert.Equal("musicMenu", Menu.audioSource.clip.name);
        Menu.showDailyPrizeMenu(3);
        Assert.Equal("+ 3", Menu.DailyPrizMenuGO.GetComponent<MenuDailyPrizeScript>().coinsText.text);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AKillIsSavedForTheSlotAndPostedToTheLeaderboard()
    {
        Zone.Start(slot: 1);
        GameSettings.Instance.enemieKilled();
        GameSettings.Instance.enemieKilled();
        Assert.Equal(2, PlayerPrefs.GetInt("SlotStateenemieKillCount1"));
        Assert.Equal(2, PlayFabServer.HunterScore);
        // Each kill adds to the slot's saved count and to the leaderboard score, so two kills give
        // 2 in all three.
        Assert.Equal(2, Host.ScoreReports.Last().score);
        Inv.showCellPanel();
        Assert.EndsWith(T(20) + " - 2", Inv.gameHeaderTextGO.text);
    }

    [Fact]
    public void OverlaysShowAndHide()
    {
        Zone.Start();
        Menu.showDamage();
        Menu.showSpawnEnemiePanel();
        Menu.showAddArrowsMsg(5);
        Assert.Equal(new[] { 1, 1, 1 }, new[] { Par(Menu.PanelDamageGO), Par(Menu.EnemieSpawnPanelGO), Par(Menu.PanelArrowsAddedGO) });
        Assert.Equal("+5", Menu.PanelArrowsAddedGO.GetComponent<PanelArrowsAddedScript>().addCountText.text);
        Menu.hideDamage();
        Menu.hideSpawnEnemiePanel();
        // The arrows panel is hidden by sending it the endAnim message.
        Menu.PanelArrowsAddedGO.SendMessage("endAnim");
        Assert.Equal(new[] { 2, 2, 2 }, new[] { Par(Menu.PanelDamageGO), Par(Menu.EnemieSpawnPanelGO), Par(Menu.PanelArrowsAddedGO) });
    }
}
