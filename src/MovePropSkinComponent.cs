/*
 * Editor-side setup for props that move or rotate to a pose for each game state. currSt mirrors
 * each row's currState flag, so setActiveCurrState can find a newly ticked flag, keep it the only
 * one set and record its index in currStateValue. setCurrPosition then copies targetGO's current
 * pose into that row. At Start the table, id, target and setTempValue go to a
 * MovePropSkinComponentInPlay on "VC_container", and this component is destroyed.
 */
using UnityEngine;
using System;





/// <summary>
/// One table row. pos and rot are the world position and Euler angles for the state, and a
/// tweenTime of 0 makes the row do nothing at runtime.
/// </summary>
[System.Serializable]
public class StateValueMove
{
   public int value;
   public Vector3 pos;
   public Vector3 rot;
   public bool needMove;
   public bool needRotate;
   public float tweenTime;
   public bool currState;

   public  int sound;

}





[AddComponentMenu("skinComp/Move")]
public class MovePropSkinComponent : MonoBehaviour
{
     public GameObject targetGO;
     public GameStates.gameStates actionID;
     public StateValueMove[] stateValue;
     [HideInInspector]
     public bool[] currSt;
     [HideInInspector]
     public int currStateValue = -1;
     [HideInInspector]
     public string gameStateCommentText;
     public  bool setTempValue = true;

    public void setGameStateCommentText( string[] _sAr)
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


    /// <summary>
    /// Assumes currSt has the same length as stateValue, as initStateValueArray sets it up.
    /// Example: with currSt F,T,F and row flags F,T,T, row 2 is the newly ticked one, so the other
    /// rows are cleared and currStateValue becomes 2.
    /// </summary>
    public  void setActiveCurrState()
    { 
        bool changed = false;
        for (int i = 0; i < stateValue.Length; i++)
        {
            if (currSt[i] != stateValue[i].currState)
            {
                changed = true;
            }
        }

        if (!changed)
        {
            return;
        }



        int index = -1;
        for(int i = 0; i < stateValue.Length; i++)
        {
            if (!currSt[i] && stateValue[i].currState)
            {
                index = i;
                break;
            }
            
        }

        if (index != -1)
        {
            for (int i = 0; i < stateValue.Length; i++)
            {
                stateValue[i].currState = false;
            }
            currStateValue = index;
            stateValue[index].currState = true;

            for (int i = 0; i < stateValue.Length; i++)
            {
                currSt[i] = stateValue[i].currState;
            }
        }
        else 
        {
            currStateValue = -1;
            for (int i = 0; i < stateValue.Length; i++)
            {
                currSt[i] = stateValue[i].currState;
            }
        }


    }

    public void setCurrPosition()
    {
        if (currStateValue != -1)
        {
            stateValue[currStateValue].pos = targetGO.transform.position;
            stateValue[currStateValue].rot = targetGO.transform.rotation.eulerAngles;
        }
    }


    void Start()
    {
        MovePropSkinComponentInPlay skinInPlay = GameObject.Find("VC_container").AddComponent<MovePropSkinComponentInPlay>();
        skinInPlay.actionID = actionID;
        skinInPlay.stateValue = stateValue;
        skinInPlay.targetGO = targetGO;
        skinInPlay.setTempValue = setTempValue;
        Destroy(this);
    }

    public void initStateValueArray()
    {
        currStateValue = -1;
        stateValue = new StateValueMove[GameStates.gameStateComment[(int)actionID].Length];
        currSt = new bool[GameStates.gameStateComment[(int)actionID].Length];
        for (int i = 0; i < stateValue.Length; i++)
        {
            stateValue[i] = new StateValueMove();
            stateValue[i].value = i + 1;
            currSt[i] = false;
        }
        targetGO = this.gameObject;
    }
}
