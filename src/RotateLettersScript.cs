/*
 * Runs a letter-dial lock with three stages held in zamokState and saved in GameStates: unpowered,
 * powered and solved. addBatarry moves it from stage 1 to 2 when the battery is in hand. In stage
 * 2, rotateLeft and rotateRight step the dial with a 0.2 s lock and save its position,
 * addLetterToString appends the selected letter, and resetText clears the input. Typing exactly
 * targetText moves the lock to stage 3 and reports completion. myStart restores the stage and
 * arrow from saved state and shows the matching skins.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class RotateLettersScript : CanvasPanelBasic
{
    /// <summary>
    /// The limit is checked before appending, so the text stops at 14 letters and further presses
    /// only play sound 54.
    /// </summary>
    const int maxTextLength = 14;

    /// <summary>
    /// Index 0 is a space; the rotate methods wrap between 1 and 26, so by rotating they only reach
    /// A to Z.
    /// </summary>
    private string[] letters = { " ", "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };

    /// <summary>
    /// Arrow z angle in degrees for each letters index; both arrays have 27 entries, e.g. index 1
    /// (A) gives 140 and index 26 (Z) gives -205.
    /// </summary>
    private int[] targetRotation = new int[] { 0, 140, 127, 112, 97, 85, 74, 60, 46, 34, 24, 12, -1, -14, -30, -45, -60, -74, -90, -104, -117, -132, -146, -160, -177, -190, -205 };
    private int currLetterState = 1;
    /// <summary>
    /// 1 means no battery, 2 means powered and accepting input, and 3 means solved; only stage 2
    /// enables rotation, typing and reset.
    /// </summary>
    private int zamokState = 1;

    public GameObject batSkin;
    public GameObject lockSkin;
    public GameObject unLockSkin;
    public GameObject lampYellowSkin;
    public GameObject lampGreenSkin;

    public GameObject textAreaSkin;

    public GameObject arrowSkin;

    /// <summary>
    /// The entered text lives only in this object and is not written to GameStates.
    /// </summary>
    private string currText = string.Empty;
    private string targetText = "WORLD";

    public Text inputText;
    bool canRotate = true;

    public override void myStart()
    {
        SoundManager.PlaySound(106);

        // Saved values are read back so that reopening the panel restores the stage and arrow
        // position; a value outside 1..3 leaves the skins as they are in the scene.
        zamokState = GameStates.Instance.getGameStateValue((int)GameStates.gameStates.RotateLettersScriptzamokState);

        currLetterState = GameStates.Instance.getGameStateValue((int)GameStates.gameStates.RotateLettersScriptcurrLetterState);

        arrowSkin.transform.eulerAngles = new Vector3(0, 0, targetRotation[currLetterState]);

        inputText.text = currText;

        if (zamokState == 1)
        {
            batSkin.SetActive(false);
            lockSkin.SetActive(false);
            unLockSkin.SetActive(false);
            lampYellowSkin.SetActive(false);
            lampGreenSkin.SetActive(false);

            textAreaSkin.SetActive(false);
        }
        else if (zamokState == 2)
        {
            batSkin.SetActive(true);
            lockSkin.SetActive(true);
            unLockSkin.SetActive(false);
            lampYellowSkin.SetActive(true);
            lampGreenSkin.SetActive(false);

            textAreaSkin.SetActive(true);
        }
        else if (zamokState == 3)
        {
            batSkin.SetActive(true);
            lockSkin.SetActive(false);
            unLockSkin.SetActive(true);
            lampYellowSkin.SetActive(false);
            lampGreenSkin.SetActive(true);

            textAreaSkin.SetActive(true);
        }
    }

    public void addBatarry()
    {

        // The held battery is consumed and stage 2 is saved at once; any other held item only
        // plays sound 77.
        if (InventoryManager.Instance.inHandItemInd == (int)Items.gameItems.batareyka)
        {
            SoundManager.PlaySound(79);
            InventoryManager.Instance.removeItemFromInventory((int)Items.gameItems.batareyka);
            HintManager.Instance.completeAction(14);
            zamokState = 2;
            GameStates.Instance.setGameStateValue((int)GameStates.gameStates.RotateLettersScriptzamokState, zamokState);
            batSkin.SetActive(true);
            lockSkin.SetActive(true);
            unLockSkin.SetActive(false);
            lampYellowSkin.SetActive(true);
            lampGreenSkin.SetActive(false);

            textAreaSkin.SetActive(true);
        }
        else
        {
            SoundManager.PlaySound(77);
        }
    }

    IEnumerator canRotateToTrue()
    {
        // This wait ends the 0.2 s rotation lock set by rotateLeft and rotateRight.
        yield return new WaitForRealTime(0.2f);

        canRotate = true;
    }

    public void rotateLeft()
    {
        if (zamokState == 2 && canRotate)
        {
            canRotate = false;

            currLetterState--;
            Debug.Log(currLetterState);

            // Wraps from A to Z: currLetterState 1 minus 1 gives 0, which becomes 26.
            if (currLetterState < 1)
            {
                currLetterState = 26;
            }

            arrowSkin.transform.eulerAngles = new Vector3(0, 0, targetRotation[currLetterState]);

            StartCoroutine(canRotateToTrue());

            // The dial position is saved on every step so that it survives reopening the panel.
            GameStates.Instance.setGameStateValue((int)GameStates.gameStates.RotateLettersScriptcurrLetterState, currLetterState);
            SoundManager.PlaySound(78);
        }
    }

    public void rotateRight()
    {
        if (zamokState == 2 && canRotate)
        {
            canRotate = false;

            currLetterState++;

            if (currLetterState > 26)
            {
                currLetterState = 1;
            }

            arrowSkin.transform.eulerAngles = new Vector3(0, 0, targetRotation[currLetterState]);

            StartCoroutine(canRotateToTrue());

            GameStates.Instance.setGameStateValue((int)GameStates.gameStates.RotateLettersScriptcurrLetterState, currLetterState);            
            SoundManager.PlaySound(78);
        }   
    }

    public void addLetterToString()
    {
        if (zamokState == 2)
        {
            if (currText.Length >= maxTextLength)
            {
                SoundManager.PlaySound(54);
            }
            else
            {
                SoundManager.PlaySound(78);

                // Appends the letter at the current dial index, e.g. index 23 gives "W".
                currText += letters[currLetterState];

                inputText.text = currText;

                // This is whole-string equality, so "AWORLD" does not match; the player must use
                // resetText to start over.
                if (currText.Equals(targetText))
                {
                    zamokState = 3;
                    GameStates.Instance.setGameStateValue((int)GameStates.gameStates.RotateLettersScriptzamokState, zamokState);
                    batSkin.SetActive(true);
                    lockSkin.SetActive(false);
                    unLockSkin.SetActive(true);
                    lampYellowSkin.SetActive(false);
                    lampGreenSkin.SetActive(true);

                    textAreaSkin.SetActive(true);

                    CanvasGameCompleteDelegateFunc();
                    HintManager.Instance.completeAction(15);
                    SoundManager.PlaySound(81);
                }
            }
        }        
    }

    public void resetText()
    {
        if (zamokState == 2)
        {
            currText = string.Empty;

            inputText.text = currText;

            SoundManager.PlaySound(78);
        }
    }

    void Update()
    {

    }
}
