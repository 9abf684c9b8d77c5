/*
 * Runs the shop as a 3D carousel of purchasable enemies, using the zone menu's slide, snap and
 * scale scheme in smaller units. Start builds one ShopItem with prices for each enemy type except
 * the first and last, instantiates the 3D prefab under MenuMain's shop container, and reads the
 * items and container from the prefab's MenuShop3dScript. Update moves the container by tween or
 * drag and rescales the items. When an item settles at the centre, InitListObjInCentre shows its
 * description, its buy panel or activated marker, and the arrow buttons. Enemy purchase events
 * re-run that refresh.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

/// <summary>
/// Pairs an item category with an index within that category; this menu creates and handles only
/// category 1, enemies.
/// </summary>
public class ShopItem
{
    public int type;
    public int ind;

    public ShopItem(int _type, int _ind)
    {
        type = _type;
        ind = _ind;
    }
}

public class MenuShopScript : MonoBehaviour
{
    public TextDataSO textData;

    private int listObjCount;
    private float distScaleFactor;
    private int currListObjInCentre = -1;
    /// <summary>
    /// Tween speed in local units per second; one step of 6 gives listSpeedFactor 20 / 6 ≈ 3.33,
    /// about 0.3 s per move.
    /// </summary>
    private float listSpeed = 20f;
    private float listSpeedFactor = 1f;
    private int listStep = 6;
    private float borderLeft;
    private float borderRight;
    private float maxScale = 1f;
    private float minScale = 0.8f;
    private bool listMode = false;
    /// <summary>
    /// During a drag, an item counts as centred within 1.5 units of its centring position.
    /// </summary>
    private float distToActivateNearListObject = 1.5f;

    /// <summary>
    /// Both are taken from the instantiated 3D prefab in Start, so nothing that uses them may run
    /// before Start.
    /// </summary>
    private GameObject[] listObjGO;
    private GameObject listObjContGO;

    public GameObject listObj3dPrefab;
    private GameObject listObj3dGO;

    private GameObject listObj3dGoContGO;
    private GameObject listObj3dGoContINGO;


    public GameObject btnLeftGO;
    public GameObject btnRightGO;
    public GameObject activatedGO;
    public GameObject getNewGO;
    public Text getNewPriceRealMoneyGO;
    public Text getNewPriceCoinsGO;
    public Text textDescriptionGO;

    /// <summary>
    /// Price strings and ShopItem entries are indexed by list position, which is one less than the
    /// enemy type index.
    /// </summary>
    private List<string> priceRealMoney = new List<string>();
    private List<string> priceCoins = new List<string>();

    private List<ShopItem> itemType = new List<ShopItem>();

    private string[] namesOfSellItems =
        {
        "Venom",
        "Slasher",
        "Dementor + Venom",
        "Venom + Slasher",
        "Dementor + Slasher"
    };

    /// <summary>
    /// Text indexes of the item descriptions by list position; every item in the list needs an
    /// entry here.
    /// </summary>
    public int[] nameIndexInTextData =
    {
        50, //Venom
        51, //Slasher
        52, //Dementor + Venom
        53, //Venom + Slasher
        54};//Dementor + Slasher

    private bool fingerListMode = false;

    private float prevFingerPosX;
    private float currFingerPosX;
    private float deltaFingerPos;

    private Vector3 listObjContGOPrevPos;
    private Vector3 listObjContGOStartPos;
    private Vector3 listObjContGOTargetPos;
    private float startTimePos;

    private Animator animator;
    private Animator animator3d;

    public void pressedListRight()
    {
        if ((fingerListMode) || (listMode))
        {
            return;
        }
        currListObjInCentre = -1;
        btnLeftGO.SetActive(false);
        btnRightGO.SetActive(false);
        activatedGO.SetActive(false);
        getNewGO.SetActive(false);
        listMode = true;
        startTimePos = Time.time;
        listObjContGOStartPos = listObjContGO.transform.localPosition;
        listObjContGOTargetPos = new Vector3(listObjContGO.transform.localPosition.x - listStep,
            listObjContGO.transform.localPosition.y, listObjContGO.transform.localPosition.z);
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
        activatedGO.SetActive(false);
        getNewGO.SetActive(false);
        listMode = true;
        startTimePos = Time.time;
        listObjContGOStartPos = listObjContGO.transform.localPosition;
        listObjContGOTargetPos = new Vector3(listObjContGO.transform.localPosition.x + listStep,
            listObjContGO.transform.localPosition.y, listObjContGO.transform.localPosition.z);
        listSpeedFactor = listSpeed / Vector3.Distance(listObjContGOStartPos, listObjContGOTargetPos);
    }


    public void pressedStartFingerMove()
    {
        if (fingerListMode == false)
        {
            fingerListMode = true;
            listMode = false;
            prevFingerPosX = Input.mousePosition.x;
        }
    }

    void Update()
    {
        if (listMode)
        {
            listObjContGO.transform.localPosition = Vector3.Lerp(listObjContGOStartPos,
            listObjContGOTargetPos,
            (Time.time - startTimePos) * listSpeedFactor);

            // The snap threshold is 0.1 because the list works in small 3D units.
            if (Vector3.Distance(listObjContGO.transform.localPosition, listObjContGOTargetPos) < 0.1f)
            {
                listMode = false;
                listObjContGO.transform.localPosition = listObjContGOTargetPos;
                // A container x of -12 gives RoundToInt(-2) * -1 = 2.
                currListObjInCentre = Mathf.RoundToInt(listObjContGO.transform.localPosition.x / listStep) * -1;
                Debug.Log("currListObjInCentre " + currListObjInCentre.ToString());
                SoundManager.PlaySound(SoundNames.NONE_SELECT);
                InitListObjInCentre();
            }

        }

        if (fingerListMode)
        {
            currFingerPosX = Input.mousePosition.x;
            // Pixels times screenK are divided by 100 to map finger movement into the small 3D
            // units.
            deltaFingerPos = (currFingerPosX - prevFingerPosX) * GameSettings.Instance.screenK / 100f;
            float newContPositionX = listObjContGO.transform.localPosition.x + deltaFingerPos;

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

            prevFingerPosX = currFingerPosX;

            float tempDist;
            for (int i = 0; i < listObjCount; i++)
            {
                // With the container at -5, item 1's centring position -6 is 1 away, inside 1.5,
                // so item 1 becomes centred.
                tempDist = Mathf.Abs(-1 * i * listStep - listObjContGO.transform.localPosition.x);
                if (tempDist < distToActivateNearListObject)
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
                        // Leaving the window also blanks the description.
                        textDescriptionGO.text = " ";
                        activatedGO.SetActive(false);
                        getNewGO.SetActive(false);
                    }
                }
            }
        }

        // On release, the nearest item is targeted with the same tween the arrow buttons use.
        if ((Input.GetMouseButtonUp(0)) && (fingerListMode))
        {
            fingerListMode = false;

            float tempDist;
            float minDist = 1000;
            int minDistInd = 0;
            for (int i = 0; i < listObjCount; i++)
            {
                tempDist = Mathf.Abs(-1 * i * listStep - listObjContGO.transform.localPosition.x);
                if (tempDist < minDist)
                {
                    minDist = tempDist;
                    minDistInd = i;
                }
            }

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
                float tempPos = Mathf.Abs(listObjGO[i].transform.localPosition.x + listObjContGO.transform.localPosition.x);
                // Scale drops (1 - 0.8) / 6 ≈ 0.033 per unit of offset: an item 3 units away is
                // drawn at 0.9, and at 6 or more units at 0.8.
                float tempScale = maxScale - (tempPos * distScaleFactor);
                if (tempScale < minScale)
                {
                    tempScale = minScale;
                }

                // Scaled evenly on all three axes because the items are 3D.
                listObjGO[i].transform.localScale = new Vector3(tempScale, tempScale, tempScale);
            }
        }

        // Must run after every movement in this frame, so the next frame's moved check is correct.
        listObjContGOPrevPos = listObjContGO.transform.localPosition;
    }

    void Start()
    {
        animator = gameObject.GetComponent<Animator>();
        int enemiesCount = System.Enum.GetValues(typeof(GameSettings.GameStateEnemieType)).Length;
        listObjCount = 0;
        // Skips the first and last enemy types; with seven enum values, types 1 to 5 go to list
        // positions 0 to 4.
        for (int i = 1; i < (enemiesCount - 1); i++)
        {
            // Prices are captured as strings once, here, and reused whenever an item is centred.
            priceRealMoney.Add(InAppPurchaseManager.Instance.getpriceEnemiesRealMoney(i).ToString());
            priceCoins.Add(InAppPurchaseManager.Instance.getpriceEnemiesCoins(i).ToString());
            itemType.Add(new ShopItem(1, i));
            listObjCount++;
        }

        // The 3D objects live under containers held by MenuMain; show and hide drive the outer
        // container's Animator together with this menu's.
        listObj3dGoContGO = MenuMain.Instance.Shop3dGoContGO;
        animator3d = listObj3dGoContGO.GetComponent<Animator>();
        listObj3dGoContINGO = MenuMain.Instance.Shop3dGoContINGO;
        // The prefab instance must exist before listObjGO and listObjContGO are read from its
        // MenuShop3dScript.
        listObj3dGO = Instantiate(listObj3dPrefab, listObj3dGoContINGO.transform);
        listObjGO = listObj3dGO.GetComponent<MenuShop3dScript>().listObjGO;
        listObjContGO = listObj3dGO.GetComponent<MenuShop3dScript>().listObjContGO;

        distScaleFactor = (maxScale - minScale) / (listStep);

        listObjContGOPrevPos = listObjContGO.transform.localPosition;

        // Requires listObjCount from the loop above; five items give -(5 - 1) * 6 = -24.
        borderRight = (listObjCount - 1) * listStep * -1;
        Debug.Log("borderRight " + borderRight);

        btnLeftGO.SetActive(false);
        btnRightGO.SetActive(true);

        activatedGO.SetActive(false);
        getNewGO.SetActive(false);

        currListObjInCentre = 0;

        listObjContGO.transform.localPosition = new Vector3(0, 0, 0);

        // Items sit at 0, 6, 12 and so on, so a container x of -i * 6 centres item i.
        for (int i = 0; i < listObjCount; i++)
        {
            listObjGO[i].transform.localPosition = new Vector3(i * listStep, 0, 0);
        }

        listObjGO[0].transform.localScale = new Vector3(maxScale, maxScale, maxScale);
        for (int i = 1; i < listObjCount; i++)
        {
            listObjGO[i].transform.localScale = new Vector3(minScale, minScale, minScale);
        }

        InitListObjInCentre();

    }

    public void destoroyMe()
    {
        // The 3D instance is parented under MenuMain's container, not this object, so it is
        // destroyed separately.
        Destroy(listObj3dGO);
        Destroy(gameObject);
    }

    private void InitListObjInCentre()
    {
        if (currListObjInCentre < 0)
        {
            return;
        }
        if (currListObjInCentre > (listObjCount - 1))
        {
            return;
        }
        // The description is looked up through nameIndexInTextData at the centred list position,
        // in the current language.
        textDescriptionGO.text = textData.textItems[nameIndexInTextData[currListObjInCentre]].textItems[MenuMain.Instance.getCurrLang()];

        // The unlock state stays 0 for categories other than 1, which would show the buy panel.
        int unlockEnemie = 0;
        if (itemType[currListObjInCentre].type == 1)
        {
            unlockEnemie = GameSettings.Instance.getUnlockEnemies(itemType[currListObjInCentre].ind);
        }
        // State 0 shows the buy panel with the stored prices and state 1 the activated marker;
        // other values leave both panels as they were.
        if (unlockEnemie == 0)
        {
            //может купить
            activatedGO.SetActive(false);
            getNewGO.SetActive(true);
            getNewPriceRealMoneyGO.text = priceRealMoney[currListObjInCentre];
            getNewPriceCoinsGO.text = priceCoins[currListObjInCentre];
        }
        else if (unlockEnemie == 1)
        {
            //купил
            getNewGO.SetActive(false);
            activatedGO.SetActive(true);
        }

        if (currListObjInCentre == 0)
        {
            btnLeftGO.SetActive(false);
            btnRightGO.SetActive(true);
        }
        else if (currListObjInCentre == (listObjCount - 1))
        {
            Debug.Log("1");
            btnLeftGO.SetActive(true);
            btnRightGO.SetActive(false);
        }
        else
        {
            Debug.Log("2");
            btnLeftGO.SetActive(true);
            btnRightGO.SetActive(true);
        }
    }


    public void pressedGtForRealMoney()
    {
        // The purchase uses the enemy type index stored in ShopItem, not the list position.
        if (itemType[currListObjInCentre].type == 1)
        {
            InAppPurchaseManager.Instance.priceEnemieRealMoneyPurchase(itemType[currListObjInCentre].ind);
        }
    }

    public void pressedGetForCoins()
    {
        // off starts true, so only a coin purchase that returns false opens the top-up menu.
        bool off = true;
        if (itemType[currListObjInCentre].type == 1)
        {
            off = InAppPurchaseManager.Instance.priceEnemieCoinsPurchase(itemType[currListObjInCentre].ind);
        }
        if (off == false)//откроем меню пополнения монет
        {
            MenuMain.Instance.showGetCoinsMenu();
        }
    }


    public void pressedBack()
    {
        MenuMain.Instance.backFromShopMenu();
    }

    public void show()
    {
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
        // All five enemy purchase events share one handler.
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

    public void enemieUnlocked(string _s, bool isHeroMadeEvent)
    {
        // Re-reads the unlock state of whichever item is centred, whichever event arrived.
        InitListObjInCentre();
    }
}
