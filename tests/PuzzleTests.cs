// The puzzle panels: each opened by a press on its world object, solved with the player's moves.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;
using GS = GameStates.gameStates;

/// <summary>
/// Drives each puzzle panel through the scene the way a player would. Prefab builds a panel prefab
/// that holds one panel script. Obj places a Btn2d world object whose ShowCanvasPanel points at
/// that prefab. Press fires the object's event and runs one frame, then fetches the script from
/// CanvasPanelBasic.currCanvasPanelGO. Tests then call the panel's handlers, put items in the hand
/// with Hold, and wait with Host.Seconds so each animated move ends before the next one. Results
/// are read back as game states (St), one-shot sound counts (Snd), hint flags (Hint) and inventory
/// cells (Cells).
/// </summary>
public class PuzzleTests : TestBase
{
    public PuzzleTests()
    {
        // xUnit builds a new instance for every test, so each test starts from a freshly started
        // zone.
        Zone.Start();
        Zone.Loc.StopAllCoroutines(); // no monster comes to cut a puzzle short
    }

    // A panel prefab holding script T, its plain fields filled (a check indicator where it has one); wire adds the rest.
    static GameObject Prefab<T>(Action<T> wire = null) where T : CanvasPanelBasic
    {
        GameObject p = Host.Prefab(typeof(T).Name);
        T s = p.AddComponent<T>();
        Host.Fill(s);
        // GetField finds only a public instance field with this exact name; panels without one get
        // null and skip the indicator step.
        FieldInfo f = typeof(T).GetField("chekIsCopmleteGO");
        // The cast relies on Host.Fill having already set the field to a GameObject, so this must
        // follow the Fill call.
        if (f != null) Host.Fill(((GameObject)f.GetValue(s)).AddComponent<ChekIsCompleteScript>());
        // wire runs last, so it can overwrite fields that Fill set, as Board does with buttons and
        // items.
        wire?.Invoke(s);
        return p;
    }

    /// <summary>
    /// Makes n children named name0 to name(n-1). SetParent with false keeps each child's local
    /// transform. at, if given, then sets each child's world position from its index.
    /// </summary>
    static GameObject[] Kids(GameObject p, string name, int n, Func<int, Vector3> at = null)
    {
        GameObject[] a = new GameObject[n];
        for (int i = 0; i < n; i++)
        {
            a[i] = new GameObject(name + i);
            a[i].transform.SetParent(p.transform, false);
            if (at != null) a[i].transform.position = at(i);
        }
        return a;
    }

    // The world object: a Btn2d with a ShowCanvasPanel for state id (currtState 1 -> target).
    static ShowCanvasPanel Obj(string name, GS id, GameObject prefab, int target = 2)
    {
        GameObject g = new GameObject(name);
        g.AddComponent<Btn2d>();
        ShowCanvasPanel s = g.AddComponent<ShowCanvasPanel>();
        s.actionID = id; s.currtState = 1; s.targetState = target; s.panelPrefab = prefab;
        return s;
    }

    // A tap on the object (as locationController2 triggers it), then a frame: the open panel's script.
    static T Press<T>(string name) where T : CanvasPanelBasic
    {
        // The event name is the world object's name, so every object needs a distinct name; Open
        // uses "obj" plus the state's integer value.
        EventManager.TriggerEvent(name, true);
        Host.Frame();
        // Null when no panel opened, as when the action state is not at currtState.
        return CanvasPanelBasic.currCanvasPanelGO?.GetComponent<T>();
    }

    static T Open<T>(GS id, Action<T> wire = null, int target = 2) where T : CanvasPanelBasic
    {
        // BookPageGivesItsPartOnce presses this same generated name again to reopen its page.
        Obj("obj" + (int)id, id, Prefab(wire), target);
        return Press<T>("obj" + (int)id);
    }

    static int St(GS id) { return GameStates.Instance.getGameStateValue((int)id); }
    /// <summary>
    /// Counts one-shot clips named "S" plus id across every AudioSource on the SoundManager, so
    /// Sounds can compare the count before and after a press.
    /// </summary>
    static int Snd(int id) { return SoundManager.Instance.GetComponents<AudioSource>().Sum(a => a.PlayedOneShots.Count(c => c.name == "S" + id)); }
    static bool Hint(int i) { return HintManager.Instance.isActionCompleteList[i] == 1; }
    /// <summary>
    /// Reads the private cellState array by reflection. Cells and Hold treat each entry as the item
    /// held in that cell.
    /// </summary>
    static int[] CellItems() { return (int[])typeof(InventoryManager).GetField("cellState", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(InventoryManager.Instance); }
    static int Cells(int item) { return CellItems().Count(c => c == item); }

    // The item picked up, then its cell tapped: in the hand.
    static void Hold(int item)
    {
        InventoryManager.Instance.addItemToInventory(item);
        // Array.IndexOf returns the first matching cell, so with duplicate items the earliest copy
        // is tapped.
        InventoryManager.Instance.itemPrecced(Array.IndexOf(CellItems(), item));
    }

    // The press plays sound id once.
    static void Sounds(int id, Action press)
    {
        int n = Snd(id);
        press();
        // Demands exactly one more play, so a press that plays the sound twice fails as well.
        Assert.Equal(n + 1, Snd(id));
    }

    [Fact]
    public void PageOpensInItsStateAndClosingResumes()
    {
        bool resumed = false;
        EventManager.StartListening(MyEventsNames.RESUME_GAME, (s, b) => resumed = true);
        // 5 is not the object's currtState of 1, so the next press opens nothing.
        GameStates.Instance.setGameStateValue((int)GS.showPanelKniga1, 5);
        Obj("book", GS.showPanelKniga1, Prefab<PanelKniga1>());
        Assert.Null(Press<PanelKniga1>("book"));
        GameStates.Instance.setGameStateValue((int)GS.showPanelKniga1, 1);
        PanelKniga1 p = null;
        Sounds(10, () => p = Press<PanelKniga1>("book"));
        Assert.False(InventoryManager.Instance.hintBtnGo.activeSelf);
        // Pausing by hand lets the assert show that clozePanel clears it.
        InventoryManager.Instance.isPaused = true;
        p.clozePanel();
        Host.Frame();
        // p == null uses Unity's overloaded equality, which is true once the panel object is
        // destroyed.
        Assert.True(p == null && resumed && !InventoryManager.Instance.isPaused && InventoryManager.Instance.hintBtnGo.activeSelf);
        // The page can be opened again after it is closed.
        Assert.NotNull(Press<PanelKniga1>("book"));
    }

    [Fact]
    public void CluePagesOnlyShow()
    {
        foreach (Type t in new[] { typeof(PanelKniga3), typeof(PanelKniga4), typeof(PanelWantedScript) })
        {
            GameObject p = Host.Prefab(t.Name);
            p.AddComponent(t);
            Obj(t.Name, GS.alwaysYes, p);
            int n = Snd(10);
            EventManager.TriggerEvent(t.Name, true);
            Host.Frame();
            Assert.NotNull(CanvasPanelBasic.currCanvasPanelGO.GetComponent(t));
            // Showing a clue page plays sound 10 once and leaves alwaysYes at 1.
            Assert.Equal((n + 1, 1), (Snd(10), St(GS.alwaysYes)));
            CanvasPanelBasic.currCanvasPanelGO.GetComponent<CanvasPanelBasic>().clozePanel();
        }
    }

    /// <summary>
    /// For each cell, the cells whose tile can slide into it when that cell is empty. These links
    /// are not plain grid neighbours: cell 0 reaches 6, and cell 7 reaches 2. Solve3 and the test's
    /// pick of an unreachable cell both read moves from this table.
    /// </summary>
    static readonly int[][] Links3 = { new[] { 1, 6, 3 }, new[] { 0, 2 }, new[] { 1, 7, 5 }, new[] { 0, 6, 4 }, new[] { 3, 5, 8 }, new[] { 4, 7, 2 }, new[] { 0, 3, 8 }, new[] { 8, 2, 5 }, new[] { 6, 7, 4 } };

    // The cells to press, breadth-first from the board as seen to a solved one.
    static List<int> Solve3(int[] b)
    {
        // Maps each board, joined into a string, to its parent board and the cell pressed to reach
        // it. The start board's parent is null.
        var prev = new Dictionary<string, (string, int)> { [string.Concat(b)] = (null, -1) };
        var q = new Queue<int[]>(new[] { b });
        while (q.Count > 0)
        {
            int[] s = q.Dequeue();
            string k = string.Concat(s);
            // 8 marks the empty cell. Two boards count as solved: the second has tiles 7 and 6
            // swapped in cells 6 and 7.
            if (k == "012345678" || k == "012345768")
            {
                var path = new List<int>();
                // Walks parents back to the start, inserting each press at the front, so the path
                // runs from start to goal.
                for (; prev[k].Item1 != null; k = prev[k].Item1) path.Insert(0, prev[k].Item2);
                return path;
            }
            int e = Array.IndexOf(s, 8);
            foreach (int c in Links3[e])
            {
                int[] n = (int[])s.Clone();
                // Pressing cell c moves its tile into the empty cell e, and c becomes empty.
                n[e] = s[c]; n[c] = 8;
                string nk = string.Concat(n);
                if (!prev.ContainsKey(nk)) { prev[nk] = (k, c); q.Enqueue(n); }
            }
        }
        // Null when no solved board is reachable; the test's foreach would then throw.
        return null;
    }

    // A w x w board: a button per cell, a tile on each but the last (empty) cell.
    static void Board(GameObject p, int w, out GameObject[] buttons, out GameObject[] tiles)
    {
        // For example, with w = 3, cell 5 sits at (200, -100, 0), because -5 / 3 truncates to -1.
        Func<int, Vector3> at = i => new Vector3(i % w * 100, -i / w * 100, 0);
        buttons = Kids(p, "b", w * w, at);
        // A null is appended so items has w*w entries, with no tile on the last cell.
        tiles = Kids(p, "t", w * w - 1, at).Concat(new GameObject[1]).ToArray();
    }

    [Fact]
    public void Sliding3x3SolvedOpensState49()
    {
        PanelPtatnashki3x3Script p = Open<PanelPtatnashki3x3Script>(GS.yashikPyatnashki_Tumba4_Door3, s => Board(s.gameObject, 3, out s.buttons, out s.items));
        // Sorting by name makes index t match tile t; the single-digit names t0 to t7 sort in
        // order.
        GameObject[] tiles = p.items.Where(x => x != null).OrderBy(x => x.name).ToArray(), btn = p.buttons;
        // For each cell, the tile lying within 1 unit of that cell's button, or 8 when none does.
        // This reads the board as the panel laid it out.
        int[] board = Enumerable.Range(0, 9).Select(c => Array.FindIndex(tiles, t => (t.transform.position - btn[c].transform.position).magnitude < 1)).Select(t => t < 0 ? 8 : t).ToArray();
        Sounds(24, p.chekIsCompleteMiniGame);
        // far is a cell other than the empty one whose links do not include the empty cell, so
        // pressing it cannot slide a tile.
        int e = Array.IndexOf(board, 8), far = Enumerable.Range(0, 9).First(c => c != e && !Links3[c].Contains(e));
        Sounds(78, () => p.buttonPressed(far));
        // Waiting 0.4 s after each press lets each slide finish before the next press.
        foreach (int c in Solve3(board)) { p.buttonPressed(c); Host.Seconds(0.4f); }
        p.chekIsCompleteMiniGame();
        Assert.Equal((2, true), (St(GS.yashikPyatnashki_Tumba4_Door3), Hint(12)));
    }

    [Fact]
    public void Pyatnashki4x4ReportsSolvedBoard()
    {
        PanelPyatnashkiScript p = Open<PanelPyatnashkiScript>(GS.Tumba4_Door1, s => Board(s.gameObject, 4, out s.buttons, out s.items));
        p.buttonPressed(0);
        Host.Seconds(0.4f);
        Assert.Equal(p.buttons[0].transform.position, p.items[0].transform.position);
        // The state stays 1 after cell 14 and reaches 2 only after cell 15.
        p.buttonPressed(14);
        Host.Seconds(0.4f);
        Assert.Equal(1, St(GS.Tumba4_Door1));
        p.buttonPressed(15);
        Host.Seconds(0.4f);
        Assert.Equal(2, St(GS.Tumba4_Door1));
        // Closing deactivates the panel object rather than destroying it.
        p.btnClozeFunc();
        Assert.False(p.gameObject.activeSelf);
    }

    [Fact]
    public void DigitLockOpensOn7362514()
    {
        PanelZamokCifriScript p = Open<PanelZamokCifriScript>(GS.sunduk5_detZvazda_State, s => s.textGO = Kids(s.gameObject, "d", 7));
        foreach (GameObject d in p.textGO) d.AddComponent<Text>();
        int[] code = { 7, 3, 6, 2, 5, 1, 4 };
        // Digit 0 is pressed 17 times and still reads "7", which shows digits wrap after 10.
        for (int i = 0; i < 7; i++) for (int k = 0; k < code[i] + (i == 0 ? 10 : 0); k++) p.cifraPressed(i);
        Assert.Equal("7", p.textGO[0].GetComponent<Text>().text);
        // Digit 6 goes from 4 to 5, breaking the code; nine more presses bring it to 14, that is
        // back to 4.
        p.cifraPressed(6);
        Sounds(24, p.chekIsCompleteMiniGame);
        for (int k = 0; k < 9; k++) p.cifraPressed(6);
        Sounds(81, p.chekIsCompleteMiniGame);
        // Once the lock is solved, a press no longer changes digit 0.
        p.cifraPressed(0);
        Assert.Equal(("7", 2, true), (p.textGO[0].GetComponent<Text>().text, St(GS.sunduk5_detZvazda_State), Hint(39)));
    }

    [Fact]
    public void LetterLockNeedsBatteryThenWorld()
    {
        RotateLettersScript p = Open<RotateLettersScript>(GS.Tumba1_Door_Richag);
        // With no battery in hand, the press only plays sound 77.
        Sounds(77, p.addBatarry);
        p.rotateRight();
        Assert.Equal(1, St(GS.RotateLettersScriptcurrLetterState));
        Hold(8);
        p.addBatarry();
        Assert.Equal((2, 0, true), (St(GS.RotateLettersScriptzamokState), Cells(8), Hint(14)));
        int cur = 1;
        foreach (char ch in "WORLD")
        {
            // Letters count from A = 1. For example, going from A (1) to W (23) takes 22 steps,
            // and W to O (15) takes (15 - 23 + 26) % 26 = 18.
            int want = ch - 'A' + 1, steps = (want - cur + 26) % 26;
            // Each rotation step is given 0.25 s before the next one.
            for (int k = 0; k < steps; k++) { p.rotateRight(); Host.Seconds(0.25f); }
            cur = want;
            p.addLetterToString();
        }
        Assert.Equal(("WORLD", 3, 2, true), (p.inputText.text, St(GS.RotateLettersScriptzamokState), St(GS.Tumba1_Door_Richag), Hint(15)));
    }

    [Fact]
    public void DeathRemovesTheOpenPanel()
    {
        GameObject p = Open<PanelKniga1>(GS.alwaysYes).gameObject;
        // Killing the hero, followed by one frame, destroys the open panel.
        Zone.Hero.killHero(Zone.Loc.transform, 1);
        Host.Frame();
        Assert.True(p == null);
    }

    /// <summary>
    /// Reads a private instance int field by name through reflection.
    /// </summary>
    static int F(object o, string name) { return (int)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o); }

    [Fact]
    public void CoinsAllFaceUpOpenState60()
    {
        RotateMonetsScript_Panel p = Open<RotateMonetsScript_Panel>(GS.sunduk2_key3, s =>
        {
            s.items = Kids(s.gameObject, "c", 9);
            foreach (GameObject c in s.items) c.AddComponent<RotateMonetScript_Item>();
            s.buttons = Kids(s.gameObject, "b", 12);
        });
        RotateMonetScript_Item[] c = p.items.Select(x => x.GetComponent<RotateMonetScript_Item>()).ToArray();
        Sounds(24, p.chekIsCompleteMiniGame);
        // Along each row (vertical sides) and column (horizontal sides), a link is flipped while its first coin shows wrong.
        foreach ((int b, int coin, string side) in new[] { (0, 0, "stateVertical"), (1, 1, "stateVertical"), (5, 3, "stateVertical"), (6, 4, "stateVertical"), (10, 6, "stateVertical"), (11, 7, "stateVertical"),
            (2, 0, "stateHorisontal"), (7, 3, "stateHorisontal"), (3, 1, "stateHorisontal"), (8, 4, "stateHorisontal"), (4, 2, "stateHorisontal"), (9, 5, "stateHorisontal") })
            if (F(c[coin], side) == -1) { p.rotateItems(b); Host.Seconds(0.4f); }
        // After these flips the check plays sound 81 and sets the state to 2.
        Sounds(81, p.chekIsCompleteMiniGame);
        Assert.Equal(2, St(GS.sunduk2_key3));
    }

    [Fact]
    public void PendantsBothPlacedOpenState62()
    {
        PanelKulonRotateScript p = Open<PanelKulonRotateScript>(GS.Shkaf_Prohod2_State);
        // With no pendant in hand, the press plays sound 77.
        Sounds(77, p.centrPressed);
        Hold(15);
        // Placing pendant 15 sets Kulon1 to 2 but leaves the panel's action state at 1.
        Sounds(77, p.centrPressed);
        Assert.Equal((2, 1, true), (St(GS.PanelKulonRotateScriptKulon1), St(GS.Shkaf_Prohod2_State), p.kulon1GO.activeSelf));
        Hold(16);
        Sounds(81, p.centrPressed);
        // 1.1 s lets the panel's turn to 90 degrees complete.
        Host.Seconds(1.1f);
        Assert.Equal((2, 2, 0, true), (St(GS.PanelKulonRotateScriptKulon2), St(GS.Shkaf_Prohod2_State), Cells(15) + Cells(16), Hint(35)));
        // Compared to one decimal place.
        Assert.Equal(90f, p.kulonPanelGO.transform.eulerAngles.z, 1);
    }

    [Fact]
    public void LeversAt013OpenState45()
    {
        MiniGameRichagiThree p = Open<MiniGameRichagiThree>(GS.yashik3krutilki_Tumba4_Door2, s => s.rGO = Kids(s.gameObject, "r", 3));
        Sounds(24, p.chekIsCompleteMiniGame);
        p.rPressed(1);
        p.rPressed(1);
        Host.Seconds(0.4f);
        // Each press of lever 2 is given 0.4 s so its turn ends before the next press.
        for (int k = 0; k < 3; k++) { p.rPressed(2); Host.Seconds(0.4f); }
        Assert.Equal(new[] { 0, 1, 3 }, p.rState);
        Sounds(81, p.chekIsCompleteMiniGame);
        Assert.Equal((2, true), (St(GS.yashik3krutilki_Tumba4_Door2), Hint(5)));
    }

    [Fact]
    public void CandlesBehindScrewsOpenState46()
    {
        MiniGameCvechiScript p = Open<MiniGameCvechiScript>(GS.sunduk3_otv, s =>
        {
            foreach (GameObject g in new[] { s.PanelVintu, s.Vint1, s.Vint2, s.Vint3, s.Vint4 }) { g.SetActive(true); g.AddComponent<AllRotateMove>(); }
            s.PanelVintu.AddComponent<Image>();
            s.actAr = Kids(s.gameObject, "candle", 13);
        });
        // Without item 5 in hand, the first screw only moves to state 1.
        p.ClickVint1();
        Assert.Equal(1, St(GS.miniGameSvechiVint1));
        Hold(5);
        // One held item 5 is enough to open all four screws.
        p.ClickVint1(); p.ClickVint2(); p.ClickVint3(); p.ClickVint4();
        Host.Seconds(1.2f);
        Assert.Equal((2, false, 0, true), (St(GS.miniGameSvechiVint4), p.Vint4.activeSelf, Cells(5), Hint(7)));
        // Candle 0 alone does not solve the puzzle; it is pressed again along with the rest.
        p.ObrabotchikSvechei(0);
        Sounds(24, p.chekIsCompleteMiniGame);
        foreach (int i in new[] { 0, 5, 7, 8, 10, 11 }) p.ObrabotchikSvechei(i);
        Sounds(81, p.chekIsCompleteMiniGame);
        Assert.Equal((2, true, false), (St(GS.sunduk3_otv), Hint(8), p.actAr[5].activeSelf));
    }

    static void Drag(Action down, GameObject dial, float dx, float dy)
    {
        // Places the mouse at the given offset from the dial's centre; for example, (0, 50) is 50
        // units above it.
        Host.MousePosition = dial.transform.position + new Vector3(dx, dy, 0);
        down();
        Host.Frame();
        Host.MouseUp();
        Host.Frame();
    }

    [Fact]
    public void ThreeDialsAt517OpenState55()
    {
        // Moves dial 2 to 300 units right of its parent before the panel opens.
        Panel3DetalsScript p = Open<Panel3DetalsScript>(GS.Tumba_2_door2_gaechniuKluch, s => s.detal2.transform.localPosition = new Vector3(300, 0, 0));
        Assert.Equal((2, 1), (St(GS.Panel3DetalsDet1), St(GS.Panel3DetalsDet2)));
        // Item 3 in hand lets dial 2 be set by the drag that follows.
        Hold(3);
        Drag(p.onDetalDown2, p.detal2, 0, 50);
        Hold(4);
        Drag(p.onDetalDown3, p.detal3, -50, 0);
        // With dial 1 not yet dragged, the check still fails.
        Sounds(24, p.chekIsCompleteMiniGame);
        Drag(p.onDetalDown1, p.detal1, 0, -50);
        Assert.Equal((2, 2, 0, true, true), (St(GS.Panel3DetalsDet2), St(GS.Panel3DetalsDet3), Cells(3) + Cells(4), Hint(20), Hint(21)));
        Sounds(81, p.chekIsCompleteMiniGame);
        Assert.Equal((2, true), (St(GS.Tumba_2_door2_gaechniuKluch), Hint(23)));
    }

    [Fact]
    public void TvDialsAt301OpenState86()
    {
        PanelTVScript p = Open<PanelTVScript>(GS.tvYashikState, s => s.rGO = Kids(s.gameObject, "r", 3));
        Assert.True(p.pomehiGO.activeSelf);
        for (int k = 0; k < 3; k++) { p.rPressed(0); Host.Seconds(0.4f); }
        // Lever 2 is pressed twice with no wait in between, then the wait follows once.
        p.rPressed(2);
        p.rPressed(2);
        Host.Seconds(0.4f);
        Assert.Equal((2, true), (St(GS.tvYashikState), Hint(31)));
    }

    [Fact]
    public void FinalLockKeyShapesDigitsOpenTheExit()
    {
        PanelMiniGameFinalScript p = Open<PanelMiniGameFinalScript>(GS.doorStete17, s =>
        {
            s.slotsGoAr = Kids(s.gameObject, "slot", 4);
            foreach (GameObject g in s.slotsGoAr) g.AddComponent<MiniGameFinalSlotScript>().items = Kids(g, "shape", 5);
            s.textGoAr = Kids(s.gameObject, "digit", 4).Select(g => g.AddComponent<Text>()).ToArray();
        });
        // Before the key goes in, pressing it plays sound 24.
        Sounds(24, p.pressedKey);
        p.pressedText(0);
        // A digit press before the key is in leaves the digit empty.
        Assert.Equal("", p.textGoAr[0].text);
        Hold(12);
        p.pressedKey();
        // Inserting key item 12 sets the key state to 2, shows "1" on digit 0 and sets the
        // animator's intPar to 2.
        Assert.Equal((2, "1", 2), (St(GS.finialMiniGameKeyState), p.textGoAr[0].text, p.keySkinAnimator.GetInteger("intPar")));
        // shapes lists the item placed in each slot, and presses lists the number of taps given to
        // each digit.
        int[] shapes = { 20, 19, 17, 18 }, presses = { 1, 6, 2, 5 };
        for (int i = 0; i < 4; i++) { Hold(shapes[i]); p.pressedSlot(i); }
        // Shapes alone do not open the lock.
        Sounds(24, p.pressedKey);
        for (int i = 0; i < 4; i++) for (int k = 0; k < presses[i]; k++) p.pressedText(i);
        p.pressedKey();
        // The fifth child of slot 0 becomes active once the lock opens.
        Assert.Equal((3, 2, true), (St(GS.finialMiniGameKeyState), St(GS.doorStete17), p.slotsGoAr[0].transform.GetChild(4).gameObject.activeSelf));
    }

    [Fact]
    public void BookPageGivesItsPartOnce()
    {
        PanelKniga2 p = Open<PanelKniga2>(GS.showPanelKniga2, s => s.detalGO.SetActive(true));
        // The first press plays sound 12 and adds item 4. The second press adds nothing, so
        // Cells(4) stays at 1.
        Sounds(12, p.detalPressed);
        p.detalPressed();
        Assert.Equal((2, 1, true, false), (St(GS.detal3State), Cells(4), Hint(19), p.detalGO.activeSelf));
        p.clozePanel();
        Host.Frame();
        // Although wire sets detalGO active in the prefab, the reopened page keeps the part
        // hidden.
        Assert.False(Press<PanelKniga2>("obj" + (int)GS.showPanelKniga2).detalGO.activeSelf);
    }
}
