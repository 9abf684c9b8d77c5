// Inside a zone: the inventory (pick up, the hand, use up, a slot's inventory).
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandIn;
using Xunit;

/// <summary>
/// Drives the inventory of a started zone through InventoryManager and cell taps, then reads the
/// result back from PlayerPrefs, cell texts and the icon container; a key joins a prefix, the slot
/// and the cell, so "cellState01" is slot 0, cell 1.
/// </summary>
public class ZoneInventory : TestBase
{
    static InventoryManager Inv { get { return InventoryManager.Instance; } }
    static cellScript Cell(int i) { return Inv.cellGO[i].GetComponent<cellScript>(); }
    /// <summary>
    /// An inactive amount text reads as "", so a cell holding a single unit shows no count.
    /// </summary>
    static string Count(GameObject amount) { return amount.activeSelf ? amount.GetComponent<UnityEngine.UI.Text>().text : ""; }
    /// <summary>
    /// Unity's Equals(null) is true for destroyed objects, so icons already destroyed are left out.
    /// </summary>
    static string[] Icons() { return Inv.itemInPanelContainer.transform.Cast<Transform>().Where(t => !t.gameObject.Equals(null)).Select(t => t.name).ToArray(); }
    /// <summary>
    /// Sends the pointer-down that a cell's EventTrigger would get from a touch.
    /// </summary>
    static void Tap(int cell) { Inv.cellGO[cell].GetComponent<EventTrigger>().OnPointerDown(new PointerEventData(null)); }
    static InvInHandScript Hand { get { return Inv.inHandGO.GetComponent<InvInHandScript>(); } }

    [Fact]
    public void PickUpStacksOntoItsCellElseTheFirstEmptyOne()
    {
        Zone.Start();
        Host.MousePosition = new Vector3(300, 200, 0);
        Inv.inHandGO.transform.position = new Vector3(900, 50, 0);
        Inv.addItemToInventory(5);
        Inv.addItemToInventory(3);
        Inv.addItemToInventory(5);
        // Item 5 added twice stacks in cell 0 with amount 2; item 3 takes the next empty cell, 1,
        // with amount 1.
        Assert.Equal(new[] { 5, 2, 3, 1 }, new[] { PlayerPrefs.GetInt("cellState00"), PlayerPrefs.GetInt("itemAmount00"), PlayerPrefs.GetInt("cellState01"), PlayerPrefs.GetInt("itemAmount01") });
        Assert.Equal("2", Count(Cell(0).amountTextGO));
        Assert.Equal("", Count(Cell(1).amountTextGO));
        Assert.Equal(new[] { "itemIncell5", "itemIncell3" }, Icons());
        Assert.Equal(3, Inv.itemAnimContainer.transform.childCount);
        Host.Seconds(1);
        Transform fly = Inv.itemAnimContainer.transform.GetChild(0);
        // Checked to one decimal place: the scale is about 1.5 one second into the flight.
        Assert.Equal(1.5f, fly.localScale.x, 1);
        Host.Seconds(1.1f);
        // By 2.1 s the icon has reached the hand's position set above and is back to unit scale;
        // by 2.6 s every flying icon is gone.
        Assert.Equal(new Vector3(900, 50, 0), fly.position);
        Assert.Equal(Vector3.one, fly.localScale);
        Host.Seconds(0.5f);
        Assert.Equal(0, Inv.itemAnimContainer.transform.childCount);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void CountsShowFrom2To99PlusAndAFullInventoryTakesNoNewItem()
    {
        Zone.Start();
        for (int i = 0; i < 100; i++) Inv.addItemToInventory(1);
        Assert.Equal("99+", Count(Cell(0).amountTextGO));
        // Gives each other cell a different item, 2 up to the cell count, so no cell is left for
        // item 20 to stack onto or land in.
        for (int i = 1; i < Inv.cellGO.Length; i++) Inv.addItemToInventory(i + 1);
        Inv.addItemToInventory(20);
        Assert.False(Enumerable.Range(0, Inv.cellGO.Length).Any(i => PlayerPrefs.GetInt("cellState0" + i) == 20));
        Assert.DoesNotContain("itemIncell20", Icons());
    }

    [Fact]
    public void TapACellPutsItsItemInTheHandTapAgainTakesItOut()
    {
        Zone.Start();
        Inv.addItemToInventory(5);
        Inv.addItemToInventory(5);
        Inv.addItemToInventory(3);
        Tap(0);
        Assert.Equal(5, Inv.inHandItemInd);
        Assert.True(Hand.inHandContainer.activeSelf);
        Assert.Equal("item5(Clone)", Hand.inHandContainer.transform.GetChild(0).name);
        Assert.Equal("2", Count(Hand.amountTextGO));
        Assert.True(Cell(0).activeState.activeSelf);
        Tap(1);
        Assert.Equal(3, Inv.inHandItemInd);
        Assert.False(Cell(0).activeState.activeSelf);
        Assert.True(Cell(1).activeState.activeSelf);
        // Tapping the cell whose item is already in the hand empties the hand, which then reads 0.
        Tap(1);
        Assert.Equal(0, Inv.inHandItemInd);
        Assert.False(Hand.inHandContainer.activeSelf);
        Tap(5);
        Assert.Equal(0, Inv.inHandItemInd);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void UseUpTakesOneUnitEmptiesCellAndHandAtZeroAndAnArrowLowersTheStock()
    {
        Zone.Start();
        Inv.addItemToInventory(5);
        Inv.addItemToInventory(5);
        Tap(0);
        // Two units of item 5 with one removed: amount 1 stays in cell 0 and the hand keeps the
        // item.
        Inv.removeItemFromInventory(5);
        Assert.Equal(1, PlayerPrefs.GetInt("itemAmount00"));
        Assert.Equal(5, Inv.inHandItemInd);
        Inv.removeItemFromInventory(5);
        Host.Frame();
        Assert.Equal(0, PlayerPrefs.GetInt("cellState00"));
        Assert.Equal(0, Inv.inHandItemInd);
        Assert.False(Hand.inHandContainer.activeSelf);
        Assert.False(Cell(0).activeState.activeSelf);
        Assert.Empty(Icons());

        int arrows = PlayFabManager.Instance.arrowCount;
        // Item 24 counts as an arrow: using it up lowers PlayFabManager's arrow count by one.
        Inv.addItemToInventory(24);
        Inv.removeItemFromInventory(24);
        Assert.Equal(arrows - 1, PlayFabManager.Instance.arrowCount);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ASlotsInventoryLoadsFromItsKeysAndIsCleared()
    {
        Zone.Start();
        Inv.addItemToInventory(5);
        Inv.addItemToInventory(5);
        Inv.addItemToInventory(3);
        Tap(1);
        // Slot 1 has no saved keys, so loading it shows an empty inventory and empties the hand.
        Inv.initStatesOnCurrGameSlot(1);
        Host.Frame();
        Assert.Empty(Icons());
        Assert.Equal(0, Inv.inHandItemInd);
        Assert.Equal("", Count(Cell(0).amountTextGO));
        // Going back to slot 0 rebuilds the cells from the keys written by the pick-ups above.
        Inv.initStatesOnCurrGameSlot(0);
        Host.Frame();
        Assert.Equal(new[] { "itemIncell5", "itemIncell3" }, Icons());
        Assert.Equal("2", Count(Cell(0).amountTextGO));
        Inv.deleteSlot(0);
        Assert.False(PlayerPrefs.HasKey("cellState00") || PlayerPrefs.HasKey("itemAmount01"));
        Assert.Empty(Host.Exceptions);
    }
}
