// Stand-in for DigitalRuby.Tween's Vector3Tween (a keyed tween of a Vector3, run by the engine's frames).
using System;
using UnityEngine;

namespace DigitalRuby.Tween
{
    /// <summary>
    /// Tweens a Vector3 from start to end over duration seconds of scaled time. Each frame it calls
    /// progress with CurrentValue = Vector3.Lerp(start, end, scaleFunc(CurrentProgress)); on the
    /// frame it reaches the end it calls progress with the end value, then completion once.
    /// </summary>
    public class Vector3Tween : ITween<Vector3>
    {
        readonly Vector3 start;
        readonly Vector3 end;
        readonly float duration;
        readonly Func<float, float> scaleFunc;
        readonly Action<ITween<Vector3>> progress;
        readonly Action<ITween<Vector3>> completion;
        float elapsed;

        internal readonly object Key;
        internal readonly GameObject Owner;

        internal Vector3Tween(GameObject owner, object key, Vector3 start, Vector3 end, float duration,
            Func<float, float> scaleFunc, Action<ITween<Vector3>> progress, Action<ITween<Vector3>> completion)
        {
            Owner = owner;
            Key = key;
            this.start = start;
            this.end = end;
            this.duration = duration;
            this.scaleFunc = scaleFunc ?? TweenScaleFunctions.Linear;
            this.progress = progress;
            this.completion = completion;
            CurrentValue = start;
        }

        public float CurrentProgress { get; private set; }

        public Vector3 CurrentValue { get; private set; }

        /// <summary>Advances by dt seconds and calls progress; returns true when the end is reached.</summary>
        internal bool Advance(float dt)
        {
            elapsed += dt;
            CurrentProgress = duration <= 0f ? 1f : Math.Min(elapsed / duration, 1f);
            CurrentValue = Vector3.Lerp(start, end, scaleFunc(CurrentProgress));
            if (progress != null)
            {
                progress(this);
            }
            return CurrentProgress >= 1f;
        }

        internal void Complete()
        {
            if (completion != null)
            {
                completion(this);
            }
        }

        public override string ToString()
        {
            return "Vector3Tween " + Key + " progress " + CurrentProgress + " value " + CurrentValue;
        }
    }
}
