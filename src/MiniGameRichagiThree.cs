/*
 * Runs a three-lever puzzle in which each press turns a lever 45 degrees and steps its state
 * through 0 to 3. rPressed starts a 0.3 second tween and updates rState only when the tween ends.
 * While the tween runs, mayClick blocks repeat presses on that lever. chekIsCompleteMiniGame
 * compares rState with a fixed pattern and, on a match, opens the check object and stops further
 * presses.
 */
using DigitalRuby.Tween;
using UnityEngine;

public class MiniGameRichagiThree : CanvasPanelBasic
{

    public GameObject[] rGO;
    public int[] rState = new int[3];
    /// <summary>
    /// Lever 0 needs a multiple of 4 presses, lever 1 needs 1, 5 and so on, and lever 2 needs 3, 7
    /// and so on.
    /// </summary>
    private int[] completeState = { 0, 1, 3 };
    private int stateLimit = 3;

    public GameObject chekIsCopmleteGO;
    private bool isCompleteMiniGame = false;
    bool[] mayClick = { true, true, true };
    private float rotationStep = -45f;


    public override void myStart()
    {
        SoundManager.PlaySound(106);
        chekIsCopmleteGO.GetComponent<ChekIsCompleteScript>().setCloze();
    }

    public void chekIsCompleteMiniGame()
    {
        bool isComplete = true;
        for (var i = 0; i < rState.Length; i++)
        {
            if (rState[i] != completeState[i])
            {
                isComplete = false;
                break;
            }
        }

        if (isComplete)
        {
            SoundManager.PlaySound(81);
            isCompleteMiniGame = true;
            chekIsCopmleteGO.GetComponent<ChekIsCompleteScript>().setOpen();
            HintManager.Instance.completeAction(5);
            CanvasGameCompleteDelegateFunc();
        }
        else
        {
            SoundManager.PlaySound(24);
        }
    }

    public void rPressed(int rInd)
    {

        Debug.Log(rInd);
        Debug.Log(isCompleteMiniGame);

        if (!isCompleteMiniGame)
        {
            if (mayClick[rInd])
            {
                SoundManager.PlaySound(78);
                mayClick[rInd] = false;
                             
                // The end angle is the current Z angle minus 45, so repeated presses keep turning
                // the lever the same way.
                Vector3 startRot = rGO[rInd].transform.rotation.eulerAngles;
                Vector3 endRot = new Vector3(rGO[rInd].transform.rotation.eulerAngles.x, rGO[rInd].transform.rotation.eulerAngles.y, rGO[rInd].transform.rotation.eulerAngles.z + rotationStep);

                Debug.Log(startRot);
                Debug.Log(endRot);
                rGO[rInd].gameObject.Tween("rotaterichag" + rInd, startRot, endRot, 0.3f, TweenScaleFunctions.CubicEaseIn, (t) =>
                {
                    Debug.Log(t);
                    Debug.Log(t.CurrentProgress);
                    // Resetting to identity before Rotate makes each frame set the absolute
                    // tweened angles instead of adding to the previous frame's rotation.
                    rGO[rInd].transform.rotation = Quaternion.identity;
                    rGO[rInd].transform.Rotate(t.CurrentValue);
                },
                (t) =>
                {
                    Debug.Log("complete");
                    mayClick[rInd] = true;
                    // The count changes only in the completion callback, so a press whose tween is
                    // still running is not yet counted in rState.
                    rState[rInd]++;
                    // Past stateLimit the state wraps to 0, so a fourth press after state 3 gives
                    // 0.
                    if (rState[rInd] > stateLimit)
                    {
                        rState[rInd] = 0;
                    }

                });

            }
        }

    }



}
