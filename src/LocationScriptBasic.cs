/*
 * Base behaviour for a location. Unity's Awake, Start and Update forward to the virtual myAwake,
 * myStart and myUpdate, and the location hooks do nothing until a subclass overrides them. While
 * enabled, it routes numbered game-state events to changeStateFunction and pause and resume events
 * to their handlers. It also holds the control-mode fields, the cached balista pose, a delayed,
 * cancellable hunt-music start, and the getState and setState wrappers over GameStates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.AI;

public class LocationScriptBasic : MonoBehaviour
{
    #region Variables
    /// <summary>
    /// This class never assigns it; LocationScript1 does in myAwake.
    /// </summary>
    public static LocationScriptBasic Instance;

    public Transform heroSpawnPositionGO;

    public Transform heroPosContBalistaGO;
   

    #endregion

    #region MonoBehavior
    /// <summary>
    /// Each Unity callback only forwards to its virtual hook, so subclasses override the hooks
    /// instead of these methods.
    /// </summary>
    private void Start()
    {
        myStart();
    }

    private void Update()
    {
        myUpdate();
    }

    private void Awake()
    {
        myAwake();
    }
    #endregion

    #region OurLVLOne
    public virtual void myStart()
    {

    }

    public virtual void myUpdate()
    {

    }

    public virtual void myAwake()
    {

    }

    public virtual void showKillFireEffect(float delay = 0)
    {

    }

    public virtual void showKillKolyaEffect(float delay = 0)
    {

    }

    public virtual void showKillPlatformaEffect()
    {

    }

    public virtual void heroTouchDoski_Loc1()
    {

    }

    public virtual void heroInFireCameraTrigger_Enter_Loc1()
    {

    }

    public virtual void heroInFireCameraTrigger_Exit_Loc1()
    {

    }

    public virtual void heroInGuardZoneTrigger_Enter_Loc1()
    {

    }

    public virtual void heroInGuardZoneTrigger_Exit_Loc1()
    {

    }

    public virtual void hideMainCamera()
    {
        
    }

    public virtual void showMainCamera()
    {
        
    }

    public virtual void balistaRotate(Vector2 newCoord)
    {
        
    }

    public virtual void balistaFire()
    {

    }

    public virtual void balistaReload()
    {

    }

    public virtual void balistaBack()
    {

    }

    public virtual void balistaAddArrow()
    {
    }

    public virtual void callEnemieTrigger_Enter_Loc1(Transform callTriggerPosition)
    {


    }

    [System.NonSerialized]
    public Vector3 balistaRotationY;

    [System.NonSerialized]
    public Vector3 balistaRotationZ;

    /// <summary>
    /// Both hold ControlTypeLoc values as int; prevControlMode keeps the mode to return to after
    /// the enemy spawn cutscene.
    /// </summary>
    [System.NonSerialized]
    public int prevControlMode;

   [System.NonSerialized]
    public int currControlMode;

    [System.NonSerialized]
    public Transform lastCallEnemeiePosition;

    /// <summary>
    /// isPlayHuntMusic tracks music already started; needStartHuntMusic marks a start still pending
    /// in playHuntMusicNumerator.
    /// </summary>
    private bool isPlayHuntMusic;
    private bool needStartHuntMusic;

    private string [] huntMusicNames = new string[] { "S112", "S113", "S114" }; 

    public virtual void enemieIsDead(int deadType, Transform enemieTransform )
    {

    }
    /// <summary>
    /// Starts hunt music after 1 s unless stopHuntMisic cancels it first; with two calls 0.5 s
    /// apart, the first coroutine starts it at 1 s and clears the flag, so the second does nothing.
    /// </summary>
    public void playHuntMusic()
    {
        needStartHuntMusic = true;
        StartCoroutine(playHuntMusicNumerator());
    }

    private IEnumerator playHuntMusicNumerator()
    {
        yield return new WaitForSeconds(1);
        if (needStartHuntMusic)
        {
            needStartHuntMusic = false;
            isPlayHuntMusic = true;
            MenuMain.Instance.playMusicHunt();
        }
    }

    public void stopHuntMisic()
    {
        // Clearing the flag makes a pending playHuntMusicNumerator skip its start.
        if (needStartHuntMusic)
        {
            needStartHuntMusic = false;

        }


        // Only hunt music that is playing is stopped.
        if (isPlayHuntMusic)
        {
            isPlayHuntMusic = false;
            MenuMain.Instance.stopMusic();
        }
    }

    #endregion

    #region Our
    public virtual void changeStateFunction(string _s, bool isHeroMadeEvent=true)
    {
        
    }

    public virtual void objectPressed(Transform goTransform)
    {

    }

    /// <summary>
    /// Subscribes changeStateFunction to the event names "0", "1" and onward, one per
    /// GameStates.gameStates value, plus pause and resume; OnDisable removes the same set, so a
    /// disabled location receives none of them.
    /// </summary>
    private void OnEnable()
    {
        for (int i = 0; i < System.Enum.GetValues(typeof(GameStates.gameStates)).Length; ++i)
        {
            EventManager.StartListening("" + i, this.changeStateFunction);
        }
        EventManager.StartListening(MyEventsNames.PAUSE_GAME, this.pauseGame);
        EventManager.StartListening(MyEventsNames.RESUME_GAME, this.resumeGame);
    }

    private void OnDisable()
    {
        for (int i = 0; i < System.Enum.GetValues(typeof(GameStates.gameStates)).Length; ++i)
        {
            EventManager.StopListening("" + i, this.changeStateFunction);
        }
        EventManager.StopListening(MyEventsNames.PAUSE_GAME, this.pauseGame);
        EventManager.StopListening(MyEventsNames.RESUME_GAME, this.resumeGame);
    }


    public virtual void pauseGame(string _s, bool isHeroMadeEvent)
    {
    }

    public virtual void resumeGame(string _s, bool isHeroMadeEvent)
    {
    }

    /// <summary>
    /// Thin wrappers over GameStates.Instance that pass the enum as an int index; setState saves by
    /// default.
    /// </summary>
    public int getState(GameStates.gameStates _state)
    {
       return GameStates.Instance.getGameStateValue((int)_state);
    }

    public void setState(GameStates.gameStates _state, int _val, bool _needSave =true, bool isHeroMadeEvent=true)
    {
        GameStates.Instance.setGameStateValue((int)_state, _val, _needSave, isHeroMadeEvent);
    }
    #endregion

    public enum ControlTypeLoc
    {
        disable=0,
        hero=1,
        balista=2
    }
    
}
