/*
 * Runtime side that turns targetGO on or off when the game state for actionID changes. Start
 * subscribes to EventManager under the action id as a string, loads the stored value and applies
 * it at once while isOnStart is set, so it plays no sound and has no delay. Later events find the
 * row whose value equals the current state. They play that row's sound only for hero-made events
 * and route the SetActive through setActiveState, where a newer change replaces or cancels a
 * pending delayed one.
 */
using UnityEngine;
using System.Collections;

public class ActivePropSkinComponentInPlay : BasicSkinComponent
{
    public GameStates.gameStates actionID;
    public StateValue[] stateValue;
    public  GameObject targetGO;
    private bool isOnStart = false;
    private bool isStarted = false;
    private bool inWaitActionDelayCoroutine = false;

    private  Coroutine waitActionDelayCoroutine;

    void Start()
    {
        EventManager.StartListening(((int)actionID).ToString(), changeStateFunction);
        isOnStart = true;
        loadState(actionID);
        // Runs while isOnStart is true, so the loaded state is applied directly without waiting
        // for the frame to end.
        changeStateFunction(((int)actionID).ToString(), true);
        isOnStart = false;
        isStarted = true;
    }

    public void changeStateFunction(string _s, bool isHeroMadeEvent = true)
    {
        // Events for other ids are ignored, and the break means only the first row matching the
        // current value is used.
        int s = int.Parse(_s);
        if (s == (int)actionID )
        {
            for (int i = 0; i < stateValue.Length; i++)
            {
                if (stateValue[i].value == getState(actionID))
                {
                    if (isOnStart)
                    {
                        targetGO.SetActive(stateValue[i].actState);
                    }
                    else 
                    {
                        if (stateValue[i].sound != 0 && isHeroMadeEvent)
                        {
                            SoundManager.PlaySound(stateValue[i].sound);
                        }
                        StartCoroutine(setActiveState(stateValue[i].actState, stateValue[i].actionDelay));
                    }
                    break;
                }
            }
        }
    }

    IEnumerator setActiveState(bool _actState, float actionDelay)
    {
        
        // Every change, delayed or not, first waits for the end of the current frame.
        yield return new WaitForEndOfFrame();

        if (actionDelay == 0)
        {
            // An immediate change also cancels a pending delayed one, so the last state change wins.
            if (inWaitActionDelayCoroutine)
            {
                StopCoroutine(waitActionDelayCoroutine);
                inWaitActionDelayCoroutine = false;
            }
            targetGO.SetActive(_actState);
        }
        else 
        {
            // A new delayed change stops any pending one before starting its own. For example,
            // with a 2-second change pending, a 1-second change arriving next is the only one
            // applied.
            if (inWaitActionDelayCoroutine)
            {
                StopCoroutine(waitActionDelayCoroutine);
            }
            inWaitActionDelayCoroutine = true;

            waitActionDelayCoroutine = StartCoroutine(waitActionDelay(_actState, actionDelay));
            
        }
        
    }


    IEnumerator waitActionDelay(bool _actState, float actionDelay)
    {
        yield return new WaitForSeconds(actionDelay);
        // Clears the flag before applying, so setActiveState no longer tries to stop this finished
        // coroutine.
        inWaitActionDelayCoroutine = false;
        targetGO.SetActive(_actState);
    }

    /// <summary>
    /// Subscribes again when enabled after a disable; the first subscription is made in Start.
    /// </summary>
    void OnEnable()
    {
        if (isStarted)
        {
            EventManager.StartListening(((int)actionID).ToString(), changeStateFunction);
        }
    }

    void OnDisable()
    {
        // Unsubscribes, so a disabled component gets no events until OnEnable subscribes again.
        EventManager.StopListening(((int)actionID).ToString(), changeStateFunction);
    }
}
