// Stand-in for DigitalRuby.Tween's TweenExtensions (GameObject.Tween, the keyed Vector3 tween the scripts start).
using System;
using UnityEngine;

namespace DigitalRuby.Tween
{
    public static class TweenExtensions
    {
        /// <summary>
        /// Starts a tween of a Vector3 from start to end over duration seconds, run by the engine's
        /// frames. A running tween with the same key is stopped (without its completion) and replaced.
        /// A tween whose GameObject is destroyed stops without completion.
        /// </summary>
        public static Vector3Tween Tween(this GameObject obj, object key, Vector3 start, Vector3 end, float duration,
            Func<float, float> scaleFunc, Action<ITween<Vector3>> progress, Action<ITween<Vector3>> completion)
        {
            Vector3Tween tween = new Vector3Tween(obj, key, start, end, duration, scaleFunc, progress, completion);
            StandInTweens.Add(tween);
            return tween;
        }
    }
}
