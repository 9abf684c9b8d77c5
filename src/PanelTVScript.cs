/*
 * Runs a TV panel with three rotating handles. Each rPressed call tweens one handle by -45 degrees
 * over 0.3 s and, when the tween finishes, advances that handle's step counter with wrap-around.
 * The puzzle is solved when the counters equal completeState, which locks further presses and
 * reports completion. myStart only plays a sound and shows pomehiGO when the tvEkranState game
 * state is 1.
 */
using UnityEngine;
using DigitalRuby.Tween;

public class PanelTVScript : CanvasPanelBasic
{
    public GameObject pomehiGO;
    public GameObject[] rGO;

    bool isCompleteMiniGame = false;

    /// <summary>
    /// Press count per handle, modulo 4; the field is public, so Unity serializes it and its
    /// starting values can be set in the Inspector.
    /// </summary>
    public int[] rState = new int[3];
    /// <summary>
    /// Solved positions are 3, 0 and 1 presses, i.e. -135, 0 and -45 degrees from the start for
    /// handles 0, 1 and 2.
    /// </summary>
    int[] completeState = new int[] {3, 0, 1};
    int stateLimit = 3;

    /// <summary>
    /// This is a per-handle lock, so different handles can turn at the same time, but one handle
    /// cannot be pressed again until its tween ends.
    /// </summary>
    bool[] mayClick = new bool[] { true, true, true };

    float rotationStep = -45f;

    public override void myStart()
    {
        SoundManager.PlaySound(106);

        if (GameStates.Instance.getGameStateValue((int)GameStates.gameStates.tvEkranState) == 1)
        {
            pomehiGO.SetActive(true);
        }
        else
        {
            pomehiGO.SetActive(false);
        }    
    }

    public void rPressed(int rInd)
    {
        if (!isCompleteMiniGame && mayClick[rInd])
        {
            SoundManager.PlaySound(78);

            mayClick[rInd] = false;

            Vector3 curTransform = rGO[rInd].transform.rotation.eulerAngles;
            // The target keeps x and y and lowers z by 45 degrees, e.g. z 0 goes to -45.
            Vector3 targetTransform = new Vector3(rGO[rInd].transform.rotation.eulerAngles.x, rGO[rInd].transform.rotation.eulerAngles.y, rGO[rInd].transform.rotation.eulerAngles.z + rotationStep);

            rGO[rInd].gameObject.Tween("rotaterichagTV" + rInd, curTransform, targetTransform, 0.3f, TweenScaleFunctions.Linear, (t) =>
            {                           
                // Each frame rebuilds the rotation from identity with the interpolated Euler
                // angles, so frames do not accumulate on top of one another.
                rGO[rInd].transform.rotation = Quaternion.identity;
                rGO[rInd].transform.Rotate(t.CurrentValue);
            }, (t) =>
            {
                mayClick[rInd] = true;

                rState[rInd]++;

                // stateLimit is inclusive, so counts run 0..3 and a fourth press goes from 3 to 4
                // and then back to 0.
                if (rState[rInd] > stateLimit)
                {
                    rState[rInd] = 0;
                }

                bool complete = true;

                for (int i = 0; i < rState.Length; i++)
                {
                    if (rState[i] != completeState[i])
                    {
                        complete = false;
                        break;
                    }
                }

                if (complete)
                {
                    SoundManager.PlaySound(81);

                    isCompleteMiniGame = true;
                    HintManager.Instance.completeAction(31);
                    CanvasGameCompleteDelegateFunc();
                }
            });            
        }
    }
}
