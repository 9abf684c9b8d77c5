/*
 * Runs the closing puzzle: four slots that take shape items, four digits, and a key that first
 * unlocks the digits and then checks the answer. Every value lives in currSlotStateAr,
 * currTextStateAr or keyState and is saved to GameStates on each change. myStart reads all of them
 * back and redraws the slots, the digits and the key animator. Slot states are 1 for empty and 2
 * to 5 for detKvadrat, detKrug, detTreug and detZvezda, drawn through
 * MiniGameFinalSlotScript.setState. keyState goes from 1 (no key) to 2 (key3 inserted, digits
 * editable) to 3 (solved).
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PanelMiniGameFinalScript : CanvasPanelBasic
{

    public GameObject[] slotsGoAr;
    public Text[] textGoAr;
    public Animator keySkinAnimator;


    private int[] currSlotStateAr = { 1, 1, 1, 1 };
    /// <summary>
    /// The solved layout is detZvezda, detKvadrat, detKrug and detTreug in slots 0 to 3.
    /// </summary>
    private int[] targetSlotStateAr = { 5, 2, 3, 4 };

    private int[] currTextStateAr = { 1, 1, 1, 1 };
    /// <summary>
    /// Required digits, in the same slot order, used by the check in pressedKey.
    /// </summary>
    private int[] targetTextStateAr = { 2, 7, 3, 6 };


    private int keyState = 1;

    private bool isCompleteMiniGame;

    public override void myStart()
    {
        SoundManager.PlaySound(106);
        currSlotStateAr[0] = GameStates.Instance.getGameStateValue((int)GameStates.gameStates.finialMiniGameSlot0State);
        currSlotStateAr[1] = GameStates.Instance.getGameStateValue((int)GameStates.gameStates.finialMiniGameSlot1State);
        currSlotStateAr[2] = GameStates.Instance.getGameStateValue((int)GameStates.gameStates.finialMiniGameSlot2State);
        currSlotStateAr[3] = GameStates.Instance.getGameStateValue((int)GameStates.gameStates.finialMiniGameSlot3State);
        currTextStateAr[0] = GameStates.Instance.getGameStateValue((int)GameStates.gameStates.finialMiniGameText0State);
        currTextStateAr[1] = GameStates.Instance.getGameStateValue((int)GameStates.gameStates.finialMiniGameText1State);
        currTextStateAr[2] = GameStates.Instance.getGameStateValue((int)GameStates.gameStates.finialMiniGameText2State);
        currTextStateAr[3] = GameStates.Instance.getGameStateValue((int)GameStates.gameStates.finialMiniGameText3State);
        keyState = GameStates.Instance.getGameStateValue((int)GameStates.gameStates.finialMiniGameKeyState);

        // Both loops run to slotsGoAr.Length, so the two state arrays and textGoAr need at least
        // that many entries. The initializers supply four.
        for (var i = 0; i < slotsGoAr.Length; i++)
        {
            slotsGoAr[i].GetComponent<MiniGameFinalSlotScript>().setState(currSlotStateAr[i]);
        }

        for (var i = 0; i < slotsGoAr.Length; i++)
        {
            // Without the key the digits are shown blank, but their saved values are kept.
            if (keyState == 1)
            {
                textGoAr[i].text = String.Empty;
            }
            else
            {
                textGoAr[i].text = currTextStateAr[i].ToString();
            }
        }

        // The animator parameter intPar mirrors keyState, so the key's look follows the saved
        // state.
        keySkinAnimator.SetInteger("intPar", keyState);
    }

    public void pressedText(int slotInd)
    {
        // Does nothing until the key is inserted, and nothing after success.
        if (isCompleteMiniGame) return;
        if (keyState == 1) return;

        // Digits cycle from 1 to 9: pressing at 9 gives 1, and a saved 0 steps to 1 on the first
        // press.
        currTextStateAr[slotInd]++;
        if (currTextStateAr[slotInd] > 9)
        {
            currTextStateAr[slotInd] = 1;

        }
        textGoAr[slotInd].text = currTextStateAr[slotInd].ToString();
        // Each index has its own GameStates entry, so the save picks the entry by index. Only
        // indices 0 to 3 are saved.
        if (slotInd == 0)
        {
            GameStates.Instance.setGameStateValue((int)GameStates.gameStates.finialMiniGameText0State, currTextStateAr[0], true, true);
        }
        else
        if (slotInd == 1)
        {
            GameStates.Instance.setGameStateValue((int)GameStates.gameStates.finialMiniGameText1State, currTextStateAr[1], true, true);
        }
        else
        if (slotInd == 2)
        {
            GameStates.Instance.setGameStateValue((int)GameStates.gameStates.finialMiniGameText2State, currTextStateAr[2], true, true);
        }
        else
        if (slotInd == 3)
        {
            GameStates.Instance.setGameStateValue((int)GameStates.gameStates.finialMiniGameText3State, currTextStateAr[3], true, true);
        }
        SoundManager.PlaySound(78);
    }

    /// <summary>
    /// A filled slot gives its shape back to the inventory, is emptied and saved, and then takes
    /// whatever shape is in hand. For example, a slot at 3 with detZvezda in hand adds detKrug,
    /// then removes detZvezda and ends at 5. If no shape item is in hand, the slot stays at 1.
    /// </summary>
    public void pressedSlot(int slotInd) {
        if (isCompleteMiniGame) return;
        if (currSlotStateAr[slotInd] == 1)
        {
            tryAddItemFromHand(slotInd);
        }
        else if (currSlotStateAr[slotInd] == 2)
        {
            InventoryManager.Instance.addItemToInventory((int)Items.gameItems.detKvadrat);
            currSlotStateAr[slotInd] = 1;
            saveSlotState(slotInd);
            slotsGoAr[slotInd].GetComponent<MiniGameFinalSlotScript>().setState(currSlotStateAr[slotInd]);
            tryAddItemFromHand(slotInd);
            SoundManager.PlaySound(SoundsIDenum.CLIK);
        }
        else if (currSlotStateAr[slotInd] == 3)
        {
            InventoryManager.Instance.addItemToInventory((int)Items.gameItems.detKrug);
            currSlotStateAr[slotInd] = 1;
            saveSlotState(slotInd);
            slotsGoAr[slotInd].GetComponent<MiniGameFinalSlotScript>().setState(currSlotStateAr[slotInd]);
            tryAddItemFromHand(slotInd);
            SoundManager.PlaySound(SoundsIDenum.CLIK);
        }
        else if (currSlotStateAr[slotInd] == 4)
        {
            InventoryManager.Instance.addItemToInventory((int)Items.gameItems.detTreug);
            currSlotStateAr[slotInd] = 1;
            saveSlotState(slotInd);
            slotsGoAr[slotInd].GetComponent<MiniGameFinalSlotScript>().setState(currSlotStateAr[slotInd]);
            tryAddItemFromHand(slotInd);
            SoundManager.PlaySound(SoundsIDenum.CLIK);
        }
        else if (currSlotStateAr[slotInd] == 5)
        {
            InventoryManager.Instance.addItemToInventory((int)Items.gameItems.detZvezda);
            currSlotStateAr[slotInd] = 1;
            saveSlotState(slotInd);
            slotsGoAr[slotInd].GetComponent<MiniGameFinalSlotScript>().setState(currSlotStateAr[slotInd]);
            tryAddItemFromHand(slotInd);
            SoundManager.PlaySound(SoundsIDenum.CLIK);
        }
        
    }

    /// <summary>
    /// Checks the four shape items in order and places the first match: slot state 2 for detKvadrat
    /// up to 5 for detZvezda. Nothing changes if no shape item is in hand.
    /// </summary>
    private void tryAddItemFromHand(int slotInd)
    {
        if (InventoryManager.Instance.inHandItemInd == (int)Items.gameItems.detKvadrat)
        {
            SoundManager.PlaySound(79);
            InventoryManager.Instance.removeItemFromInventory((int)Items.gameItems.detKvadrat);
            currSlotStateAr[slotInd] = 2;
            saveSlotState(slotInd);
            slotsGoAr[slotInd].GetComponent<MiniGameFinalSlotScript>().setState(currSlotStateAr[slotInd]);
        }
        else if(InventoryManager.Instance.inHandItemInd == (int)Items.gameItems.detKrug)
        {
            SoundManager.PlaySound(79);
            InventoryManager.Instance.removeItemFromInventory((int)Items.gameItems.detKrug);
            currSlotStateAr[slotInd] = 3;
            saveSlotState(slotInd);
            slotsGoAr[slotInd].GetComponent<MiniGameFinalSlotScript>().setState(currSlotStateAr[slotInd]);
        }
        else if(InventoryManager.Instance.inHandItemInd == (int)Items.gameItems.detTreug)
        {
            SoundManager.PlaySound(79);
            InventoryManager.Instance.removeItemFromInventory((int)Items.gameItems.detTreug);
            currSlotStateAr[slotInd] = 4;
            saveSlotState(slotInd);
            slotsGoAr[slotInd].GetComponent<MiniGameFinalSlotScript>().setState(currSlotStateAr[slotInd]);
        }
        else if(InventoryManager.Instance.inHandItemInd == (int)Items.gameItems.detZvezda)
        {
            SoundManager.PlaySound(79);
            InventoryManager.Instance.removeItemFromInventory((int)Items.gameItems.detZvezda);
            currSlotStateAr[slotInd] = 5;
            saveSlotState(slotInd);
            slotsGoAr[slotInd].GetComponent<MiniGameFinalSlotScript>().setState(currSlotStateAr[slotInd]);
        }
        
    }

    /// <summary>
    /// Maps slot indices 0 to 3 to their own GameStates entries. Other indices are not saved.
    /// </summary>
    private void saveSlotState(int slotInd) {
        if (slotInd == 0)
        {
            GameStates.Instance.setGameStateValue((int)GameStates.gameStates.finialMiniGameSlot0State,currSlotStateAr[slotInd],true, true);
        }
        else if (slotInd == 1)
        {
            GameStates.Instance.setGameStateValue((int)GameStates.gameStates.finialMiniGameSlot1State, currSlotStateAr[slotInd], true, true);
        }
        else if (slotInd == 2)
        {
            GameStates.Instance.setGameStateValue((int)GameStates.gameStates.finialMiniGameSlot2State, currSlotStateAr[slotInd], true, true);
        }
        else if (slotInd == 3)
        {
            GameStates.Instance.setGameStateValue((int)GameStates.gameStates.finialMiniGameSlot3State, currSlotStateAr[slotInd], true, true);
        }
    }

    public void pressedKey() {
        if (!isCompleteMiniGame)
        {
            // Inserting needs key3 in hand. It uses up the item, saves keyState 2, updates the
            // animator and shows the saved digits.
            if (keyState == 1)
            {
                if (InventoryManager.Instance.inHandItemInd == (int)Items.gameItems.key3) {
                    InventoryManager.Instance.removeItemFromInventory((int)Items.gameItems.key3);
                    keyState = 2;
                    GameStates.Instance.setGameStateValue((int)GameStates.gameStates.finialMiniGameKeyState,keyState,true, true);
                    keySkinAnimator.SetInteger("intPar", keyState);
                    for (var i = 0; i < textGoAr.Length; i++)
                    {
                        textGoAr[i].text = currTextStateAr[i].ToString();
                    }
                    SoundManager.PlaySound(80);
                }
                else
                {
                    SoundManager.PlaySound(24);
                }
            }
            else if (keyState == 2) {
                // Both the slots and the digits must match. The second loop runs even after a slot
                // mismatch, but it cannot set isComplete back to true. For example, correct slots
                // with the digits 2 7 3 5 fail.
                bool isComplete = true;
                for (var i = 0; i < currSlotStateAr.Length; i++)
                {
                    if (currSlotStateAr[i] != targetSlotStateAr[i])
                    {
                        isComplete = false;
                        break;
                    }
                }
                for (var i = 0; i < currTextStateAr.Length; i++)
                {
                    if (currTextStateAr[i] != targetTextStateAr[i])
                    {
                        isComplete = false;
                        break;
                    }
                }

                // Success saves keyState 3 and sets isCompleteMiniGame, which blocks every other
                // handler in this panel.
                if (isComplete)
                {
                    SoundManager.PlaySound(81);
                    keyState = 3;
                    GameStates.Instance.setGameStateValue((int)GameStates.gameStates.finialMiniGameKeyState, keyState, true, true);
                    keySkinAnimator.SetInteger("intPar", keyState);
                    isCompleteMiniGame = true;
                    CanvasGameCompleteDelegateFunc();
                }
                else
                {
                    SoundManager.PlaySound(24);
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
