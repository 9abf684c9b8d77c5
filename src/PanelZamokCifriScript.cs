using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Seven-digit lock; currState holds the digits the player has entered and targetState the required
/// code.
/// </summary>
public class PanelZamokCifriScript : CanvasPanelBasic
{
    public GameObject chekIsCopmleteGO;

    bool isCompleteMiniGame = false;

    public GameObject[] textGO;

    /// <summary>
    /// The required code; every digit starts at 0 in currState, so a fresh lock never matches.
    /// </summary>
    int[] targetState = { 7, 3, 6, 2, 5, 1, 4 };

    int[] currState = new int[7];

    public override void myStart()
    {
        SoundManager.PlaySound(106);

        chekIsCopmleteGO.GetComponent<ChekIsCompleteScript>().setCloze();
    }

    public void chekIsCompleteMiniGame()
    {
        bool complete = true;

        for (int i = 0; i < targetState.Length; i++)
        {
            if (targetState[i] != currState[i])
            {
                complete = false;
                break;
            }
        }

        if (complete)
        {
            SoundManager.PlaySound(81);

            isCompleteMiniGame = true;
            chekIsCopmleteGO.GetComponent<ChekIsCompleteScript>().setOpen();
            HintManager.Instance.completeAction(39);
            CanvasGameCompleteDelegateFunc();
        }
        else
        {
            SoundManager.PlaySound(24);
        }       
    }

    public void cifraPressed(int ind)
    {
        if (!isCompleteMiniGame)
        {
            SoundManager.PlaySound(78);

            // Each press adds 1 and wraps 9 to 0, so from 0 reaching 7 takes seven presses.
            currState[ind] = currState[ind] + 1;

            if (currState[ind] > 9)
            {
                currState[ind] = 0;
            }

            textGO[ind].GetComponent<Text>().text = currState[ind].ToString();
        }
    }
}
