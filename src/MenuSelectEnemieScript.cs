/*
 * Runs the enemy picker with the same sliding-list logic as the difficulty picker, but on 3D
 * objects measured in world units, and the centred enemy's lock state decides what the panel
 * offers. Start instantiates listObj3dPrefab under a container held by MenuMain and takes the item
 * array and list container from its MenuSelectEnemies3dScript, so every other method depends on
 * Start having run. InitListObjInCentre fills the localized description and shows the select mark,
 * the buy prices, or neither. Purchase events received while enabled run it again, so a newly
 * bought enemy becomes selectable without moving the list.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MenuSelectEnemieScript : MonoBehaviour
{
    public TextDataSO textData;

    private GameObject[] listObjGO;
    private GameObject listObjContGO;

    public GameObject listObj3dPrefab;
    private GameObject listObj3dGO;

    private GameObject listObj3dGoContGO;
    private GameObject listObj3dGoContINGO;

    public GameObject btnNextGO;
    public GameObject btnLeftGO;
    public GameObject btnRightGO;

    public GameObject selectGO;
    public GameObject selectMaySelectGO;
    public GameObject selectSelectedGO;

    public GameObject getNewGO;

    public Text getNewPriceRealMoneyGO;
    public Text getNewPriceCoinsGO;

    public Text textDescriptionGO;

    private int listObjCount;
    private int currListObjInCentre = -1;

    /// <summary>
    /// World units per second; one 6-unit step takes 6 / 20 = 0.3 s.
    /// </summary>
    private float listSpeed = 20;
    private float listSpeedFactor = 1;

    private int listStep = 6;

    private float maxScale = 1;
    private float minScale = 0.8f;

    /// <summary>
    /// Set in Start to (1 - 0.8) / 6, about 0.033 per unit, so an item 3 units off centre is drawn
    /// at 0.9 and one 6 or more off at 0.8.
    /// </summary>
    private float distScaleFactor;

    /// <summary>
    /// A dragged item counts as centred within 1.5 units of its slot.
    /// </summary>
    private float distToActivateNearListObject = 1.5f;

    /// <summary>
    /// borderLeft stays 0, so dragging stops at the first enemy.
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

    private Animator animator3d;

    private Vector3 startContPos;

    private string[] namesOfEnemieType = new string[] { "Dementor", "Venom", "Slasher", "Dementor + Venom", "Venom + Slasher", "Dementor + Slasher", "Coming Soon" };


    public void pressedListRight()
    {
        if (fingerListMode || listMode)
        {
            return;
        }

        // Hides the arrows, mark and purchase panel until the snap completes; moving by -listStep
        // centres the next higher index.
        currListObjInCentre = -1;

        btnLeftGO.SetActive(false);
        btnRightGO.SetActive(false);
        selectGO.SetActive(false);
        getNewGO.SetActive(false);

        listMode = true;

        startTimePos = Time.time;
        listObjContGOStartPos = listObjContGO.transform.localPosition;
        listObjContGOTargetPos = new Vector3(listObjContGO.transform.localPosition.x - listStep, listObjContGO.transform.localPosition.y, listObjContGO.transform.localPosition.z);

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
        getNewGO.SetActive(false);

        listMode = true;

        startTimePos = Time.time;
        listObjContGOStartPos = listObjContGO.transform.localPosition;
        listObjContGOTargetPos = new Vector3(listObjContGO.transform.localPosition.x + listStep, listObjContGO.transform.localPosition.y, listObjContGO.transform.localPosition.z);

        listSpeedFactor = listSpeed / Vector3.Distance(listObjContGOStartPos, listObjContGOTargetPos);
    }

    public void pressedStartFingerMove()
    {
        // Only the first call starts a drag; it stops any snap and records the starting pointer x.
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
        // A release within 30 / screenK pixels of the press is a tap. It proceeds only if an enemy
        // is centred and its unlock state is 1.
        if (Vector3.Distance(Input.mousePosition, startContPos) < 30 / GameSettings.Instance.screenK)
        {
            if (currListObjInCentre < 0)
            {
                return;
            }

            int isEnemieUnlock = GameSettings.Instance.getUnlockEnemies(currListObjInCentre);

            if(isEnemieUnlock == 1)
            {
                pressedNext();
            }
        }
    }

    private void Update()
    {
        if (listMode)
        {
            listObjContGO.transform.localPosition = Vector3.Lerp(listObjContGOStartPos, listObjContGOTargetPos, (Time.time - startTimePos) * listSpeedFactor);

            // The snap completes inside 0.1 units. Then the container is set exactly on the target
            // and the centred index is recovered: x = -12 gives RoundToInt(-2) * -1 = 2.
            if (Vector3.Distance(listObjContGO.transform.localPosition, listObjContGOTargetPos) < 0.1f)
            {
                listMode = false;
                listObjContGO.transform.localPosition = listObjContGOTargetPos;

                currListObjInCentre = Mathf.RoundToInt(listObjContGO.transform.localPosition.x / listStep) * -1;

                SoundManager.PlaySound(SoundNames.NONE_SELECT);
                InitListObjInCentre();
            }
        }

        if (fingerListMode)
        {
            currFingerPosX = Input.mousePosition.x;
            // Dividing by 100 turns scaled pixels into world units: a 300-pixel move with screenK
            // 1 shifts the list 3 units, half a step.
            deltaFingerPos = ((currFingerPosX - prevFingerPosX) * GameSettings.Instance.screenK) / 100;

            float newFirstBtnPosX = listObjContGO.transform.localPosition.x + deltaFingerPos;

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
                // Enemy i sits at the centre when the container is at -i * 6. Entering the
                // 1.5-unit window centres it once; leaving it blanks the description and hides
                // both panels.
                dist = Mathf.Abs(-1 * i * listStep - listObjContGO.transform.localPosition.x);

                if (dist < distToActivateNearListObject)
                {
                    if (i != currListObjInCentre)
                    {
                        currListObjInCentre = i;
                        SoundManager.PlaySound(SoundNames.NONE_SELECT);
                        InitListObjInCentre();
                    }
                }
                else
                {
                    if (i == currListObjInCentre)
                    {
                        currListObjInCentre = -1;
                        textDescriptionGO.text = " ";
                        selectGO.SetActive(false);
                        getNewGO.SetActive(false);
                    }
                }
            }
        }

        // Release ends the drag and snaps to the slot of the nearest item, whatever its index.
        if (Input.GetMouseButtonUp(0) && fingerListMode)
        {
            fingerListMode = false;

            float minimalDist = 1000;
            int minimalDistIndex = 0;

            for (int i = 0; i < listObjCount; i++)
            {
                float dist = Mathf.Abs(-1 * i * listStep - listObjContGO.transform.localPosition.x);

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

        // Rescales only on frames where the container moved; item x plus container x is the item's
        // offset from centre.
        if (Vector3.Distance(listObjContGO.transform.localPosition, listObjContGOPrevPos) != 0)
        {
            for (int i = 0; i < listObjCount; i++)
            {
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

        // The 3D objects live under MenuMain's containers, and the Animator on the outer one is
        // driven together with this panel's own Animator in show and hide.
        listObj3dGoContGO = MenuMain.Instance.listObj3dGoContGO;

        animator3d = listObj3dGoContGO.GetComponent<Animator>();

        listObj3dGoContINGO = MenuMain.Instance.listObj3dGoContINGO;

        // The clone is parented under MenuMain's inner container, not under this object, so
        // destoroyMe has to destroy it separately.
        listObj3dGO = Instantiate(listObj3dPrefab, listObj3dGoContINGO.transform);

        listObjGO = listObj3dGO.GetComponent<MenuSelectEnemies3dScript>().listObjGO;
        listObjContGO = listObj3dGO.GetComponent<MenuSelectEnemies3dScript>().listObjContGO;

		distScaleFactor = (maxScale - minScale) / listStep;

        listObjContGOPrevPos = listObjContGO.transform.localPosition;

        // The enemy-type enum sets the count, so the prefab's listObjGO needs at least that many
        // entries; borderRight is the container x that centres the last one.
        listObjCount = System.Enum.GetValues(typeof(GameSettings.GameStateEnemieType)).Length;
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
            listObjGO[i].transform.localPosition = new Vector3((i * listStep), 0, 0);
        }

        // Starting scales are set on all three axes.
        listObjGO[0].transform.localScale = new Vector3(maxScale, maxScale, maxScale);

        for (int i = 1; i < listObjCount; i++)
        {
            listObjGO[i].transform.localScale = new Vector3(minScale, minScale, minScale);
        }

        InitListObjInCentre();
    }

    public void destoroyMe()
    {
        // The instantiated 3D list is not a child of this object, so it is removed explicitly
        // before this object.
        Destroy(listObj3dGO);
        Destroy(gameObject);
    }

    private void InitListObjInCentre()
    {
        if (currListObjInCentre < 0)
        {
            return;
        }

        if (currListObjInCentre > listObjCount - 1)
        {
            return;
        }

        // The centred index maps through enemiesNameIndexInTextData to an entry in textData, then
        // to the string for the current language.
        textDescriptionGO.text = textData.textItems[GameSettings.Instance.enemiesNameIndexInTextData[currListObjInCentre]].textItems[MenuMain.Instance.getCurrLang()];

        int isEnemieUnlock = GameSettings.Instance.getUnlockEnemies(currListObjInCentre);

        if (isEnemieUnlock == 0)//1 - unlock 0 - lock 2 - comingsoon
        {
            // A locked enemy hides Next and the select mark and shows the purchase panel, with
            // both prices read for this index each time it is centred.
            selectGO.SetActive(false);
            getNewGO.SetActive(true);
            btnNextGO.SetActive(false);

            getNewPriceRealMoneyGO.text = InAppPurchaseManager.Instance.getpriceEnemiesRealMoney(currListObjInCentre);
            getNewPriceCoinsGO.text = InAppPurchaseManager.Instance.getpriceEnemiesCoins(currListObjInCentre);
        }
        else if(isEnemieUnlock == 1)
        {
            btnNextGO.SetActive(true);
            selectGO.SetActive(true);
            getNewGO.SetActive(false);

            selectMaySelectGO.SetActive(false);
            selectSelectedGO.SetActive(true);
        }
        else if (isEnemieUnlock == 2)
        {
            // Coming soon shows neither Next, the mark nor the purchase panel, so only the arrows
            // remain.
            btnNextGO.SetActive(false);
            selectGO.SetActive(false);
            getNewGO.SetActive(false);
        }

        if (currListObjInCentre == 0)
        {
            btnLeftGO.SetActive(false);
            btnRightGO.SetActive(true);
        }
        else if (currListObjInCentre == listObjCount - 1)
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
        InAppPurchaseManager.Instance.priceEnemieRealMoneyPurchase(currListObjInCentre);
    }

    public void pressedGetForCoins()
    {
        // When the coin purchase returns false, the get-coins menu opens; on true, nothing more
        // happens here.
        bool isComplete = InAppPurchaseManager.Instance.priceEnemieCoinsPurchase(currListObjInCentre);

        if (!isComplete)
        {
            MenuMain.Instance.showGetCoinsMenu();
        }
    }

    public void pressedNext()
    {
        // Needs a centred index; the Next button is shown only for an unlocked enemy, and the tap
        // path checks unlock state before calling.
        if (currListObjInCentre < 0)
        {
            return;
        }

        MenuMain.Instance.continueConfigGameInDifficukty(currListObjInCentre);
    }






    public void pressedBack()
    {
        MenuMain.Instance.backFromCheckEnemie();
    }



    public void show()
    {
		// Both Animators get the same intPar value, 1 to show and 2 to hide, so the UI panel and
		// the 3D list stay in step.
		animator.SetInteger("intPar", 1);
        animator3d.SetInteger("intPar", 1);
	}

    public void hide()
    {
		animator.SetInteger("intPar", 2);
        animator3d.SetInteger("intPar", 2);
	}

    private void OnEnable()
    {
        // Subscribed while enabled and removed in OnDisable with the same handler, so a disabled
        // panel ignores purchase completions.
        EventManager.StartListening(MyEventsNames.PURCHASE_COMPLETE_ENEMIE1, enemieUnlocked);
        EventManager.StartListening(MyEventsNames.PURCHASE_COMPLETE_ENEMIE2, enemieUnlocked);
        EventManager.StartListening(MyEventsNames.PURCHASE_COMPLETE_ENEMIE3, enemieUnlocked);
        EventManager.StartListening(MyEventsNames.PURCHASE_COMPLETE_ENEMIE4, enemieUnlocked);
        EventManager.StartListening(MyEventsNames.PURCHASE_COMPLETE_ENEMIE5, enemieUnlocked);
    }

    private void OnDisable()
    {
        EventManager.StopListening(MyEventsNames.PURCHASE_COMPLETE_ENEMIE1, enemieUnlocked);
        EventManager.StopListening(MyEventsNames.PURCHASE_COMPLETE_ENEMIE2, enemieUnlocked);
        EventManager.StopListening(MyEventsNames.PURCHASE_COMPLETE_ENEMIE3, enemieUnlocked);
        EventManager.StopListening(MyEventsNames.PURCHASE_COMPLETE_ENEMIE4, enemieUnlocked);
        EventManager.StopListening(MyEventsNames.PURCHASE_COMPLETE_ENEMIE5, enemieUnlocked);
    }

    /// <summary>
    /// Both arguments are ignored. The centred item's panel is rebuilt from the current unlock
    /// state, and nothing happens if no item is centred.
    /// </summary>
    public void enemieUnlocked(string _s, bool isHeroMadeEvent)
    {
        InitListObjInCentre();
    }
}
