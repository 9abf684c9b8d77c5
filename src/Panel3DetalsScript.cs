/*
 * Runs a lock of three pieces that the player rotates by dragging until each points at a set
 * angle. myStart restores which pieces are present from GameStates, where 1 hides a piece, and
 * then always installs the first piece. The other two are installed by holding detal2 or detal3
 * and pressing a shown piece. While a piece is held, Update turns it toward the cursor, sorts its
 * angle into one of eight bands through getPosition, and recomputes isOpenZamok from the three
 * band numbers. chekIsCompleteMiniGame only reads that flag.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Panel3DetalsScript : CanvasPanelBasic
{
    public GameObject chekIsCopmleteGO;
    public Text text1;

    public GameObject detal1;
    public GameObject detal2;
    public GameObject detal3;

    private float rotationDetal1;
    private float rotationDetal2;
    private float rotationDetal3;

    private bool isTakeDetal1;
    private bool isTakeDetal2;
    private bool isTakeDetal3;

    private int currPositionDetal1;
    private int currPositionDetal2;
    private int currPositionDetal3;

    private int prevPositionDetal1;
    private int prevPositionDetal2;
    private int prevPositionDetal3;

    /// <summary>
    /// Indices 1 to 3 hold the band each piece must be in: band 5 near -90 degrees, band 1 near 90
    /// and band 7 near 180.
    /// </summary>
    private int[] targetPosition = { 0, 5, 1, 7 };
    private bool isOpenZamok;
    private bool isCompleteMiniGame;
    /// <summary>
    /// Saved per-piece values: 1 keeps the piece hidden on open and 2 marks it installed.
    /// </summary>
    private int isDetal1 = 1;
    private int isDetal2 = 1;
    private int isDetal3 = 1;

    public override void myStart()
    {
        SoundManager.PlaySound(106);
        chekIsCopmleteGO.GetComponent<ChekIsCompleteScript>().setCloze();
        isDetal1 = GameStates.Instance.getGameStateValue((int)GameStates.gameStates.Panel3DetalsDet1);
        isDetal2 = GameStates.Instance.getGameStateValue((int)GameStates.gameStates.Panel3DetalsDet2);
        isDetal3 = GameStates.Instance.getGameStateValue((int)GameStates.gameStates.Panel3DetalsDet3);
        if (isDetal1 == 1) detal1.SetActive(false);
        if (isDetal2 == 1) detal2.SetActive(false);
        if (isDetal3 == 1) detal3.SetActive(false);
        addDetal1();
    }

    public void addDetal1()
    {
        isDetal1 = 2;
        GameStates.Instance.setGameStateValue((int)GameStates.gameStates.Panel3DetalsDet1, isDetal1, true, true);
        detal1.SetActive(true);


    }


    public void addDetal2()
    {
        isDetal2 = 2;
        GameStates.Instance.setGameStateValue((int)GameStates.gameStates.Panel3DetalsDet2, isDetal2, true, true);
        detal2.SetActive(true);
        SoundManager.PlaySound(79);


    }

    public void addDetal3()
    {
        isDetal3 = 2;
        GameStates.Instance.setGameStateValue((int)GameStates.gameStates.Panel3DetalsDet3, isDetal3, true, true);
        detal3.SetActive(true);
        SoundManager.PlaySound(79);

    }

    /// <summary>
    /// Checks both items in turn. Each match removes the item, completes its hint action and
    /// installs the matching piece. An empty hand or any other item does nothing.
    /// </summary>
    public void addDetal()
    {
        if (InventoryManager.Instance.inHandItemInd == (int)Items.gameItems.detal2)
        {
            InventoryManager.Instance.removeItemFromInventory((int)Items.gameItems.detal2);
            HintManager.Instance.completeAction(20);
            addDetal2();
        }
        if (InventoryManager.Instance.inHandItemInd == (int)Items.gameItems.detal3)
        {
            InventoryManager.Instance.removeItemFromInventory((int)Items.gameItems.detal3);
            HintManager.Instance.completeAction(21);
            addDetal3();
        }

    }

    /// <summary>
    /// Pressing starts the drag for this piece and also tries to install any piece item held in
    /// hand.
    /// </summary>
    public void onDetalDown1()
    {
        isTakeDetal1 = true;
        addDetal();
        SoundManager.PlaySound(79);

    }
    public void onDetalDown2()
    {
        isTakeDetal2 = true;
        addDetal();
        SoundManager.PlaySound(79);

    }
    public void onDetalDown3()
    {
        isTakeDetal3 = true;
        addDetal();
        SoundManager.PlaySound(79);

    }

    void Update()
    {
        if (!isCompleteMiniGame)
        {

            // Releasing the left button ends every drag, so a piece follows the cursor again only
            // after it is pressed again.
            if (Input.GetMouseButtonUp(0))
            {
                isTakeDetal1 = false;
                isTakeDetal2 = false;
                isTakeDetal3 = false;
            }

            if (isTakeDetal1)
            {
                // Gives the angle from the piece to the cursor in degrees, from -180 to 180.
                // Input.mousePosition is in screen pixels, so this angle is correct only when the
                // piece's position is in the same pixel space.
                rotationDetal1 = Mathf.Atan2(Input.mousePosition.y - detal1.transform.position.y, Input.mousePosition.x - detal1.transform.position.x) * 180 / Mathf.PI;
                // The sprite is turned 180 degrees from the cursor direction, but the band check
                // below uses the unturned angle.
                detal1.transform.eulerAngles = new Vector3(0.0f, 0.0f, rotationDetal1 + 180);
                currPositionDetal1 = getPosition(rotationDetal1);
                // The click sound plays only when the band number changes, and that includes
                // moving out of a band to 0.
                if (currPositionDetal1 != prevPositionDetal1)
                {
                    prevPositionDetal1 = currPositionDetal1;
                    SoundManager.PlaySound(78);

                }
            }

            if (isTakeDetal2)
            {
                rotationDetal2 = Mathf.Atan2(Input.mousePosition.y - detal2.transform.position.y, Input.mousePosition.x - detal2.transform.position.x) * 180 / Mathf.PI;
                detal2.transform.eulerAngles = new Vector3(0.0f, 0.0f, rotationDetal2 + 180);
                currPositionDetal2 = getPosition(rotationDetal2);
                if (currPositionDetal2 != prevPositionDetal2)
                {
                    prevPositionDetal2 = currPositionDetal2;
                    SoundManager.PlaySound(78);

                }
            }

            if (isTakeDetal3)
            {
                rotationDetal3 = Mathf.Atan2(Input.mousePosition.y - detal3.transform.position.y, Input.mousePosition.x - detal3.transform.position.x) * 180 / Mathf.PI;
                detal3.transform.eulerAngles = new Vector3(0.0f, 0.0f, rotationDetal3 + 180);
                currPositionDetal3 = getPosition(rotationDetal3);
                if (currPositionDetal3 != prevPositionDetal3)
                {
                    prevPositionDetal3 = currPositionDetal3;
                    SoundManager.PlaySound(78);

                }
            }


            // A position keeps its last value while its piece is not dragged, so the lock state
            // depends on where each piece was left.
            if (currPositionDetal1 == targetPosition[1] &&
                currPositionDetal2 == targetPosition[2] &&
                currPositionDetal3 == targetPosition[3])
            {
                isOpenZamok = true;
            }
            else
            {
                isOpenZamok = false;
            }


            // Rebuilds the readout every frame: the three band numbers on one line and the lock
            // flag on the next, for example "5 1 7" and "True".
            text1.text = String.Empty;
            text1.text += currPositionDetal1.ToString() + " "; ;
            text1.text += currPositionDetal2.ToString() + " "; ;
            text1.text += currPositionDetal3.ToString() + "\n";
            text1.text += isOpenZamok.ToString();
        }

    }

    /// <summary>
    /// Bands are about 10 degrees wide, centred on 90, 45, 0, -45, -90, -135, 180 and 135, and are
    /// numbered 1 to 8. Angles between bands return 0. For example, 92 gives 1, -178 gives 7 and 60
    /// gives 0.
    /// </summary>
    private int getPosition(float rot)
    {
        float pos = 0;

        if (rot <= +95 && rot >= +85)
        {
            pos = 1;
        }
        else
        if (rot <= +48 && rot >= +38)
        {
            pos = 2;
        }
        else
        if (rot <= +5 && rot >= -5)
        {
            pos = 3;
        }
        else
        if (rot <= -40 && rot >= -50)
        {
            pos = 4;
        }
        else
        if (rot <= -85 && rot >= -95)
        {
            pos = 5;
        }
        else
        if (rot <= -130 && rot >= -140)
        {
            pos = 6;
        }
        else
        if (rot >= +175 || rot <= -175)
        {
            pos = 7;
        }
        else
        if (rot <= +140 && rot >= +130)
        {
            pos = 8;
        }
        return (int)pos;
    }

    /// <summary>
    /// On success Update stops moving pieces and hint action 23 is completed. On failure everything
    /// is left as is.
    /// </summary>
    public void chekIsCompleteMiniGame()
    {
        if (isOpenZamok)
        {
            isCompleteMiniGame = true;
            chekIsCopmleteGO.GetComponent<ChekIsCompleteScript>().setOpen();
            HintManager.Instance.completeAction(23);
            CanvasGameCompleteDelegateFunc();
            SoundManager.PlaySound(81);
        }
        else
        {
            SoundManager.PlaySound(24);
        }
    }
}
