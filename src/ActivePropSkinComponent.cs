/*
 * Editor-side setup component that holds a table mapping game state values to an active flag for
 * targetGO. At Start it copies the table, action id and target into an
 * ActivePropSkinComponentInPlay added to "VC_container" and then destroys itself.
 * initStateValueArray builds one row per comment string for the action.
 */
using UnityEngine;




[AddComponentMenu("skinComp/Active")]
public class ActivePropSkinComponent : MonoBehaviour
{
    public GameStates.gameStates actionID;
    public StateValue[] stateValue;
    public  GameObject targetGO;
    [HideInInspector]
    public string gameStateCommentText = string.Empty;

    public void setGameStateCommentText(string[] _sAr)
    {
        gameStateCommentText = string.Empty;
        // Joins the lines with a newline between each pair but none after the last, so an empty
        // array leaves an empty string.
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
        ActivePropSkinComponentInPlay skinInPlay = GameObject.Find("VC_container").AddComponent<ActivePropSkinComponentInPlay>();
        skinInPlay.actionID = actionID;
        skinInPlay.stateValue = stateValue;
        skinInPlay.targetGO = targetGO;
        Destroy(this);
    }

    public void initStateValueArray()
    {
        stateValue = new StateValue[GameStates.gameStateComment[(int)actionID].Length];
        for(int i = 0; i < stateValue.Length; i++)
        {
            stateValue[i] = new StateValue();
            stateValue[i].value = i + 1;
        }
        targetGO = this.gameObject;
    }

}
