/*
 * Runtime side that moves and rotates targetGO toward the pose of the row matching the game state
 * for actionID. Each event is handled at the end of the frame by changeStateFunctionNumerator. The
 * first event, run from Start with isMomentMove set, snaps the object to the pose. Later events
 * set a target and speed that Update steps toward each frame. When setTempValue is true, a tween
 * calls setTempGameStateValue for the action and calls setPrevGameStateValue after tweenTime.
 */
using UnityEngine;
using System.Collections;
using System;





public class MovePropSkinComponentInPlay : BasicSkinComponent 
{
    public  GameObject targetGO;
    public GameStates.gameStates actionID;
    public StateValueMove[] stateValue;

    /// <summary>
    /// True only for the first handled event, so the state loaded in Start is snapped to rather
    /// than tweened.
    /// </summary>
    bool isMomentMove = false;

    private Quaternion startRotation;
    private Quaternion targetRotation;
    private float startTimeRot;
    private float speedRotate = 600f;
    private bool needRotate = false;


    private Vector3 startPosition;
    private Vector3 targetPosition;
    private float speedMove = 10f;
    private bool needMove = false;

    public  bool setTempValue = true;
    private bool isStarted = false;


    void Start()
    {
        EventManager.StartListening(((int)actionID).ToString(), changeStateFunction);
        isMomentMove = true;
        loadState(actionID);
        changeStateFunction(((int)actionID).ToString(), true);
        isStarted = true;
    }
    public void changeStateFunction(string _s, bool isHeroMadeEvent = true)
    { 
        // Deferred to a coroutine, so the handler returns before the state is read.
        StartCoroutine(changeStateFunctionNumerator(_s, isHeroMadeEvent));
    }

    IEnumerator changeStateFunctionNumerator(string _s, bool isHeroMadeEvent = true)
    {
        yield return new WaitForEndOfFrame();
        int s = int.Parse(_s);
        if (s == (int)actionID )
        {
            for (int i = 0; i < stateValue.Length; i++)
            {
                int val = getState(actionID);
                // While the state holds the temporary value, the previous value picks the row.
                if (val == GameStates.tempGameStateValue)
                {
                    val = getPrevState(actionID);
                }
                if (stateValue[i].value == val)
                {

                    // Rows with tweenTime 0 match and end the search but do nothing, which also
                    // keeps the speed divisions below from dividing by zero.
                    if (stateValue[i].tweenTime != 0)
                    {
                        if (isMomentMove)
                        {
                            if (stateValue[i].needMove)
                            {
                                targetGO.transform.position = stateValue[i].pos;
                            }
                            if (stateValue[i].needRotate) 
                            {
                                // Resets to identity before Rotate, so rot acts as absolute Euler
                                // angles rather than being added to the current rotation.
                                targetGO.transform.rotation = Quaternion.identity;
                                targetGO.transform.Rotate(stateValue[i].rot);
                            }
                        }
                        else 
                        {
                            if (stateValue[i].sound != 0 && isHeroMadeEvent)
                            {
                                SoundManager.PlaySound(stateValue[i].sound);
                            }

                            // Only an event that finds the state not yet temporary starts the
                            // restore timer, so events during a tween start no second one; with
                            // setTempValue false, none is started.
                            if (getState(actionID) != GameStates.tempGameStateValue && setTempValue) 
                            {
                                setTempGameStateValue((int)actionID);
                                
                                StartCoroutine(setPrevGameStateValueCoroutine(stateValue[i].tweenTime));
                            }

                            if (stateValue[i].needMove)
                            {
                                startPosition = targetGO.transform.position;
                                targetPosition = stateValue[i].pos;
                                // Speed is distance over time: 5 units with a tweenTime of 2 gives
                                // 2.5 units a second.
                                speedMove = Math.Abs( Vector3.Distance(startPosition, targetPosition)) / stateValue[i].tweenTime;
                                needMove = true;

                            }
                            if (stateValue[i].needRotate)
                            {

                                startTimeRot = Time.time;
                                startRotation = targetGO.transform.rotation;

                                targetRotation = Quaternion.Euler(stateValue[i].rot.x, stateValue[i].rot.y, stateValue[i].rot.z);
                                // Rotation speed works the same way: 90 degrees over a tweenTime
                                // of 0.5 gives 180 degrees a second.
                                speedRotate = Math.Abs(Quaternion.Angle(startRotation, targetRotation)) / stateValue[i].tweenTime ;
                                needRotate = true;
                            }
                        }
                    }
                    break;
                }
            }
        }
        // Cleared even when no row matched, so only the first handled event snaps.
        if (isMomentMove)
        {
            isMomentMove = false;
        }
    }

    /// <summary>
    /// After the tween time, restores the state through setPrevGameStateValue.
    /// </summary>
    IEnumerator setPrevGameStateValueCoroutine(float _tweenTime)
    {
        yield return new WaitForSeconds(_tweenTime);
        setPrevGameStateValue((int)actionID);

    }


    public void Update()
    {
        if (needRotate)
        {
            targetGO.transform.rotation = Quaternion.RotateTowards(targetGO.transform.rotation,
                targetRotation, Time.deltaTime * speedRotate);
            // Once within 2 degrees, snaps exactly to the target and ends the rotation.
            if (Math.Abs(Quaternion.Angle(targetGO.transform.rotation, targetRotation)) < 2)
            {
                needRotate = false;
                targetGO.transform.rotation = targetRotation;
            }
        }

        if (needMove)
        {
            // Moves speedMove units a second, so the whole distance takes tweenTime.
            targetGO.transform.position = Vector3.MoveTowards(targetGO.transform.position, targetPosition, Time.deltaTime * speedMove);
            // Once within 0.02 units, snaps exactly to the target and ends the move.
            if (Vector3.Distance(targetGO.transform.position, targetPosition) < 0.02f)
            {
                needMove = false;
                targetGO.transform.position = targetPosition;
            }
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


[System.Serializable]
public class AtionList 
{
}
