/*
 * Runs a 4x4 sliding-tile puzzle: each button press slides the tile in that cell into an adjacent
 * gap with a short tween. Board state is currPosition, holding each cell's tile number with 0 as
 * the gap, plus items, indexed by cell, whose gap slot becomes null. Presses are ignored while a
 * tween runs, and each finished move checks for the solved layout.
 */
using UnityEngine;
using DigitalRuby.Tween;

public class PanelPyatnashkiScript : CanvasPanelBasic
{


	public GameObject[] items;
    public GameObject[] buttons;
    /// <summary>
    /// Filled in myStart, so that must run before any press; each entry lists the cells sharing an
    /// edge with that cell.
    /// </summary>
    int[][] links = new int[16][];
    /// <summary>
    /// Solved layout: tiles 1 to 15 in reading order, gap in the last cell.
    /// </summary>
    int[] targetPosition = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 0 };
    int[] currPosition = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 0 };

    /// <summary>
    /// Cleared while a tile moves, so a second press cannot start an overlapping move.
    /// </summary>
    bool canMove = true;
    bool isComplete = false;
    public delegate void PyatnComplete();
    public PyatnComplete pyatnCompleteDelegate;

    // Use this for initialization
    public override void myStart()
    {
		
		

		links [0] = new int[]{ 1, 4 };
		links [1] = new int[]{ 0, 2, 5 };
		links [2] = new int[]{ 1, 3, 6 };
		links [3] = new int[]{ 2, 7 };

		links [4] = new int[]{ 0, 5, 8 };
		links [5] = new int[]{ 4,1,9, 6};
		links [6] = new int[]{ 5, 2, 7,10};
		links [7] = new int[]{ 6, 3, 11};

		links [8] = new int[]{ 4, 9,12 };
		links [9] = new int[]{ 8, 5,10,13};
		links [10] = new int[]{ 9, 6, 11,14};
		links [11] = new int[]{10, 7, 15};

		links [12] = new int[]{ 8,13 };
		links [13] = new int[]{ 12,9, 14 };
		links [14] = new int[]{ 13,10, 15};
		links [15] = new int[]{14,11};
    }

    public void btnClozeFunc()
    {
        gameObject.SetActive(false);
    }

    public void buttonPressed(int k)
    {

        if (canMove && !isComplete)
        {
            if (currPosition[k] != 0)
            {
                // Example: pressing cell 14 with the gap at 15 checks 13, 10, then 15, and moves
                // toward buttons[15].
                for (int i = 0; i < links[k].Length; i++) {
                    if (currPosition[links[k][i]] == 0)
                    {
                        Vector3 current = items[k].transform.position;
                        Vector3 target = buttons[links[k][i]].transform.position;

                        canMove = false;
                        items[k].gameObject.Tween("MoveItem", current, target, 0.3f, TweenScaleFunctions.Linear, delegate (ITween<Vector3> t)
                            {
                                items[k].gameObject.transform.position = t.CurrentValue;

                            }, delegate (ITween<Vector3> t)
                            {
                                // The arrays are swapped only when the tween ends, so they match
                                // what is on screen.
                                int tmpNum = currPosition[k];
                                currPosition[k] = 0;
                                currPosition[links[k][i]] = tmpNum;

                                items[links[k][i]] = items[k];
                                items[k] = null;
                                canMove = true;


                                //Проверка на окончание игры
                                isComplete = true;
                                for (int q = 0; q < currPosition.Length; q++) {
                                    if(currPosition[q] != targetPosition[q])
                                    {
                                        isComplete = false;
                                        break;
                                    }
                                }

                                if (isComplete) {
                                    CanvasGameCompleteDelegateFunc();
                                }
                            });

                        
                        // Leaving the loop keeps i fixed for the completion callback, which reads
                        // it later.
                        break;
                    }
                }
            }

        }

        

    }

}
