/*
 * Offers the detal3 piece once. When detal3State is 1, a press puts the piece in the inventory and
 * sets the state to 2, which hides the piece on every later open. Any other value makes presses do
 * nothing.
 */
using UnityEngine;

public class PanelKniga2 : CanvasPanelBasic
{
    public GameObject detalGO;

    public override void myStart()
    {
        SoundManager.PlaySound(10);
        if (GameStates.Instance.getGameStateValue((int)GameStates.gameStates.detal3State) == 2) {
            detalGO.SetActive(false);
        }
    }

    public void detalPressed()
    {
        if (GameStates.Instance.getGameStateValue((int)GameStates.gameStates.detal3State) == 1)
        {
            SoundManager.PlaySound(SoundsIDenum.CLIK);
            GameStates.Instance.setGameStateValue((int)GameStates.gameStates.detal3State,2,true,true);
            detalGO.SetActive(false);
            InventoryManager.Instance.addItemToInventory((int)Items.gameItems.detal3);
            HintManager.Instance.completeAction(19);
        }
    }

}
