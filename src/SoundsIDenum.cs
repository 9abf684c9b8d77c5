/// <summary>
/// Named sound ids: each value is the integer id SoundManager.PlaySound plays, the same ids the
/// scripts pass as numbers (12 is the button click the other UI presses play).
/// </summary>
public enum SoundsIDenum
{
    CLIK = 12,
    HERO_DEAD_ALARM = 120,
    HERO_ZARIL = 121,
    HERO_UPAL = 122,
    CALL_ENEMIE = 123,
    CALL_ENEMIE2 = 124
}
