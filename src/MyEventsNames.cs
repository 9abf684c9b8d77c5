/// <summary>
/// Names of the game's own events. They share EventManager with the game state events ("0",
/// "1", ...) and with tapped object names, so each has the "MyEvent_" prefix: never a number and
/// never an object name.
/// </summary>
public static class MyEventsNames
{
    public const string PAUSE_GAME = "MyEvent_PAUSE_GAME";
    public const string RESUME_GAME = "MyEvent_RESUME_GAME";
    public const string LANGUAGE_CHANGED = "MyEvent_LANGUAGE_CHANGED";
    public const string PURCHASE_LOADED = "MyEvent_PURCHASE_LOADED";
    public const string PURCHASE_COMPLETE_ZONE1 = "MyEvent_PURCHASE_COMPLETE_ZONE1";
    public const string PURCHASE_COMPLETE_ENEMIE1 = "MyEvent_PURCHASE_COMPLETE_ENEMIE1";
    public const string PURCHASE_COMPLETE_ENEMIE2 = "MyEvent_PURCHASE_COMPLETE_ENEMIE2";
    public const string PURCHASE_COMPLETE_ENEMIE3 = "MyEvent_PURCHASE_COMPLETE_ENEMIE3";
    public const string PURCHASE_COMPLETE_ENEMIE4 = "MyEvent_PURCHASE_COMPLETE_ENEMIE4";
    public const string PURCHASE_COMPLETE_ENEMIE5 = "MyEvent_PURCHASE_COMPLETE_ENEMIE5";
    public const string UP_DOWN_PRESSED = "MyEvent_UP_DOWN_PRESSED";
    public const string SHOW_UP = "MyEvent_SHOW_UP";
    public const string SHOW_DOWN = "MyEvent_SHOW_DOWN";
    public const string HIDE_UP_DOWN = "MyEvent_HIDE_UP_DOWN";
    public const string CONTINUE_GAME_AFTER_DEAD = "MyEvent_CONTINUE_GAME_AFTER_DEAD";
    public const string HERO_IS_DEAD = "MyEvent_HERO_IS_DEAD";
    public const string HERO_PASS_THE_DOOR = "MyEvent_HERO_PASS_THE_DOOR";
    public const string ENEMIE_START_INSTANTIATE = "MyEvent_ENEMIE_START_INSTANTIATE";
    public const string ENEMIE_FINISH_INSTANTIATE = "MyEvent_ENEMIE_FINISH_INSTANTIATE";
    public const string CALL_ENEMIE_TYIGGER_ENTER = "MyEvent_CALL_ENEMIE_TYIGGER_ENTER";
    public const string NAVMESH_CHANGED = "MyEvent_NAVMESH_CHANGED";
}
