/*
 * Lets the player place two kulon items and then turn the panel. myStart hides each kulon whose
 * saved value is 1. addKulonPressed places whichever of the two is in hand, removes it from the
 * inventory and saves 2. centrPressed first tries that placement, and once both values are 2 it
 * completes the puzzle by turning kulonPanelGO 90 degrees over one second.
 */
using DigitalRuby.Tween;
using UnityEngine;


public class PanelKulonRotateScript : CanvasPanelBasic
{
    public GameObject kulon1GO;
    public GameObject kulon2GO;
    public GameObject kulonPanelGO;


    /// <summary>
    /// A value of 1 means not placed and hides the object on open, and 2 means placed. Any other
    /// value leaves the object's visibility untouched.
    /// </summary>
    private int kulon1;
    private int kulon2;

    private bool isCompleteMiniGame;

    public override void myStart()
    {
        SoundManager.PlaySound(106);
        kulon1 = GameStates.Instance.getGameStateValue((int)GameStates.gameStates.PanelKulonRotateScriptKulon1);
        kulon2 = GameStates.Instance.getGameStateValue((int)GameStates.gameStates.PanelKulonRotateScriptKulon2);
        if (kulon1 == 1) kulon1GO.SetActive(false); 
        if (kulon2 == 1) kulon2GO.SetActive(false); 
    }

    public void addKulonPressed() {
        if (InventoryManager.Instance.inHandItemInd == (int)Items.gameItems.kulon1)
        {
            SoundManager.PlaySound(79);         
            InventoryManager.Instance.removeItemFromInventory((int)Items.gameItems.kulon1);
            kulon1 = 2;
            GameStates.Instance.setGameStateValue((int)GameStates.gameStates.PanelKulonRotateScriptKulon1,kulon1,true,true);
            kulon1GO.SetActive(true);
        }
        if (InventoryManager.Instance.inHandItemInd == (int)Items.gameItems.kulon2)
        {
            SoundManager.PlaySound(79);
            InventoryManager.Instance.removeItemFromInventory((int)Items.gameItems.kulon2);
            kulon2 = 2;
            GameStates.Instance.setGameStateValue((int)GameStates.gameStates.PanelKulonRotateScriptKulon2, kulon2, true, true);
            kulon2GO.SetActive(true);
        }
    }

    public void centrPressed()
    {
        addKulonPressed();
        // isCompleteMiniGame stops later presses from repeating the hint and the turn.
        if (!isCompleteMiniGame)
        {
           
            if (kulon1 == 2 && kulon2 == 2)
            {
                SoundManager.PlaySound(81);

                isCompleteMiniGame = true;
                CanvasGameCompleteDelegateFunc();
                HintManager.Instance.completeAction(35);
                Vector3 startRot = kulonPanelGO.transform.rotation.eulerAngles;
                // Adds 90 degrees around Z to the current angles. Each tween frame resets the
                // rotation to identity first, so it sets an absolute world rotation.
                Vector3 endRot = new Vector3(startRot.x, startRot.y, startRot.z + 90);

                kulonPanelGO.gameObject.Tween("PanelKulonRotateScript", startRot, endRot, 1f, TweenScaleFunctions.Linear, (t) =>
                {
                    kulonPanelGO.transform.rotation = Quaternion.identity;
                    kulonPanelGO.transform.Rotate(t.CurrentValue, Space.World);
                },
                (t) =>
                {
                });
              
            }
            else
            {
                // Played while fewer than two kulon items are placed.
                SoundManager.PlaySound(77);
            }

        }
    }

}
