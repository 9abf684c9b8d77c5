/*
 * Runs a 3x3 sliding-tile panel. currPosition holds a tile id per slot, and items holds the
 * matching GameObject per slot, with null in the blank slot. myStart shuffles with 90 instant
 * random moves along links. buttonPressed tweens one tile into an adjacent blank and, when the
 * tween ends, swaps the arrays and recomputes complete against two accepted layouts.
 * chekIsCompleteMiniGame only reads that flag, locks the panel and reports the win.
 */
using DigitalRuby.Tween;
using UnityEngine;
using UnityEngine.UI;

public class PanelPtatnashki3x3Script : CanvasPanelBasic
{
    public GameObject chekIsCopmleteGO;
    public GameObject[] items;
    public GameObject[] buttons;

    private bool isCompleteMiniGame = false;

    /// <summary>
    /// links[s] lists the slots a tile in slot s can slide into; myStart fills entries 0..8 only,
    /// and the other 7 of the 16 stay null.
    /// </summary>
    private int[][] links = new int[16][];

    private int[] targetPosition = new int[] {0, 1, 2,
                                              3, 4, 5,
                                              6, 7, 8 };

    /// <summary>
    /// A second accepted solution with tiles 6 and 7 exchanged; either this layout or
    /// targetPosition counts as solved.
    /// </summary>
    private int[] targetPosition1 = new int[] {0, 1, 2,
                                               3, 4, 5,
                                               7, 6, 8 };

    private int[] currPosition = new int[] { 0, 1, 2,
                                            3, 4, 5,
                                            6, 7, 8 };

    /// <summary>
    /// This is the tile id that marks the blank, not a slot index; the blank tile starts in slot 8.
    /// </summary>
    private int emptyPos = 8;

    private bool canMove = true;

    private bool wasMove = false;

    /// <summary>
    /// This flag is set only in the tween completion handler, so it reflects the board after the
    /// last finished move and stays false before any move.
    /// </summary>
    private bool complete = false;

    public override void myStart()
    {
        SoundManager.PlaySound(106);

        chekIsCopmleteGO.GetComponent<ChekIsCompleteScript>().setCloze();

        links[0] = new int[] { 1, 6, 3 };
        links[1] = new int[] { 0, 2 };
        links[2] = new int[] { 1, 7, 5 };
        links[3] = new int[] { 0, 6, 4 };
        links[4] = new int[] { 3, 5, 8 };
        links[5] = new int[] { 4, 7, 2 };
        links[6] = new int[] { 0, 3, 8 };
        links[7] = new int[] { 8, 2, 5 };
        links[8] = new int[] { 6, 7, 4 };

        // Random.Range with ints excludes the upper bound, so randNum runs 0..7 and slot 8 is
        // never picked as a source; picks that hit the blank or have no blank neighbour are
        // skipped.
        for (int i = 0; i < 90; i++)
        {
            int randNum = Random.Range(0, 8);
            Debug.Log(randNum);

            if (currPosition[randNum] != emptyPos)
            {
                for (int j = 0; j < links[randNum].Length; j++)
                {
                    if (currPosition[links[randNum][j]] == emptyPos)
                    {
                        // The shuffle moves are instant: the tile is placed at the target button's
                        // position with no tween.
                        items[randNum].gameObject.transform.position = buttons[links[randNum][j]].transform.position;

                        // Swap the ids and move the GameObject reference to the destination slot,
                        // leaving null where the blank now sits, so items stays aligned with
                        // currPosition.
                        int temp = currPosition[randNum];
                        currPosition[randNum] = emptyPos;
                        currPosition[links[randNum][j]] = temp;

                        items[links[randNum][j]] = items[randNum];
                        items[randNum] = null;
                        break;
                    }
                }
            }
        }
    }

    public void buttonPressed(int k)
    {
        // k is a slot index; a press on the blank slot, or during a tween, or after the win, is
        // ignored silently.
        if (canMove && !isCompleteMiniGame && currPosition[k] != emptyPos)
        {
            wasMove = false;

            for (int i = 0; i < links[k].Length; i++)
            {
                if (currPosition[links[k][i]] == emptyPos)
                {
                    wasMove = true;

                    Vector3 curTransform = items[k].transform.position;
                    Vector3 emptyTransform = buttons[links[k][i]].transform.position;

                    // canMove stays false for the 0.3 s tween so that a second press cannot start
                    // another move on arrays that have not been updated yet.
                    canMove = false;

                    items[k].gameObject.Tween("MoveItem", curTransform, emptyTransform, 0.3f, TweenScaleFunctions.Linear, (t) =>
                    {
                        items[k].gameObject.transform.position = t.CurrentValue;

                    }, (t) =>
                    {
                        // Board state changes only at tween end, e.g. a tile id t in slot 5 beside
                        // the blank in slot 4 ends with currPosition[4] = t and currPosition[5] =
                        // 8.
                        int temp = currPosition[k];
                        currPosition[k] = emptyPos;
                        currPosition[links[k][i]] = temp;

                        items[links[k][i]] = items[k];
                        items[k] = null;

                        canMove = true;

                        complete = true;

                        for (int g = 0; g < currPosition.Length; g++)
                        {
                            if (currPosition[g] != targetPosition[g])
                            {
                                complete = false;
                                break;
                            }
                        }

                        // Fall back to the alternate layout only if the main one did not match.
                        if (!complete)
                        {
                            complete = true;

                            for (int g = 0; g < currPosition.Length; g++)
                            {
                                if (currPosition[g] != targetPosition1[g])
                                {
                                    complete = false;
                                    break;
                                }
                            }
                        }
                    });
                    // The completion lambda captures the loop variable i; breaking right after
                    // starting the tween leaves i at the blank neighbour's index when the lambda
                    // runs.
                    break;
                }
            }

            // Sound 80 means a tile moved and 78 means a tile with no blank neighbour was pressed.
            if (wasMove)
            {
                SoundManager.PlaySound(80);
            }
            else
            {
                SoundManager.PlaySound(78);
            }            
        }
    }

    public void chekIsCompleteMiniGame()
    {
        // Nothing is recomputed here, so a check pressed mid-tween sees the result of the previous
        // move.
        if (complete)
        {
            isCompleteMiniGame = true;
            chekIsCopmleteGO.GetComponent<ChekIsCompleteScript>().setOpen();
            HintManager.Instance.completeAction(12);
            CanvasGameCompleteDelegateFunc();

            SoundManager.PlaySound(81);
        }
        else
        {
            SoundManager.PlaySound(24);
        }
    }

    public override void myOnEnable ()
    {
        Debug.Log("myOnEnablePyatn3x3");
    }
}
