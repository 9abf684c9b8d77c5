/*
 * Runtime side that sets an integer animator parameter on targetGO when the game state for
 * actionID changes. Start subscribes to the action's event, loads the stored value and applies it
 * once with isOnStart set. That first pass may use the row's start value, and it waits only when
 * needDelayOnStart is true. Later events set the parameter at once when the row has no delay, or
 * after the delay through animatorAction.
 */
using UnityEngine;
using System.Collections;

public class AnimatorPropSkinComponentInPlay : BasicSkinComponent 
{
    public GameStates.gameStates actionID;
    public StateValueAnimator[] stateValue;
    public string animatorParameterName;
    public GameObject targetGO;
    private bool isOnStart;
    private bool isStarted;


    void Start()
    {
        EventManager.StartListening(((int)actionID).ToString(), changeStateFunction);
        isOnStart = true;
        loadState(actionID);
        changeStateFunction(((int)actionID).ToString(), true);
        isOnStart = false;
        isStarted = true;
    }

    public void changeStateFunction(string _s, bool isHeroMadeEvent = true)
    {
        int s = int.Parse(_s);
        // Skips the update while the current value equals GameStates.tempGameStateValue, and the
        // break means only the first row matching the value is used.
        if (s == (int)actionID && getState(actionID) != GameStates.tempGameStateValue)
        {
            for (int i = 0; i < stateValue.Length; i++)
            {
                if (stateValue[i].value == getState(actionID))
                {
                    // A row with animatorState -1 still matches and ends the search, but changes
                    // nothing.
                    if (stateValue[i].animatorState != -1)
                    {
                        if (isOnStart)
                        {
                            int animatorState = stateValue[i].animatorState;
                            // Example: a row with animatorState 2 and animatorStateOnStart 0 sets
                            // the parameter to 0 on load and to 2 on later events.
                            if (stateValue[i].animatorStateOnStart != -1) 
                            {
                                animatorState = stateValue[i].animatorStateOnStart;
                            }


                            if (stateValue[i].needDelayOnStart)
                            {
                                // The delayed start path passes true, so its sound plays after the
                                // delay, while the immediate start path plays no sound.
                                StartCoroutine(animatorAction(animatorState, stateValue[i].animationDelay, stateValue[i].sound, true));
                            }
                            else 
                            {
                                targetGO.GetComponent<Animator>().SetInteger(animatorParameterName, animatorState);
                            }
                        }
                        else
                        {
                            if (stateValue[i].animationDelay == 0)
                            {
                                targetGO.GetComponent<Animator>().SetInteger(animatorParameterName, stateValue[i].animatorState);
                                // Immediate changes play the sound whatever isHeroMadeEvent is;
                                // only the delayed path checks that flag.
                                if (stateValue[i].sound != 0) 
                                {
                                    SoundManager.PlaySound(stateValue[i].sound);
                                }
                            }
                            else
                            {
                                StartCoroutine(animatorAction(stateValue[i].animatorState, stateValue[i].animationDelay, stateValue[i].sound, isHeroMadeEvent));
                            }
                        }
                        
                    }
                    break;
                }
            }
        }
    }

    IEnumerator animatorAction(int _animatorState, float _animationDelay, int _sound, bool isHeroMadeEvent = true)
    {
        yield return new WaitForSeconds(_animationDelay);
        targetGO.GetComponent<Animator>().SetInteger(animatorParameterName, _animatorState);

        if (_sound != 0 && isHeroMadeEvent)
        {
            SoundManager.PlaySound(_sound);
        }
    }

    void OnEnable()
    {
        // Subscribes again after a disable; the first subscription is made in Start.
        if (isStarted)
        {
            EventManager.StartListening(((int)actionID).ToString(), changeStateFunction);
        }
    }
    void OnDisable()
    {
        EventManager.StopListening(((int)actionID).ToString(), changeStateFunction);
    }
}
