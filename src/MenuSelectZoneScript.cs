/*
 * Runs a horizontal carousel of zone cards. The container listObjContGO slides along x so that one
 * card sits at x = 0, with cards spaced listStep apart and shrinking with distance from the
 * centre. The card at the centre decides which buy, select and next controls are shown. Arrow
 * buttons start a timed tween and pressedStartFingerMove starts a finger drag; Update applies the
 * tween or the drag each frame, and on mouse release it turns the drag into a tween that snaps to
 * the nearest card. currListObjInCentre is -1 while no card is centred, and InitListObjInCentre
 * refreshes the controls whenever a card settles or a zone purchase event arrives.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class MenuSelectZoneScript : MonoBehaviour
{
    private int listObjCount;
    /// <summary>
    /// Scale lost per unit of distance from the centre, set in startInit as (maxScale - minScale) /
    /// listStep. With 0.7, 0.5 and 650 it is about 0.000308, so a card half a step (325) away is
    /// drawn at 0.6.
    /// </summary>
    private float distScaleFactor;
    /// <summary>
    /// Index of the card at the centre, or -1 while the list is moving or between cards;
    /// InitListObjInCentre does nothing for -1.
    /// </summary>
    private int currListObjInCentre = -1;
    /// <summary>
    /// Tween speed in local units per second; listSpeedFactor turns it into the rate at which the
    /// Lerp parameter grows.
    /// </summary>
    private float listSpeed = 2000f;
    private float listSpeedFactor = 1f;
    private int listStep = 650;
    /// <summary>
    /// borderLeft and borderRight clamp the container's x during a drag. borderLeft is not assigned
    /// in this class and keeps its default 0, the position that centres the first card.
    /// </summary>
    private float borderLeft;
    private float borderRight;
    private float maxScale = 0.7f;
    private float minScale = 0.5f;
    /// <summary>
    /// True while Update is running a tween from listObjContGOStartPos to listObjContGOTargetPos.
    /// </summary>
    private bool listMode = false;
    /// <summary>
    /// During a drag, a card counts as centred once the container is within this many units of that
    /// card's centring position.
    /// </summary>
    private float distToActivateNearListObject = 50f;

    /// <summary>
    /// Cards in list order. It needs at least as many entries as GameStateZoneInd has values,
    /// because startInit and Update index it up to listObjCount - 1.
    /// </summary>
    public GameObject[] listObjGO;
    public GameObject listObjContGO;

    public GameObject btnNextGO;
    public GameObject btnLeftGO;
    public GameObject btnRightGO;
    public GameObject selectGO;
    public GameObject selectMaySelectGO;
    public GameObject selectSelectedGO;
    public GameObject getNewGO;
    public Text getNewPriceRealMoneyGO;
    public Text getNewPriceCoinsGO;

    /// <summary>
    /// True from pressedStartFingerMove until the mouse button is released; while it is set, drag
    /// input overrides any tween.
    /// </summary>
    private bool fingerListMode = false;

    private float prevFingerPosX;
    private float currFingerPosX;
    private float deltaFingerPos;

    /// <summary>
    /// Container position at the end of the previous Update, used so that cards are rescaled only
    /// on frames where the container moved.
    /// </summary>
    private Vector3 listObjContGOPrevPos;
    private Vector3 listObjContGOStartPos;
    private Vector3 listObjContGOTargetPos;
    private float startTimePos;

    private Animator animator;

    /// <summary>
    /// Pointer position at pointer down, compared at pointer up to tell a tap from a drag.
    /// </summary>
    private Vector3 startContPos;

    void Start()
    {
        animator = gameObject.GetComponent<Animator>();
        startInit();
    }

    private void startInit()
    {
        distScaleFactor = (maxScale - minScale) / listStep;

        listObjContGOPrevPos = listObjContGO.transform.localPosition;

        // There is one card per value of the zone enum, so adding a zone value needs a matching
        // entry in listObjGO.
        listObjCount = System.Enum.GetValues(typeof(GameSettings.GameStateZoneInd)).Length;

        // Container x that centres the last card; with three zones it is -(3 - 1) * 650 = -1300.
        borderRight = (listObjCount - 1) * listStep * -1;

        btnNextGO.SetActive(true);
        btnLeftGO.SetActive(false);
        btnRightGO.SetActive(true);

        selectGO.SetActive(false);
        getNewGO.SetActive(false);

        currListObjInCentre = 0;

        listObjContGO.transform.localPosition = new Vector3(0, 0, 0);

        for (int i = 0; i < listObjCount; i++)
        {
            // Cards sit at 0, 650, 1300 and so on inside the container, so a container x of -i *
            // listStep centres card i.
            listObjGO[i].transform.localPosition = new Vector3(i * listStep, 0, 0);
        }

        // Only the first card starts at full size, because the container begins at 0.
        listObjGO[0].transform.localScale = new Vector3(maxScale, maxScale, 1);
        for (int i = 1; i < listObjCount; i++)
        {
            listObjGO[i].transform.localScale = new Vector3(minScale, minScale, 1);
        }

        InitListObjInCentre();
    }

    public void pressedListRight()
    {
        // Arrow presses are ignored while a drag or tween is running, so a second tween cannot
        // start from a mid-flight position.
        if ((fingerListMode) || (listMode))
        {
            return;
        }
        // The centre is cleared and the action controls hidden until the tween ends and
        // InitListObjInCentre picks the new card.
        currListObjInCentre = -1;
        btnLeftGO.SetActive(false);
        btnRightGO.SetActive(false);
        selectGO.SetActive(false);
        getNewGO.SetActive(false);
        listMode = true;
        startTimePos = Time.time;
        listObjContGOStartPos = listObjContGO.transform.localPosition;
        // Moving the container left by one step brings the card on the right to the centre. No
        // clamp is applied here; the right arrow is hidden on the last card instead.
        listObjContGOTargetPos = new Vector3(listObjContGO.transform.localPosition.x - listStep,
            listObjContGO.transform.localPosition.y, listObjContGO.transform.localPosition.z);
        // The Lerp rate is speed divided by distance: for one step, 2000 / 650 ≈ 3.08 per second,
        // so the tween lasts about 0.33 s.
        listSpeedFactor = listSpeed / Vector3.Distance(listObjContGOStartPos, listObjContGOTargetPos);
    }

    public void pressedListLeft()
    {
        if ((fingerListMode) || (listMode))
        {
            return;
        }
        currListObjInCentre = -1;
        btnLeftGO.SetActive(false);
        btnRightGO.SetActive(false);
        selectGO.SetActive(false);
        getNewGO.SetActive(false);
        listMode = true;
        startTimePos = Time.time;
        listObjContGOStartPos = listObjContGO.transform.localPosition;
        // Mirror of pressedListRight: moving the container right by one step centres the card on
        // the left.
        listObjContGOTargetPos = new Vector3(listObjContGO.transform.localPosition.x + listStep,
            listObjContGO.transform.localPosition.y, listObjContGO.transform.localPosition.z);
        listSpeedFactor = listSpeed / Vector3.Distance(listObjContGOStartPos, listObjContGOTargetPos);
    }

    public void pressedStartFingerMove()
    {
        // Repeated calls during one drag keep the first starting x. Clearing listMode stops any
        // tween, so the finger takes over from the current position.
        if (fingerListMode == false)
        {
            fingerListMode = true;
            listMode = false;
            prevFingerPosX = Input.mousePosition.x;
        }
    }

    public void listZoneAndContinuePointerDown()
    {
        Debug.Log("listZoneAndContinuePointerDown");
        pressedStartFingerMove();
        // Recorded after the drag starts, so pointer up can measure the total travel.
        startContPos = Input.mousePosition;
    }

    public void listZoneAndContinuePointerUp()
    {
        Debug.Log("listZoneAndContinuePointerUp");
        // A tap is a move shorter than 30 / screenK pixels, which is 15 pixels when screenK is 2.
        // Anything longer only acts as a drag.
        if (Vector3.Distance(Input.mousePosition, startContPos) < 30f / GameSettings.Instance.screenK)
        {
            Debug.Log("currListObjInCentre" + currListObjInCentre.ToString());
            if (currListObjInCentre < 0)
            {
                return;
            }
            int currListObjState = GameSettings.Instance.getUnlockZoneState(currListObjInCentre);
            Debug.Log("currListObjState" + currListObjState.ToString());
            // Only state 1, the owned state in InitListObjInCentre, continues; a tap on a locked
            // zone does nothing.
            if (currListObjState == 1)
            {
                pressedNext();
            }

        }
    }

    // Update is called once per frame
    void Update()
    {
        if (listMode)
        {
            // t grows from 0 at listSpeedFactor per second. Vector3.Lerp clamps t at 1, so the
            // container never passes the target.
            listObjContGO.transform.localPosition = Vector3.Lerp(listObjContGOStartPos,
            listObjContGOTargetPos,
            (Time.time - startTimePos) * listSpeedFactor);

            // When the container is within 10 units it snaps to the exact target, so the index
            // below comes from an exact multiple of listStep.
            if (Vector3.Distance(listObjContGO.transform.localPosition, listObjContGOTargetPos) < 10f)
            {
                listMode = false;
                listObjContGO.transform.localPosition = listObjContGOTargetPos;
                // A container x of -1300 gives RoundToInt(-2) * -1 = 2, the card now centred.
                currListObjInCentre = Mathf.RoundToInt(listObjContGO.transform.localPosition.x / listStep) * -1;
                SoundManager.PlaySound(SoundNames.NONE_SELECT);
                InitListObjInCentre();
            }

        }

        if (fingerListMode)
        {
            currFingerPosX = Input.mousePosition.x;
            // Finger movement in pixels is scaled by screenK into the container's local units.
            deltaFingerPos = (currFingerPosX - prevFingerPosX) * GameSettings.Instance.screenK;

            float newContPositionX = listObjContGO.transform.localPosition.x + deltaFingerPos;

            // The clamp keeps the container between the first card (borderLeft) and the last card
            // (borderRight).
            if (newContPositionX > borderLeft)
            {
                newContPositionX = borderLeft;
            }
            else if (newContPositionX < borderRight)
            {
                newContPositionX = borderRight;
            }
            Vector3 newContPosition = new Vector3(newContPositionX,
                listObjContGO.transform.localPosition.y,
                listObjContGO.transform.localPosition.z);

            listObjContGO.transform.localPosition = newContPosition;

            // Stored each frame so that the next delta covers only that frame's movement.
            prevFingerPosX = currFingerPosX;

            float tempDist;
            for (int i = 0; i < listObjCount; i++)
            {
                // Distance between the container and card i's centring position, -i * listStep.
                // With the container at -640, card 1 is 10 away and becomes centred.
                tempDist = Mathf.Abs((-1 * i * listStep) - listObjContGO.transform.localPosition.x);
                if (tempDist < distToActivateNearListObject)
                {
                    // The sound and refresh fire only when the centred card changes, not on every
                    // frame it stays near.
                    if (i != currListObjInCentre)
                    {
                        currListObjInCentre = i;
                        SoundManager.PlaySound(SoundNames.NONE_SELECT);
                        InitListObjInCentre();
                    }
                }
                else
                {
                    // Leaving the window clears the centre and hides the buy and select panels
                    // until another card is reached.
                    if (i == currListObjInCentre)
                    {
                        currListObjInCentre = -1;
                        selectGO.SetActive(false);
                        getNewGO.SetActive(false);
                    }
                }
            }
        }

        // The drag ends when the left mouse button is released, wherever the pointer is at that
        // moment.
        if ((Input.GetMouseButtonUp(0)) && (fingerListMode))
        {
            fingerListMode = false;

            float tempDist;
            // Cards are 650 apart, so within the borders the nearest one is at most 325 away,
            // below this starting 1000.
            float minDist = 1000;
            int minDistInd = 0;
            for (int i = 0; i < listObjCount; i++)
            {
                tempDist = Mathf.Abs((-1 * i * listStep) - listObjContGO.transform.localPosition.x);
                if (tempDist < minDist)
                {
                    minDist = tempDist;
                    minDistInd = i;
                }
            }

            // The snap reuses the tween path, so the centred card and its controls are set when
            // the tween finishes.
            listMode = true;
            startTimePos = Time.time;
            listObjContGOStartPos = listObjContGO.transform.localPosition;
            listObjContGOTargetPos = new Vector3(-1 * minDistInd * listStep,
                listObjContGO.transform.localPosition.y, listObjContGO.transform.localPosition.z);
            listSpeedFactor = listSpeed / Vector3.Distance(listObjContGOStartPos, listObjContGOTargetPos);

        }

        if (Vector3.Distance(listObjContGO.transform.localPosition, listObjContGOPrevPos) != 0)
        {
            for (int i = 0; i < listObjCount; i++)
            {
                // Card x plus container x is the card's offset from the centre; card 2 at 1300
                // with the container at -1000 is 300 away.
                float tempPos = Mathf.Abs(listObjGO[i].transform.localPosition.x + listObjContGO.transform.localPosition.x);
                // Scale falls linearly from maxScale and stops at minScale; the 300 above gives
                // 0.7 - 300 * 0.000308 ≈ 0.61.
                float tempScale = maxScale - (tempPos * distScaleFactor);
                if (tempScale < minScale)
                {
                    tempScale = minScale;
                }

                listObjGO[i].transform.localScale = new Vector3(tempScale, tempScale, 1);
            }
        }

        // This must run after every movement in the frame, or the next frame's moved check would
        // compare against a stale position.
        listObjContGOPrevPos = listObjContGO.transform.localPosition;
    }

    private void InitListObjInCentre()
    {
        // These guards skip the refresh while no valid card is centred, for example when a
        // purchase event arrives mid-tween.
        if (currListObjInCentre < 0)
        {
            return;
        }
        if (currListObjInCentre > listObjCount - 1)
        {
            return;
        }

        //this is a zone ========
        int unlockZoneState = GameSettings.Instance.getUnlockZoneState(currListObjInCentre);
        // State 0 shows the buy panel with both prices, state 1 shows the selected marker and the
        // next button, and state 2 hides buy, select and next.
        switch (unlockZoneState)
        {
            case 0:
                //может купить
                selectGO.SetActive(false);
                getNewGO.SetActive(true);
                btnNextGO.SetActive(false);
                getNewPriceRealMoneyGO.text = InAppPurchaseManager.Instance.getpriceZonesRealMoney(currListObjInCentre);
                getNewPriceCoinsGO.text = InAppPurchaseManager.Instance.getpriceZonesCoins(currListObjInCentre);
                break;
            case 1:
                //купил
                btnNextGO.SetActive(true);
                selectGO.SetActive(true);
                getNewGO.SetActive(false);
                selectMaySelectGO.SetActive(false);
                selectSelectedGO.SetActive(true);
                break;
            case 2:
                //не может купить => надо прокачать
                btnNextGO.SetActive(false);
                selectGO.SetActive(false);
                getNewGO.SetActive(false);
                break;
        }
        //end zone =======



        if (currListObjInCentre == 0)
        {
            btnLeftGO.SetActive(false);
            btnRightGO.SetActive(true);
        }
        else if (currListObjInCentre == (listObjCount - 1))
        {
            btnLeftGO.SetActive(true);
            btnRightGO.SetActive(false);
        }
        else
        {
            btnLeftGO.SetActive(true);
            btnRightGO.SetActive(true);
        }
    }

    public void pressedMaySelect()
    {
    }

    public void pressedGtForRealMoney()
    {
        // The purchase is requested for the centred card's index; the listener registered in
        // OnEnable refreshes the panel when PURCHASE_COMPLETE_ZONE1 fires.
        InAppPurchaseManager.Instance.priceZonesRealMoneyPurchase(currListObjInCentre);
    }

    public void pressedGetForCoins()
    {
        bool off = InAppPurchaseManager.Instance.priceZonesCoinsPurchase(currListObjInCentre);
        if (off == false)//откроем меню пополнения монет
        {
            MenuMain.Instance.showGetCoinsMenu();
        }
    }

    public void pressedNext()
    {
        // Nothing continues while the list is moving or between cards.
        if (currListObjInCentre < 0)
        {
            return;
        }

        MenuMain.Instance.continueConfigGameInEnemies(currListObjInCentre);
    }

    public void pressedBack()
    {
        MenuMain.Instance.backFromCheckZone();
    }

    public void show()
    {
        // The Animator integer intPar selects the state: 1 shows the menu and 2 hides it.
        animator.SetInteger("intPar", 1);
    }
    public void hide()
    {
        animator.SetInteger("intPar", 2);
    }

    private void OnEnable()
    {
        // The subscription follows the enabled state, so a disabled menu receives no purchase
        // events.
        EventManager.StartListening(MyEventsNames.PURCHASE_COMPLETE_ZONE1, zoneUnlocked);
    }
    private void OnDisable()
    {
        EventManager.StopListening(MyEventsNames.PURCHASE_COMPLETE_ZONE1, zoneUnlocked);
    }

    public void zoneUnlocked(string _s, bool isHeroMadeEvent)
    {
        // Re-evaluates whichever card is centred, so a completed purchase swaps the buy panel for
        // the owned state.
        InitListObjInCentre();
    }
}
