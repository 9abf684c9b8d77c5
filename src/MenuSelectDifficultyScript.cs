/*
 * Runs the difficulty picker, a horizontal list whose items sit listStep apart inside a container
 * that slides so the chosen item lands at x = 0. Arrow buttons and finger drags both end in
 * listMode, where Update lerps the container to a multiple of -listStep and then works out the
 * centred index from its x. InitListObjInCentre then shows the select mark and only the arrows
 * that still lead somewhere. On each frame the container moved, items are scaled by their distance
 * from the centre. Start sets the layout, the right border and the Animator that show and hide
 * drive, and it must run before any input.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuSelectDifficultyScript : MonoBehaviour
{
    public GameObject[] listObjGO;
	
	public GameObject listObjContGO;

    public GameObject btnNextGO;
    public GameObject btnLeftGO;
    public GameObject btnRightGO;

    public GameObject selectGO;
    public GameObject selectMaySelectGO;
    public GameObject selectSelectedGO;

    private int listObjCount;
    /// <summary>
    /// Index of the item at the centre, or -1 while the list is between items; every action that
    /// needs a choice checks for -1 first.
    /// </summary>
    private int currListObjInCentre = -1;

    /// <summary>
    /// Units per second of the snap; with listStep 400, one step takes 400 / 2000 = 0.2 s.
    /// </summary>
    private float listSpeed = 2000;
    private float listSpeedFactor = 1;

    private int listStep = 400;

    private float maxScale = 1;
    private float minScale = 0.7f;

    /// <summary>
    /// Set in Start to (1 - 0.7) / 400 = 0.00075, so an item 200 units off centre is drawn at 0.85
    /// and one 400 or more off at 0.7.
    /// </summary>
    private float distScaleFactor;

    private float distToActivateNearListObject = 50f;

    /// <summary>
    /// borderLeft is never assigned and stays 0, so a drag can't pull the container right of the
    /// first item.
    /// </summary>
    private float borderLeft;
    private float borderRight;


    private bool listMode;
    private bool fingerListMode;
    private float prevFingerPosX;
    private float currFingerPosX;

    private float deltaFingerPos;

    private Vector3 listObjContGOPrevPos;

    private Vector3 listObjContGOStartPos;
    private Vector3 listObjContGOTargetPos;

    private float startTimePos;

    private Animator animator;

    private bool mayPress = false;

    private Vector3 startContPos;

    public void pressedListRight()
    {
        // Ignored while a drag or snap runs, so a second press can't restart the lerp from a
        // midway position.
        if (fingerListMode || listMode)
        {
            return;
        }

        // Moving the container to x - listStep centres the next higher index. The centre is
        // cleared and the arrows and mark stay hidden until the snap finishes.
        currListObjInCentre = -1;

        btnLeftGO.SetActive(false);
        btnRightGO.SetActive(false);
        selectGO.SetActive(false);

        listMode = true;

        startTimePos = Time.time;
        listObjContGOStartPos = listObjContGO.transform.localPosition;
        listObjContGOTargetPos = new Vector3(listObjContGO.transform.localPosition.x - listStep, listObjContGO.transform.localPosition.y, listObjContGO.transform.localPosition.z);

        // Makes the lerp parameter equal elapsed time × speed / distance, so it reaches 1 after
        // distance / listSpeed seconds.
        listSpeedFactor = listSpeed / Vector3.Distance(listObjContGOStartPos, listObjContGOTargetPos);
    }

    public void pressedListLeft()
    {
        if (fingerListMode || listMode)
        {
            return;
        }
        currListObjInCentre = -1;

        btnLeftGO.SetActive(false);
        btnRightGO.SetActive(false);
        selectGO.SetActive(false);

        listMode = true;

        startTimePos = Time.time;
        listObjContGOStartPos = listObjContGO.transform.localPosition;
        listObjContGOTargetPos = new Vector3(listObjContGO.transform.localPosition.x + listStep, listObjContGO.transform.localPosition.y, listObjContGO.transform.localPosition.z);

        listSpeedFactor = listSpeed / Vector3.Distance(listObjContGOStartPos, listObjContGOTargetPos);
    }

    public void pressedStartFingerMove()
    {
        // Only the first call starts a drag; it cancels any running snap and records the pointer x
        // that Update measures movement from.
        if (!fingerListMode)
        {
            fingerListMode = true;

            listMode = false;

            prevFingerPosX = Input.mousePosition.x;
        }
    }

    public void listZoneAndContinuePointerDown()
    {
        pressedStartFingerMove();

        startContPos = Input.mousePosition;
    }

    public void listZoneAndContinuePointerUp()
    {
        // A release within 30 / screenK pixels of the press counts as a tap and confirms the
        // centred item; a longer drag only scrolls.
        if(Vector3.Distance(Input.mousePosition, startContPos) < 30 / GameSettings.Instance.screenK)
        {
            if (currListObjInCentre < 0)
            {
                return;
            }

            pressedNext();
        }
    }

    private void Update()
    {
        if (listMode)
        {
            listObjContGO.transform.localPosition = Vector3.Lerp(listObjContGOStartPos, listObjContGOTargetPos, (Time.time - startTimePos)*listSpeedFactor);

            // Snaps once within 10 units instead of waiting for t to pass 1, then puts the
            // container exactly on the target.
            if(Vector3.Distance(listObjContGO.transform.localPosition, listObjContGOTargetPos) < 10)
            {
                listMode = false;

                listObjContGO.transform.localPosition = listObjContGOTargetPos;

                // The centred index is the negated step count: x = -800 gives RoundToInt(-2) * -1
                // = 2.
                currListObjInCentre = Mathf.RoundToInt(listObjContGO.transform.localPosition.x / listStep) * -1;

                SoundManager.PlaySound(SoundNames.NONE_SELECT);
                InitListObjInCentre();
            }
        }

        if (fingerListMode)
        {
            currFingerPosX = Input.mousePosition.x;
            // Pointer movement since the last frame, scaled by screenK, moves the container by the
            // same amount.
            deltaFingerPos = (currFingerPosX - prevFingerPosX)* GameSettings.Instance.screenK;

            float newFirstBtnPosX = listObjContGO.transform.localPosition.x + deltaFingerPos;

            // Clamped to [borderRight, 0]; with n items, borderRight is -(n - 1) * 400, the
            // position that centres the last item.
            if (newFirstBtnPosX > borderLeft)
            {
                newFirstBtnPosX = borderLeft;
            }
            else if (newFirstBtnPosX < borderRight)
            {
                newFirstBtnPosX = borderRight;
            }

            Vector3 newPos = new Vector3(newFirstBtnPosX, listObjContGO.transform.localPosition.y, listObjContGO.transform.localPosition.z);

            listObjContGO.transform.localPosition = newPos;

            prevFingerPosX = currFingerPosX;


            float dist;

            for (int i = 0; i < listObjCount; i++)
            {
                // Item i is centred when the container is at -i * listStep. Within 50 units it
                // becomes the centred item, with sound and panel update once per change; leaving
                // that range clears the centre and hides the mark.
                dist = Mathf.Abs(-1*i* listStep - listObjContGO.transform.localPosition.x);

                if (dist < distToActivateNearListObject)
                {
                    if(i != currListObjInCentre)
                    {
                        currListObjInCentre = i;
                        SoundManager.PlaySound(SoundNames.NONE_SELECT);
                        InitListObjInCentre();
                    }
                }
                else
                {
                    if(i == currListObjInCentre)
                    {
                        currListObjInCentre = -1;

                        selectGO.SetActive(false);
                    }
                }
            }
        }

        // On release the drag ends and a snap starts toward the nearest item, whose target x is
        // -index * listStep.
        if (Input.GetMouseButtonUp(0) && fingerListMode)
        {
            fingerListMode = false;

            float minimalDist = 1000;
            int minimalDistIndex = 0;

            for (int i = 0; i < listObjCount; i++)
            {
                float dist = Mathf.Abs(-1 * i* listStep - listObjContGO.transform.localPosition.x);

                if (dist < minimalDist)
                {
                    minimalDist = dist;
                    minimalDistIndex = i;
                }
            }

            listMode = true;

            startTimePos = Time.time;
            listObjContGOStartPos = listObjContGO.transform.localPosition;
            listObjContGOTargetPos = new Vector3(-minimalDistIndex * listStep, listObjContGO.transform.localPosition.y, listObjContGO.transform.localPosition.z);

            listSpeedFactor = listSpeed / Vector3.Distance(listObjContGOStartPos, listObjContGOTargetPos);
        }

        // Rescales only on frames where the container moved since the position stored at the end
        // of the previous frame.
        if (Vector3.Distance(listObjContGO.transform.localPosition, listObjContGOPrevPos) != 0)
        {
            for (int i = 0; i < listObjCount; i++)
            {
                // Item local x plus container x is the item's offset from the centre.
                float dist = Mathf.Abs(listObjGO[i].transform.localPosition.x + listObjContGO.transform.localPosition.x);

                float scale = maxScale - dist * distScaleFactor;

                if (scale < minScale)
                {
                    scale = minScale;
                }

                listObjGO[i].transform.localScale = new Vector3(scale, scale, 1);
            }
        }
        listObjContGOPrevPos = listObjContGO.transform.localPosition;
    }

    void Start()
    {
        animator = gameObject.GetComponent<Animator>();

        distScaleFactor = (maxScale - minScale) / listStep;

        listObjContGOPrevPos = listObjContGO.transform.localPosition;

        listObjCount = System.Enum.GetValues(typeof(GameSettings.GameStateDifficulty)).Length;
        // The count comes from the difficulty enum, so listObjGO needs at least that many entries.
        borderRight = (listObjCount - 1) * listStep * -1;
        
        btnNextGO.SetActive(true);
        btnLeftGO.SetActive(false);
        btnRightGO.SetActive(true);

        selectGO.SetActive(false);

        // Starts on index 0 with the container at 0, items at i * listStep, the first at full
        // scale and the rest at minimum.
        currListObjInCentre = 0;

        listObjContGO.transform.localPosition = new Vector3(0, 0, 0);

        for (int i = 0; i < listObjCount; i++)
        {
            listObjGO[i].transform.localPosition = new Vector3((i * listStep), 0, 0);
        }

        listObjGO[0].transform.localScale = new Vector3(maxScale, maxScale, 1);

        for (int i = 1; i < listObjCount; i++)
        {
            listObjGO[i].transform.localScale = new Vector3(minScale, minScale, 1);
        }

        InitListObjInCentre();
    }

    private void InitListObjInCentre()
    {
        // Does nothing while no item is centred or the index is past the last item.
        if (currListObjInCentre < 0)
        {
            return;
        }

        if(currListObjInCentre > listObjCount - 1)
        {
            return;
        }

        btnNextGO.SetActive(true);
        selectGO.SetActive(true);

        selectMaySelectGO.SetActive(false);
        selectSelectedGO.SetActive(true);

        // The left arrow hides on the first item and the right arrow on the last; a middle item
        // shows both.
        if(currListObjInCentre == 0)
        {
            btnLeftGO.SetActive(false);
            btnRightGO.SetActive(true);
        }
        else if(currListObjInCentre == listObjCount - 1)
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



    public void show()
    {
        // mayPress opens input once the panel is shown. It is cleared after a confirmed next or a
        // back, so repeated taps can't send the request twice.
        mayPress = true;
        animator.SetInteger("intPar", 1);
    }

    public void hide()
    {
        animator.SetInteger("intPar", 2);
    }

    

    public void pressedNext()
    {
        if (mayPress)
        {
            if (currListObjInCentre < 0)
            {
                return;
            }

            // mayPress is cleared only when finishConfigGame returns true; on false the button
            // stays pressable.
            if (MenuMain.Instance.finishConfigGame(currListObjInCentre))
            {
                mayPress = false;
            }
        }
    }

    public void pressedBack()
    {
        if (mayPress)
        {
            MenuMain.Instance.backFromCheckDifficulty();
            mayPress = false;
        }
    }
}
