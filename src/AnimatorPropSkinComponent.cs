/*
 * Editor-side setup for animator-driven props. It holds a table mapping game state values to an
 * integer animator parameter value, a delay, a sound and an optional value used only on start. At
 * Start it copies the table, action id, target and parameter name into an
 * AnimatorPropSkinComponentInPlay added to "VC_container" and destroys itself.
 */
using UnityEngine;







[System.Serializable]
public class StateValueAnimator
{
    public int value;
    public int animatorState;
    public float animationDelay;
    public bool needDelayOnStart;
    public int sound;
    public int animatorStateOnStart = -1;
}

[AddComponentMenu("skinComp/Animator")]
public class AnimatorPropSkinComponent : MonoBehaviour
{
    public GameStates.gameStates actionID;
    [Header("val- значение игрового состояния  anSt- значение параметра аниматора  '-1' - ничего не делать  ")]
    [Header("startSt - если надо на старте в особое состояние перевести \"-1\" - не учитывать")]
    [Header("delay- задержка перед переключением аниматора  isStartDelay- нужна ли задержка на старте  sound- звук))")]
    public StateValueAnimator[] stateValue;
    public string animatorParameterName;
    public GameObject targetGO;
    [HideInInspector]
    public string gameStateCommentText = string.Empty;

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


    void Start()
    {
        AnimatorPropSkinComponentInPlay skinInPlay = GameObject.Find("VC_container").AddComponent<AnimatorPropSkinComponentInPlay>();
        skinInPlay.actionID = actionID;
        skinInPlay.stateValue = stateValue;
        skinInPlay.targetGO = targetGO;
        skinInPlay.animatorParameterName = animatorParameterName;
        Destroy(this);
    }

    public void initStateValueArray()
    {
        // Creates one row per comment string for the action, with values 1, 2, 3 and so on, and
        // points targetGO at this object.
        stateValue = new StateValueAnimator[GameStates.gameStateComment[(int)actionID].Length];
        for (int i = 0; i < stateValue.Length; i++)
        {
            stateValue[i] = new StateValueAnimator();
            stateValue[i].value = i + 1;
        }
        targetGO = this.gameObject;
    }
}
