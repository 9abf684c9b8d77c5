using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Seven-digit lock; targetState holds the digits the player has entered and currState the required
/// code.
/// </summary>
public class PanelZamokCifriScript : CanvasPanelBasic
{
    public GameObject chekIsCopmleteGO;

    bool isCompleteMiniGame = false;

    public GameObject[] textGO;

    /// <summary>
    /// The required code; every digit starts at 0 in targetState, so a fresh lock never matches.
    /// </summary>
    int[] currState = { 7, 3, 6, 2, 5, 1, 4 };

    int[] targetState = new int[7];

    public override void myStart()
    {
        SoundManager.PlaySound(106);

        chekIsCopmleteGO.GetComponent<ChekIsCompleteScript>().setCloze();
    }

    public void chekIsCompleteMiniGame()
    {
        bool complete = true;

        for (int i = 0; i < currState.Length; i++)
        {
            if (currState[i] != targetState[i])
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
            targetState[ind] = targetState[ind] + 1;

            if (targetState[ind] > 9)
            {
                targetState[ind] = 0;
            }

            textGO[ind].GetComponent<Text>().text = targetState[ind].ToString();
        }
    }
}
