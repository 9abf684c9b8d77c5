/*
 * Runs the in-game hint flow for one save slot. It loads and stores per-action completion flags,
 * and the action currently being hinted, in PlayerPrefs. On a hint press it decides whether to
 * show a hint for free, ask the player to spend one, or open the get-hints menu. Showing a hint
 * pauses the game, swaps the main camera for a hint camera, and steps through the frames a
 * HintsData asset stores for the current action, spawning item, indicator and panel prefabs from
 * Resources for each frame. initStatesOnCurrGameSlot must run before the other methods, since it
 * allocates the completion array and sets the slot used in every key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HintManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; later instances leave it unchanged.
    /// </summary>
    public static HintManager Instance;

    /// <summary>
    /// Both panel animators are driven by the integer parameter "intPar": 1 plays the show state
    /// and 2 plays the hide state.
    /// </summary>
    public Animator showHintPanelAnimator;
    public Animator askUseHintPanelAnimator;
    /// <summary>
    /// Labels of the ask panel, filled in hintPrecced with localized text from textData; the first
    /// one also gets the remaining hint count appended.
    /// </summary>
    public Text askUseHintPanelTextGO;
    public Text askUseHintPanelText1GO;

    //---------------------------------------------------------------------------------
    //                                                                    actions
    //---------------------------------------------------------------------------------

    public enum ActionEnum
    {
        /// <summary>
        /// Matches the -1 that currAction holds when no action is being hinted, and that
        /// completeAction ignores.
        /// </summary>
        none = -1,

        action0,
        action1,
        action2,
        action3,
        action4,
        action5,
        action6,
        action7,
        action8,
        action9,

        action10,
        action11,
        action12,
        action13,
        action14,
        action15,
        action16,
        action17,
        action18,
        action19,

        action20,
        action21,
        action22,
        action23,
        action24,
        action25,
        action26,
        action27,
        action28,
        action29,

        action30,
        action31,
        action32,
        action33,
        action34,
        action35,
        action36,
        action37,
        action38,
        action39,

        action40,
        action41,
        action42,
        action43,
        action44,
        action45,
        action46,
        action47,
    }

    /// <summary>
    /// One entry per puzzle step, in play order. Its Length sets actionCount, so each index here
    /// needs a matching entry in data.hintDataList before showHint can display it.
    /// </summary>
    [SerializeField]
    public static string[] actionList =
    {
        "0. Поднимаем матрас.",
        "1. Берем нож.  + noj1",
        "2. Режем хлеб. - noj1",
        "3. Берем ключ. + key1",
        "4. Открываем камеру(door1). -key1",
        "5. Смотрим подсказку на стене - открываем открываем Tumba_4->Tumba_4 _door2 (MiniGameThreeRichaga)",
        "6. Берем отвертку. + otvertka",
        "7. Используем отвертку. - otvertka в MimiGameSvechi (state - sunduk3_otv) ",
        "8. решаем миниигру MimiGameSvechi (state - sunduk3_otv) - открываем Sunduk_3",
        "9. Берем. + key2",

        "10. Используем key2. - key2  и - открываем shkaf1_antena",
        "11. Берем. + antena",
        "12. Решаем замок PanelPyatnashk3x3 (state - yashikPyatnashki_Tumba4_Door3  ) - открываем Tumba_4->Tumba_4 _door3",
        "13. Берем. + batareyka",
        "14. Используем батарейку. - batareyka в panelRotateLetters ",
        "15. Смотрим подсказку PanelWanted (Shkaf1_Pods_Wanted_Btn)  и Решаем миниигру panelRotateLetters (state - Tumba1_Door_Richag) - открываем Tumba1_Door",
        "16. Берем. + richagDoor2",
        "17. Открываем Camera2. - richagDoor2",
        "18. Берем дкталь2. + detal2",
        "19. Берем дкталь3 в PanelKniga2_Btn. + detal3",

        "20. Вставляем деталь 2 в замок - detal2",
        "21. Вставляем деталь 3 в замок - detal3",
        "22. Используем антенну - antena  tv_osnova_Btn",
        "23. Решаем замок Panel3Detals (state - Tumba_2_door2_gaechniuKluch  ) - открываем Tumba_2_door2_Active_Btn  - detal2      - detal3",
        "24. Берем гаечный ключ. + gaechniuKluch",

        "25. Скрутили кран. -gaechniuKluch  + kran",
        "26. Берем пустую кружку. + krujkaPust",
        "27. ставим кран - kran",
        "28. Набрали воду в кружку. - krujkaPust  + krujkaPoln",
        "29. тушим камин. - krujkaPoln",
        "30. Берем кулон1 у скелета. + kulon1",

        "31. Решаем  PanelTV (state - tvYashikState  ) - открываем tvYashik_Active_Btn",
        "32. Берем + kulon2",
        "33. Берем + key4  в Tumba_3_door4_Active_Btn",
        "34. Открываем дверь Door_12 - Skaf_2->Richag_Door12_Active_Btn -key4",

        "35. Решаем  PanelKulonRotate (state - Shkaf_Prohod2_State  ) - открываем Shkaf_Prohod2 - kulon1  - kulon2",
        "36. Берем + kirka",
        "37. Берем у скелета2 + detKrug",
        "38. ломаем проход киркой - kirka",
        "39. Решаем  PanelZamokCifri (state - sinduk5_detZvazda_State  ) - открываем Sunduk_5 ",
        "40. Берем + detZvezda",
        "41. Берем + fomka",
        "42. ломаем ящик Yashik_Fomka  - fomka",
        "43. Берем + detTreug",
        "44. Открываем Sunduk_1 + detKvadrat",

        "45. Решаем замок panelRotateMonets (state - sunduk2_key3  ) - открываем Sunduk2Krishka_Active_Btn ",
        "46. Берем + key3",
        "47. решаем финальный замок",
    };

    //---------------------------------------------------------------------------------



    public int currAction = -1;
    /// <summary>
    /// Copied from actionList.Length in initStatesOnCurrGameSlot.
    /// </summary>
    public int actionCount;
    /// <summary>
    /// Holds 1 when the action at that index is done and 0 otherwise, mirrored in PlayerPrefs for
    /// the current slot.
    /// </summary>
    public int[] isActionCompleteList;


    /// <summary>
    /// True from showHint until the close delay in hideShowHint has finished.
    /// </summary>
    public bool inHintState;

    public Camera hintCamera;
    public HintsData data;


    public GameObject backPanel;
    public GameObject indicatorContainer;
    public GameObject panelContainer;
    public GameObject itemContainer;

    /// <summary>
    /// Save slot whose number goes into every PlayerPrefs key written here.
    /// </summary>
    private int currGameSlot;

    /// <summary>
    /// Key prefixes; the slot and action index are appended as plain digits. For example, slot 2,
    /// action 5 gives "hintManagerActionCompleteInd25", and slot 2's current action is stored under
    /// "hintManagercurrAction2".
    /// </summary>
    private const string IS_ACTION_COMPLETE = "hintManagerActionCompleteInd";
    private const string CURR_ACTION = "hintManagercurrAction";

    public TextDataSO textData;


    /// <summary>
    /// Frame count for the current action and the index of the frame on screen, kept in range by
    /// hiding the arrow buttons at either end.
    /// </summary>
    private int hintFrameCount;
    private int currHintFrameInd;

    /// <summary>
    /// Instances spawned for the frame on screen; each frame change and each close destroys the
    /// item and panel instances before new ones appear.
    /// </summary>
    private GameObject itemPrefab;
    private GameObject itemGO;

    private GameObject indicatorPrefab;
    private GameObject[] indicatorGO;

    private GameObject panelPrefab;
    private GameObject panelGO;


    /// <summary>
    /// Arrow buttons and their images, shown only when a frame exists in that direction.
    /// </summary>
    public GameObject btnLeft;
    public GameObject btnRight;
    public GameObject imageLeft;
    public GameObject imageRight;



    private void Awake()
    {
        // Only the first instance claims the singleton; a second one stays alive but cannot be
        // reached through Instance.
        if (!Instance)
        {
            Instance = this;
        }
        else return;

    }

    // Start is called before the first frame update
    void Start()
    {

        // The hint camera stays off until beginShowHint turns it on.
        hintCamera.enabled = false;
        hintCamera.gameObject.SetActive(false);

    }

    private void showAskPanelAnim()
    {
        askUseHintPanelAnimator.SetInteger("intPar", 1);


    }


    private void hideAskPanelAnim()
    {
        askUseHintPanelAnimator.SetInteger("intPar", 2);

    }


    private void showUseHintPanelAnim()
    {
        showHintPanelAnimator.SetInteger("intPar", 1);
    }


    private void hideUseHintPanelAnim()
    {
        showHintPanelAnimator.SetInteger("intPar", 2);

    }



    /// <summary>
    /// Loads slot state. Absent keys count as incomplete, and a missing current-action key means no
    /// hint is in progress.
    /// </summary>
    public void initStatesOnCurrGameSlot(int _currGameSlot)
    {

        currGameSlot = _currGameSlot;
        // The array length follows actionList, so adding a step there extends what is saved and
        // checked.
        actionCount = actionList.Length;
        isActionCompleteList = new int[actionCount];

        for (int i = 0; i < actionCount; i++)
        {
            if (PlayerPrefs.HasKey(IS_ACTION_COMPLETE + currGameSlot.ToString() + i.ToString()))
            {
                isActionCompleteList[i] = PlayerPrefs.GetInt(IS_ACTION_COMPLETE + currGameSlot.ToString() + i.ToString());
            }
            else
            {
                isActionCompleteList[i] = 0;
            }
            Debug.Log("isActionCompleteList[i]-" + i + " " + isActionCompleteList[i]);
        }


        if (PlayerPrefs.HasKey(CURR_ACTION + currGameSlot.ToString()))
        {
            currAction = PlayerPrefs.GetInt(CURR_ACTION + currGameSlot.ToString());
        }
        else
        {
            currAction = -1;
        }

        Debug.Log("initStatesOnCurrGameSlot-" + currGameSlot + " " + currAction);


        // Hides the blocking back panel so the slot starts outside hint mode.
        backPanel.SetActive(false);

    }


    /// <summary>
    /// Removes every hint key for slotInd without touching in-memory state, so a slot loaded
    /// afterwards starts with all actions incomplete.
    /// </summary>
    public void deleteSlot(int slotInd)
    {

        Debug.Log("deleteSlot" + slotInd);

        for (int i = 0; i < actionList.Length; i++)
        {
            if (PlayerPrefs.HasKey(IS_ACTION_COMPLETE + slotInd.ToString() + i.ToString()))
            {
                PlayerPrefs.DeleteKey(IS_ACTION_COMPLETE + slotInd.ToString() + i.ToString());
            }

        }

        if (PlayerPrefs.HasKey(CURR_ACTION + slotInd.ToString()))
        {
            PlayerPrefs.DeleteKey(CURR_ACTION + slotInd.ToString());
        }

    }



    /// <summary>
    /// Marks one action done and persists it. A value of -1 is ignored, so callers can pass
    /// ActionEnum.none; any other value must be a valid index into isActionCompleteList.
    /// </summary>
    public void completeAction(int actionInd)
    {

        if (actionInd != -1)
        {
            isActionCompleteList[actionInd] = 1;
            PlayerPrefs.SetInt(IS_ACTION_COMPLETE + currGameSlot.ToString() + actionInd.ToString(), isActionCompleteList[actionInd]);
            // Finishing the hinted action frees currAction, so the next hint press picks the next
            // incomplete step and, without infinite hints, costs another hint.
            if (actionInd == currAction)
            {

                currAction = -1;
                PlayerPrefs.SetInt(CURR_ACTION + currGameSlot.ToString(), currAction);

            }
            PlayerPrefs.Save();

            // Analytics failures are caught and dropped so they cannot interrupt the method; the
            // completion was already saved above.
            try
            {
                UnityEngine.Analytics.AnalyticsEvent.Custom("Action_Complete", new Dictionary<string, object>()
                  {
                    { "action_id", actionInd }
                    });
            }
            catch (System.Exception)
            {

            }
        }


    }



    /// <summary>
    /// True only when every entry is nonzero; an empty list counts as complete.
    /// </summary>
    private bool isGameComplete()
    {
        bool isComplete = true;
        for (int i = 0; i < actionCount; i++)
        {
            if (isActionCompleteList[i] == 0)
            {
                isComplete = false;
                break;
            }
        }
        return isComplete;
    }

    /// <summary>
    /// Entry point for the hint button. The game is paused before branching; askUsePanelCloze and
    /// hideShowHint are the paths in this class that resume it.
    /// </summary>
    public void hintPrecced()
    {

        // Once every action is complete there is nothing to hint, so the press is ignored without
        // pausing.
        if (isGameComplete()) return;

        InventoryManager.Instance.pauseGame();

        // A hint already chosen and not yet completed is replayed without asking or charging
        // again.
        if (currAction != -1)
        {
            showHint();
        }
        else
        {
            // With infinite hints, the first incomplete action is chosen, saved as currAction and
            // shown at once. For example, if actions 0 to 3 are complete and 4 is not, currAction
            // becomes 4.
            if (PlayFabManager.Instance.infinityHints == 1)
            {
                for (int i = 0; i < actionCount; i++)
                {
                    if (isActionCompleteList[i] == 0)
                    {
                        currAction = i;
                        PlayerPrefs.SetInt(CURR_ACTION + currGameSlot.ToString(), currAction);
                        PlayerPrefs.Save();
                        break;
                    }

                }
                showHint();
            }
            else
            {

                // Otherwise the player is asked to spend one of the counted hints, or is sent to
                // the get-hints menu when none are left.
                if (PlayFabManager.Instance.hintsCount > 0)
                {

                    showAskUserHintPanel();
                    // Entries 3 and 4 of textData hold the prompt lines, picked by the current
                    // language index.
                    askUseHintPanelTextGO.text = textData.textItems[3].textItems[MenuMain.Instance.getCurrLang()] + PlayFabManager.Instance.hintsCount.ToString();

                    askUseHintPanelText1GO.text = textData.textItems[4].textItems[MenuMain.Instance.getCurrLang()];
                }
                else
                {
                    MenuMain.Instance.showGetHintsMenu(true);
                }
            }


        }



    }


    /// <summary>
    /// Clears leftovers from any earlier hint, enters hint mode, and starts the two-stage delay
    /// that first moves the camera and then shows frame 0. currAction must be a valid index into
    /// data.hintDataList.
    /// </summary>
    private void showHint()
    {
        showUseHintPanelAnim();

        Destroy(itemGO);
        Destroy(panelGO);

        foreach (Transform child in indicatorContainer.transform)
        {
            Destroy(child.gameObject);
        }



        inHintState = true;
        backPanel.SetActive(true);
        InventoryManager.Instance.hideToShowHintManager();

        hintFrameCount = data.hintDataList[currAction].hintItemData.Count;
        currHintFrameInd = 0;
        StartCoroutine(beginShowHint());

    }

    /// <summary>
    /// The half-second wait lets the panel's show animation run before the main camera is hidden
    /// and the hint camera is placed at the first frame's camera pose.
    /// </summary>
    private IEnumerator beginShowHint()
    {
        yield return new WaitForSeconds(0.5f);
        LocationScriptBasic.Instance.hideMainCamera();
        hintCamera.gameObject.SetActive(true);
        hintCamera.enabled = true;
        HintItemData itemData = data.hintDataList[currAction].hintItemData[currHintFrameInd];
        hintCamera.transform.position = data.cameraData[itemData.cameraInd].pos;
        hintCamera.transform.rotation = data.cameraData[itemData.cameraInd].rot;
        StartCoroutine(finishShowHint());
    }



    /// <summary>
    /// A second half-second wait passes before the frame's item, indicators and panel are spawned.
    /// </summary>
    private IEnumerator finishShowHint()
    {
        yield return new WaitForSeconds(0.5f);

        showHintFrame();

    }





    /// <summary>
    /// Builds the frame at currHintFrameInd: moves the hint camera to its pose from
    /// data.cameraData, updates the arrows and spawns the frame's prefabs.
    /// </summary>
    private void showHintFrame()
    {

        HintItemData itemData = data.hintDataList[currAction].hintItemData[currHintFrameInd];
        hintCamera.transform.position = data.cameraData[itemData.cameraInd].pos;
        hintCamera.transform.rotation = data.cameraData[itemData.cameraInd].rot;


        Destroy(itemGO);
        Destroy(panelGO);

        // The right arrow appears while a later frame exists. With 3 frames it shows at indexes 0
        // and 1 and hides at 2, while the left arrow shows at 1 and 2.
        if (hintFrameCount - 1 > currHintFrameInd)
        {
            btnRight.SetActive(true);
            imageRight.SetActive(true);
        }
        else
        {
            btnRight.SetActive(false);
            imageRight.SetActive(false);
        }

        if (currHintFrameInd > 0)
        {
            btnLeft.SetActive(true);
            imageLeft.SetActive(true);
        }
        else
        {
            btnLeft.SetActive(false);
            imageLeft.SetActive(false);
        }


        if (itemData.needUseItem)
        {
            // The prefab path is built from the item enum's numeric value, so item prefabs must be
            // named "item" plus that number under "InventoryItems".
            itemPrefab = Resources.Load("InventoryItems/item" + ((int)itemData.itemToUse)) as GameObject;

            itemGO = Instantiate(itemPrefab, itemContainer.transform);
            itemGO.transform.localPosition = new Vector3(0, 0, 0);

        }




        // Old indicators are removed before the new ones are loaded by name from "hints/".
        int indicatorCount = itemData.indicatorItem.Count;
        indicatorGO = new GameObject[indicatorCount];
        foreach (Transform child in indicatorContainer.transform)
        {
            Destroy(child.gameObject);
        }
        for (int i = 0; i < indicatorCount; i++)
        {
            indicatorPrefab = Resources.Load("hints/" + itemData.indicatorItem[i].indicatorName) as GameObject;

            indicatorGO[i] = Instantiate(indicatorPrefab, indicatorContainer.transform);
            // Position is set relative to the container, but rotation is set in world space.
            indicatorGO[i].transform.localPosition = itemData.indicatorItem[i].indicatorPos;
            indicatorGO[i].transform.rotation = itemData.indicatorItem[i].indicatprRot;

        }




        // Optional overlay panel for the frame, loaded by canvasPanelName from "hints/".
        if (itemData.needShowCanavsPanel)
        {
            panelPrefab = Resources.Load("hints/" + itemData.canvasPanelName) as GameObject;
            Destroy(panelGO);
            panelGO = Instantiate(panelPrefab, panelContainer.transform);


        }







    }


    /// <summary>
    /// The arrow handlers step the frame index without bounds checks; they rely on showHintFrame
    /// hiding the button at the first and last frame.
    /// </summary>
    public void btnLeftShowHintPressed()
    {
        currHintFrameInd--;
        showHintFrame();
        SoundManager.PlaySound(SoundNames.NONE_SELECT);
    }

    public void btnRightShowHintPressed()
    {
        currHintFrameInd++;
        showHintFrame();
        SoundManager.PlaySound(SoundNames.NONE_SELECT);
    }


    /// <summary>
    /// Starts the panel's hide animation and removes indicators at once, then restores the game
    /// after the delay in hideShowHint.
    /// </summary>
    public void showHintClozePressed()
    {
        hideUseHintPanelAnim();
        foreach (Transform child in indicatorContainer.transform)
        {
            Destroy(child.gameObject);
        }
        StartCoroutine(hideShowHint());

    }

    /// <summary>
    /// After the hide animation, resumes play, leaves hint mode, switches back to the main camera
    /// and destroys the frame's item and panel.
    /// </summary>
    private IEnumerator hideShowHint()
    {
        yield return new WaitForSeconds(0.5f);
        InventoryManager.Instance.resumeGame();
        inHintState = false;
        backPanel.SetActive(false);
        InventoryManager.Instance.showeOnHintManager();
        hintCamera.enabled = false;
        hintCamera.gameObject.SetActive(false);
        LocationScriptBasic.Instance.showMainCamera();


        Destroy(itemGO);
        Destroy(panelGO);

    }




    /// <summary>
    /// Confirms spending a hint. If no action is in progress, it picks and saves the first
    /// incomplete one, then decrements the hint count and shows the hint.
    /// </summary>
    public void askUsePanelYes()
    {
        if (currAction == -1)
        {


            for (int i = 0; i < actionCount; i++)
            {
                if (isActionCompleteList[i] == 0)
                {
                    currAction = i;
                    PlayerPrefs.SetInt(CURR_ACTION + currGameSlot.ToString(), currAction);
                    PlayerPrefs.Save();
                    break;
                }
            }
        }

        PlayFabManager.Instance.decHints();
        hideAskPanelAnim();
        showHint();

    }

    /// <summary>
    /// Declines the hint: resumes the game paused by hintPrecced and restores the inventory UI
    /// hidden by showAskUserHintPanel.
    /// </summary>
    public void askUsePanelCloze()
    {

        InventoryManager.Instance.resumeGame();
        hideAskPanelAnim();
        InventoryManager.Instance.showeOnHintManager();

    }



    public void showAskUserHintPanel()
    {
        showAskPanelAnim();
        InventoryManager.Instance.hideToShowHintManager();
    }


}
