/*
 * Base class for the runtime skin components. Its methods cast a GameStates.gameStates value to
 * int and forward it to the GameStates singleton to load or read current and previous state
 * values, or to set temporary and previous ones.
 */
using UnityEngine;

public class BasicSkinComponent : MonoBehaviour 
{
    public void loadState(GameStates.gameStates _state)
    {
        GameStates.Instance.loadGameStateValue((int)_state);
    }
    

    public int getState(GameStates.gameStates _state)
    {
        return GameStates.Instance.getGameStateValue((int)_state);
    }

    public int getPrevState(GameStates.gameStates _state)
    {
        return GameStates.Instance.getPrevGameStateValue((int)_state);
    }

    public void setTempGameStateValue(int _state)
    {
        GameStates.Instance.setTempGameStateValue(_state);
    }


    public void setPrevGameStateValue(int _state)
    {
        GameStates.Instance.setPrevGameStateValue(_state);
    }
}
