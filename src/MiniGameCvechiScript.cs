/*
 * Runs a two-stage panel: four screws, saved in GameStates, must each be removed with the otvertka
 * item, and then a row of 13 toggles must match a fixed pattern. myStart restores the screws from
 * their saved values, where 2 means removed, and hides the screw layer when all four are gone.
 * Each ClickVint method moves its screw from 1 to 2, saves it and starts waitClickVint, which
 * hides the screw after a delay and slides the layer away after the last screw. ObrabotchikSvechei
 * flips toggles until chekIsCompleteMiniGame finds currStates equal to targetStates, and then the
 * toggles are locked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MiniGameCvechiScript : CanvasPanelBasic
{
    public GameObject chekIsCopmleteGO;
    /// <summary>
    /// Set by a successful check; after that ObrabotchikSvechei ignores every press.
    /// </summary>
    private bool isCompleteMiniGame = false;

    public GameObject PanelVintu;
    public GameObject Vint1;
    public GameObject Vint2;
    public GameObject Vint3;
    public GameObject Vint4;
    public GameObject BtnVint1;
    public GameObject BtnVint2;
    public GameObject BtnVint3;
    public GameObject BtnVint4;

    private bool MognoLiNagimatSvechki = true;
    /// <summary>
    /// Per-screw saved values: 1 lets the screw be removed and 2 means it is already removed. Any
    /// other value makes its click do nothing.
    /// </summary>
    private int StateVint1;
    private int StateVint2;
    private int StateVint3;
    private int StateVint4;

    
    public GameObject[] actAr;

    /// <summary>
    /// Holds one 0/1 value per toggle, and actAr[i] is shown while currStates[i] is 0.
    /// </summary>
    public int[] currStates = new int[13];
    /// <summary>
    /// Starting from all zeros, toggles 5, 7, 8, 10 and 11 must each be pressed an odd number of
    /// times to match.
    /// </summary>
    public int[] targetStates = { 0, 0, 0, 0, 0, 1, 0, 1, 1, 0, 1, 1, 0 };



    public override void myStart()
    {
        SoundManager.PlaySound(106);
        chekIsCopmleteGO.GetComponent<ChekIsCompleteScript>().setCloze();

        // These values are read on every open, so removed screws stay gone when the panel is
        // reopened.
        StateVint1 = GameStates.Instance.getGameStateValue((int)GameStates.gameStates.miniGameSvechiVint1);
        StateVint2 = GameStates.Instance.getGameStateValue((int)GameStates.gameStates.miniGameSvechiVint2);
        StateVint3 = GameStates.Instance.getGameStateValue((int)GameStates.gameStates.miniGameSvechiVint3);
        StateVint4 = GameStates.Instance.getGameStateValue((int)GameStates.gameStates.miniGameSvechiVint4);
        if (StateVint1 == 2)
        {
            BtnVint1.SetActive(false);
            Vint1.SetActive(false);
        }
        if (StateVint2 == 2)
        {
            BtnVint2.SetActive(false);
            Vint2.SetActive(false);
        }
        if (StateVint3 == 2)
        {
            BtnVint3.SetActive(false);
            Vint3.SetActive(false);
        }
        if (StateVint4 == 2)
        {
            BtnVint4.SetActive(false);
            Vint4.SetActive(false);
        }
        // When every screw is already removed, the whole screw layer is hidden at once, without
        // the slide-out that waitClickVint plays.
        if (StateVint1 == 2 && StateVint2 == 2 && StateVint3 == 2 && StateVint4 == 2)
        {
            PanelVintu.SetActive(false);
        }
    }

    public void chekIsCompleteMiniGame()
    {
        bool isComplete = true;

        // The loop runs over currStates.Length and stops at the first mismatch, so targetStates
        // needs at least as many entries.
        for (var i = 0; i < currStates.Length; i++)
        {
            if (currStates[i] != targetStates[i])
            {
                isComplete = false;
                break;
            }
        }

        // On success it opens the check object, completes hint action 8 and reports through
        // CanvasGameCompleteDelegateFunc. On failure it only plays a sound and leaves the toggles
        // as they are.
        if (isComplete)
        {
            isCompleteMiniGame = true;
            chekIsCopmleteGO.GetComponent<ChekIsCompleteScript>().setOpen();
            HintManager.Instance.completeAction(8);
            CanvasGameCompleteDelegateFunc();
            SoundManager.PlaySound(81);
        }
        else
        {
            SoundManager.PlaySound(24);
        }
    }

    public void ObrabotchikSvechei(int ind)
    {
        if (!isCompleteMiniGame)
        {
            // A second press on the same toggle returns it to 0, so only the parity of presses on
            // each index matters.
            if (currStates[ind] == 0)
            {
                currStates[ind] = 1;
                actAr[ind].SetActive(false);
            }
            else
            {
                currStates[ind] = 0;
                actAr[ind].SetActive(true);
            }
            SoundManager.PlaySound(78);
        }
    }

    public void ClickVint1()
    {
        // Needs the otvertka item in hand and the screw still at 1. The state is set to 2 and
        // saved before the animation starts, so a second click during the animation is ignored.
        if (InventoryManager.Instance.inHandItemInd == (int)Items.gameItems.otvertka && StateVint1 == 1)
        {
            StateVint1 = 2;
            GameStates.Instance.setGameStateValue((int)GameStates.gameStates.miniGameSvechiVint1, StateVint1, true, true);
            Vint1.GetComponent<AllRotateMove>().rotateTo(0, 0, 200, 100);
            BtnVint1.SetActive(false);
            StartCoroutine(waitClickVint(1));
            SoundManager.PlaySound(80);
        }
    }

    public void ClickVint2()
    {
        // Same steps as ClickVint1, for the second screw and its own saved value.
        if (InventoryManager.Instance.inHandItemInd == (int)Items.gameItems.otvertka && StateVint2 == 1)
        {
            StateVint2 = 2;
            GameStates.Instance.setGameStateValue((int)GameStates.gameStates.miniGameSvechiVint2, StateVint2, true, true);
            Vint2.GetComponent<AllRotateMove>().rotateTo(0, 0, 200, 100);
            BtnVint2.SetActive(false);
            StartCoroutine(waitClickVint(2));
            SoundManager.PlaySound(80);
        }
    }

    public void ClickVint3()
    {
        if (InventoryManager.Instance.inHandItemInd == (int)Items.gameItems.otvertka && StateVint3 == 1)
        {
            StateVint3 = 2;
            GameStates.Instance.setGameStateValue((int)GameStates.gameStates.miniGameSvechiVint3, StateVint3, true, true);
            Vint3.GetComponent<AllRotateMove>().rotateTo(0, 0, 200, 100);
            BtnVint3.SetActive(false);
            StartCoroutine(waitClickVint(3));
            SoundManager.PlaySound(80);
        }
    }

    public void ClickVint4()
    {
        if (InventoryManager.Instance.inHandItemInd == (int)Items.gameItems.otvertka && StateVint4 == 1)
        {
            StateVint4 = 2;
            GameStates.Instance.setGameStateValue((int)GameStates.gameStates.miniGameSvechiVint4, StateVint4, true, true);
            Vint4.GetComponent<AllRotateMove>().rotateTo(0, 0, 200, 100);
            BtnVint4.SetActive(false);
            StartCoroutine(waitClickVint(4));
            SoundManager.PlaySound(80);
        }
    }

    /// <summary>
    /// Yields WaitForRealTime(1) before hiding the screw, so its rotation can play first. The
    /// number passed in selects which of the four screws to hide.
    /// </summary>
    public IEnumerator waitClickVint(int _vintNum)
    {
        yield return new WaitForRealTime(1);
        if (_vintNum == 1) Vint1.SetActive(false);
        if (_vintNum == 2) Vint2.SetActive(false);
        if (_vintNum == 3) Vint3.SetActive(false);
        if (_vintNum == 4) Vint4.SetActive(false);
        // Every screw's coroutine makes this check, but only the last one to finish sees all four
        // at 2 and hidden, so item 5 is removed and hint 7 completed once.
        if (StateVint1 == 2 && StateVint2 == 2 && StateVint3 == 2 && StateVint4 == 2
            && !Vint1.activeSelf && !Vint2.activeSelf && !Vint3.activeSelf && !Vint4.activeSelf)
        {
            PanelVintu.GetComponent<AllRotateMove>().moveTo(-2000, 0, 0, 0.5f);
            InventoryManager.Instance.removeItemFromInventory((int)Items.gameItems.otvertka);
            HintManager.Instance.completeAction(7);
            PanelVintu.GetComponent<UnityEngine.UI.Image>().CrossFadeAlpha(0, 2, true);
            SoundManager.PlaySound(46);
        }
    }
}
