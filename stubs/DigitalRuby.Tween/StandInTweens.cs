// Stand-in for DigitalRuby.Tween's tween runner: the running tweens, advanced each frame by a hidden runner object.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityStandIn;

namespace DigitalRuby.Tween
{
    /// <summary>
    /// The running tweens (not a vendor class: the stand-in's runner). The tweens
    /// are advanced by Time.deltaTime in the Update of a runner MonoBehaviour on a hidden
    /// DontDestroyOnLoad GameObject, made when a tween starts and the runner is missing (as after
    /// Host.Reset, which also drops every tween).
    /// </summary>
    public static class StandInTweens
    {
        static readonly List<Vector3Tween> running = new List<Vector3Tween>();
        static TweenRunner runner;

        static StandInTweens()
        {
            Host.Resetting += Clear;
        }

        internal static void Add(Vector3Tween tween)
        {
            int i = IndexOf(tween.Key);
            if (i >= 0)
            {
                running.RemoveAt(i);
            }
            running.Add(tween);
            if (runner == null)
            {
                GameObject go = new GameObject("DigitalRuby.Tween runner (stand-in)");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
        }

        /// <summary>Advances every tween running at the start of the call; completions may start new ones.</summary>
        internal static void Step(float dt)
        {
            Vector3Tween[] now = running.ToArray();
            foreach (Vector3Tween tween in now)
            {
                if (!running.Contains(tween))
                {
                    continue; // replaced by a callback earlier this frame
                }
                if (tween.Owner == null)
                {
                    running.Remove(tween); // its GameObject was destroyed
                    continue;
                }
                // A callback that throws is reported as the engine reports a script's error, and the
                // other tweens go on.
                bool done;
                try
                {
                    done = tween.Advance(dt);
                }
                catch (Exception e)
                {
                    Engine.Report(e, runner, "Tween progress " + tween.Key);
                    done = tween.CurrentProgress >= 1f;
                }
                if (done && running.Remove(tween))
                {
                    try
                    {
                        tween.Complete();
                    }
                    catch (Exception e)
                    {
                        Engine.Report(e, runner, "Tween completion " + tween.Key);
                    }
                }
            }
        }

        static int IndexOf(object key)
        {
            for (int i = 0; i < running.Count; i++)
            {
                if (Equals(running[i].Key, key))
                {
                    return i;
                }
            }
            return -1;
        }

        static void Clear()
        {
            running.Clear();
            runner = null;
        }
    }

    /// <summary>The hidden object's component that runs the tweens each frame.</summary>
    internal sealed class TweenRunner : MonoBehaviour
    {
        void Update()
        {
            StandInTweens.Step(Time.deltaTime);
        }
    }
}
