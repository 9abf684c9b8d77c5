/*
 * Coroutine wait for a number of real seconds, counted from construction and unaffected by
 * Time.timeScale.
 */
using UnityEngine;

public class WaitForRealTime : CustomYieldInstruction
{
    float endTime;

    public WaitForRealTime(float time)
    {
        endTime = Time.realtimeSinceStartup + time;
    }

    public override bool keepWaiting
    {
        get
        {
            return Time.realtimeSinceStartup < endTime;
        }
    }
}
