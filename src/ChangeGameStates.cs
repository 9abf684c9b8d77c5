/*
 * Holds a game-state ID and a value set in the editor, and writes them to the GameStates singleton
 * when setNewState is called.
 */
using UnityEngine;
using ProGrids;

public class ChangeGameStates : MonoBehaviour
{
	public GameStates.gameStates actionID;
	
	[HideInInspector]
	public string gameStateCommentText;
	
	public int newValue = 1;		
	
	public void setGameStateCommentText(string [] _sAr)
	{
		gameStateCommentText = string.Empty;
				
		for (int i=0; i<_sAr.Length; i++)
		{
			gameStateCommentText += _sAr[i];
			// Puts a newline between lines but not after the last one; an empty array leaves the
			// text empty.
			if (i != _sAr.Length-1) gameStateCommentText += "\n";
		}					
	}
	
	public void setNewState()
	{
		GameStates.Instance.setGameStateValue((int)actionID, newValue, true, true);
	}
}
