/*
 * Holds per-door settings that other scripts read, with -1 and -2 used as "none" values.
 * HeroScript compares doorInd to spot a crossing and reads changeCurrZoneLeft/Right.
 * setGameStateCommentText builds one text block from lines.
 */
using UnityEngine;

public class doorTrigger : MonoBehaviour
{
    public GameObject LGo;
    public GameObject RGo;
    /// <summary>
    /// HeroScript compares this between the L and R triggers to tell when both sides of the same
    /// door were touched in turn.
    /// </summary>
    public int doorInd;

    [HeaderAttribute("в какой поинт идти, если дверь заблокирована")]
    public int pointIndIfDoorIsLockL;

    public int pointIndIfDoorIsLockR;
    public GameStates.gameStates actionID;

    [HeaderAttribute("бабайка может прохрдить(дверь открыта)")]
    public int stateEnemieCanGo;

    [HideInInspector] public string gameStateCommentText;

    [HeaderAttribute("в какой поинт бежать бабайке если игрок прошел через дверь")]
    [HeaderAttribute("'-1' - не нужно бежать")]
    public int pointIndHuntHeroL = -1;

    public int pointIndHuntHeroR = -1;

    [HeaderAttribute("бабайка может открыть дверь и  пройти(дверь не заблокирована)")]
    [HeaderAttribute("'-2' - не может разблокировать дверь")]
    public int stateEnemieCanUnlock = -2;

    public int stateEnemieCanUnlock2 = -2;

    [HeaderAttribute("дверь выломана, можно проходить")]
    [HeaderAttribute("(-2) - дверь нельзя сломать")]
    public int stateDoorIsDestroyed = -2;

    [HeaderAttribute("с како стороны ломать дверь   1-L 2-R")]
    public int destroyDoorSyde = 1;

    [HeaderAttribute("мняем текущую зону при проходе через дверь в сторону L")]
    [HeaderAttribute("(-2) - не меняем")]
    public int changeCurrZoneLeft = -2;

    [HeaderAttribute("мняем текущую зону при проходе через дверь в сторону R")]
    [HeaderAttribute("(-2) - не меняем")]
    public int changeCurrZoneRight = -2;

    [HeaderAttribute("1 - metal  2 - деревянная")]
    public int doorType=1;
   
    /// <summary>
    /// Puts a newline between items but none after the last: {"a","b","c"} gives "a\nb\nc" and an
    /// empty array gives an empty string. A null array throws on _sAr.Length.
    /// </summary>
    public void setGameStateCommentText(string[] _sAr)
    {
        gameStateCommentText = string.Empty;
        for (int i = 0; i < _sAr.Length; i++)
        {
            gameStateCommentText += _sAr[i];
            if (i != _sAr.Length - 1)
            {
                gameStateCommentText += "\n";
            }
        }
    }


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
