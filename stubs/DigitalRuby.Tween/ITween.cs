// Stand-in for DigitalRuby.Tween's ITween and ITween<T> (the tween handed to progress and completion callbacks).
namespace DigitalRuby.Tween
{
    /// <summary>A running tween, as its callbacks see it.</summary>
    public interface ITween
    {
        /// <summary>Time fraction done, 0 at the start to 1 at the end (before the scale function).</summary>
        float CurrentProgress { get; }
    }

    /// <summary>A running tween of values of type T.</summary>
    public interface ITween<T> : ITween where T : struct
    {
        /// <summary>The value for this frame: Lerp(start, end, scaleFunc(CurrentProgress)).</summary>
        T CurrentValue { get; }
    }
}
