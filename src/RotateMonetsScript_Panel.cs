/*
 * Runs a coin-flip panel of nine coins in items linked in pairs by the 12 rows of links. Each row
 * names two coin indices and an axis: 1 means vertical and anything else means horizontal. myStart
 * scrambles the coins with 30 random link flips applied instantly. rotateItems animates one link's
 * pair of flips with a 0.35 s lock. chekIsCompleteMiniGame succeeds when every coin reports
 * isComplete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RotateMonetsScript_Panel : CanvasPanelBasic
{
    public GameObject[] items;
    public GameObject[] buttons;

    bool isCompleteMiniGame = false;

    bool canMove = true;

    public GameObject chekIsCopmleteGO;

    //тип линка// номер линка(1 или 2);
    int[,] links = new int[,] {
    { 0, 1, 1/*1*/},
    { 1, 2, 1/*2*/},
    { 0, 3, 2/*3*/},
    { 1, 4, 2/*4*/},
    { 2, 5, 2/*5*/},
    { 3, 4, 1/*6*/},
    { 4, 5, 1/*7*/},
    { 3, 6, 2/*8*/},
    { 4, 7, 2/*9*/},
    { 5, 8, 2/*10*/},
    { 6, 7, 1/*11*/},
    { 7, 8, 1/*12*/} };

    public override void myStart()
    {
        SoundManager.PlaySound(106);

        chekIsCopmleteGO.GetComponent<ChekIsCompleteScript>().setCloze();

        // The scramble uses the same pair flips as the buttons, and each flip negates a flag, so
        // pressing the same links again restores every coin and the puzzle is always solvable.
        for (int i = 0; i < 30; i++)
        {
            int randNum = 0;

            // Rounding a float in 0..11 gives 0..11; 0 and 11 come from half-width ranges, so they
            // are picked about half as often as the other rows.
            randNum = (int)Mathf.Round(Random.Range(0f, 11f));

            if (links[randNum, 2] == 1)
            //вертикально
            {
                items[links[randNum, 0]].GetComponent<RotateMonetScript_Item>().rotateVertikalOnStart();
                items[links[randNum, 1]].GetComponent<RotateMonetScript_Item>().rotateVertikalOnStart();
            }
            else
            {
                items[links[randNum, 0]].GetComponent<RotateMonetScript_Item>().rotateHorizontalOnStart();
                items[links[randNum, 1]].GetComponent<RotateMonetScript_Item>().rotateHorizontalOnStart();
            }
        }
    }

    public void rotateItems(int btnInd)
    {
        // btnInd selects a links row (0..11) directly, so button order must match the table.
        if (canMove && !isCompleteMiniGame)
        {
            SoundManager.PlaySound(78);

            // The lock is released by canMoveToTrue after 0.35 s, just longer than a 180-degree
            // coin turn at 600 degrees per second.
            canMove = false;              

            if (links[btnInd, 2] == 1)
            //делаем переворот вертикально
            {
                items[links[btnInd, 0]].GetComponent<RotateMonetScript_Item>().rotateVertikal();
                items[links[btnInd, 1]].GetComponent<RotateMonetScript_Item>().rotateVertikal();
            }
            else
            {
                items[links[btnInd, 0]].GetComponent<RotateMonetScript_Item>().rotateHorizontal();
                items[links[btnInd, 1]].GetComponent<RotateMonetScript_Item>().rotateHorizontal();
            }           

            StartCoroutine(canMoveToTrue());
        }
    }

    IEnumerator canMoveToTrue()
    {
        yield return new WaitForSeconds(0.35f);
        canMove = true;
    }

    public void chekIsCompleteMiniGame()
    {
        // The flag is assumed true and cleared at the first unfinished coin; on success it stays
        // true, which also disables rotateItems.
        isCompleteMiniGame = true;

        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].GetComponent<RotateMonetScript_Item>().isComplete() == false)
            {
                isCompleteMiniGame = false;
                break;
            }
        }

        if (isCompleteMiniGame)
        {
            SoundManager.PlaySound(81);
            chekIsCopmleteGO.GetComponent<ChekIsCompleteScript>().setOpen();

            CanvasGameCompleteDelegateFunc();
        }
        else
        {
            // On failure the flag is back to false, so the player can keep pressing links.
            SoundManager.PlaySound(24);
        }
    }
}
