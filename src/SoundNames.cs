/// <summary>
/// Sound ids by name for the menu carousels.
/// </summary>
public static class SoundNames
{
    // The "item snapped to centre" click; the twin carousels play 82 at the same points.
    public const int NONE_SELECT = 82;
}
