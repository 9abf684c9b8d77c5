// Stand-in for DigitalRuby.Tween's TweenScaleFunctions (the easing curves the scripts name).
using System;

namespace DigitalRuby.Tween
{
    /// <summary>Easing curves mapping the time fraction 0..1 to the value fraction 0..1.</summary>
    public static class TweenScaleFunctions
    {
        /// <summary>The value moves at a constant rate.</summary>
        public static readonly Func<float, float> Linear = t => t;

        /// <summary>Starts slowly: t cubed.</summary>
        public static readonly Func<float, float> CubicEaseIn = t => t * t * t;

        /// <summary>Starts fast and slows to a stop: 1 - (1 - t) to the fourth.</summary>
        public static readonly Func<float, float> QuarticEaseOut = t =>
        {
            float u = 1f - t;
            return 1f - u * u * u * u;
        };
    }
}
