/*
 * Shows three save slots, each with either a new-game panel or a load panel filled with the saved
 * difficulty, zone, enemy and kill count, and keeps the player's lives display current while
 * visible. show redraws the slots and opens the panel; hide closes it. isActive gates the continue
 * and close actions between those calls. Deleting goes through a confirmation dialog:
 * pressedDeleteSlot remembers the slot, and pressedSureYes deletes it and redraws.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuSetSlotScript : MonoBehaviour
{
    public TextDataSO textData;

    public GameObject[] panelNewGameGO;
    public GameObject[] panelLoadGameGO;
    public Text[] TextDifficulty;
    public Text[] TextZone;
    public Text[] TextEnenie;
    public Text[] TextKillEnemiesCount;
    public Text[] TextSaveTittle;
    private Animator animator;
    public Animator animatorYouSure;

    public GameObject[] deleteZoneBtnGO;

    /// <summary>
    /// isShow drives the lives display in Update. isActive is cleared on hide or after a continue
    /// succeeds, which blocks further continue and close presses.
    /// </summary>
    bool isShow = false;
    bool isActive = false;

    /// <summary>
    /// Slot waiting for confirmation, or -1 when none is pending.
    /// </summary>
    private int slotIndToDelete = -1;

    public Text livesCountText;
    public GameObject infinityLivesIMageGO;
    public Text timeToAddLives;

    void Start()
    {

        initSlots();
        animator = gameObject.GetComponent<Animator>();
    }

    void Update()
    {
        if (isShow)
        {
            // With infinite lives, the counter and timer are hidden and the infinity image is
            // shown instead.
            if (PlayFabManager.Instance.infinityLives == 1)
            {
                livesCountText.gameObject.SetActive(false);
                timeToAddLives.gameObject.SetActive(false);
                infinityLivesIMageGO.SetActive(true);
            }
            else
            {
                livesCountText.gameObject.SetActive(true);
                timeToAddLives.gameObject.SetActive(true);
                infinityLivesIMageGO.SetActive(false);

                livesCountText.text = PlayFabManager.Instance.livesCount.ToString();
                // The countdown appears only while waitLives is 1; otherwise the timer text is
                // cleared.
                if (PlayFabManager.Instance.waitLives == 1)
                {
                    timeToAddLives.text = PlayFabManager.Instance.timeToAddLive.ToString();
                }
                else
                {
                    timeToAddLives.text = string.Empty;
                }
            }
        }
    }


    public void show()
    {
        initSlots();
        animator.SetInteger("intPar", 1);
        isShow = true;
        isActive = true;
    }

    public void hide()
    {
        animator.SetInteger("intPar", 2);
        isShow = false;
        isActive = false;
    }


    private void initSlots()
    {
        // The slot count is fixed at three, so every slot array here needs at least three entries.
        for (int i = 0; i < 3; i++)
        {
            // The title is text item 18 in the current language followed by the 1-based slot
            // number.
            TextSaveTittle[i].text = textData.textItems[18].textItems[MenuMain.Instance.getCurrLang()] + " " + (i + 1).ToString(); ;

            SaveSlotState ss = GameSettings.Instance.getSaveSlot(i);
            // isEmpty 0 shows the new-game panel with no delete button; any other value shows the
            // load panel.
            if (ss.isEmpty == 0)
            {
                //слот пустой
                panelNewGameGO[i].SetActive(true);
                panelLoadGameGO[i].SetActive(false);
                deleteZoneBtnGO[i].SetActive(false);
            }
            else
            {
                //в слоте есть сохранения
                panelNewGameGO[i].SetActive(false);
                panelLoadGameGO[i].SetActive(true);
                deleteZoneBtnGO[i].SetActive(true);

                int tempDif = ss.difficulty;
                // Difficulties 0 to 4 map to text items 12 to 16; any other value leaves the
                // previous text in place.
                if (tempDif == 0)
                {
                    TextDifficulty[i].text = textData.textItems[12].textItems[MenuMain.Instance.getCurrLang()];
                }
                else if (tempDif == 1)
                {
                    TextDifficulty[i].text = textData.textItems[13].textItems[MenuMain.Instance.getCurrLang()];
                }
                else if (tempDif == 2)
                {
                    TextDifficulty[i].text = textData.textItems[14].textItems[MenuMain.Instance.getCurrLang()];
                }
                else if (tempDif == 3)
                {
                    TextDifficulty[i].text = textData.textItems[15].textItems[MenuMain.Instance.getCurrLang()];
                }
                else if (tempDif == 4)
                {
                    TextDifficulty[i].text = textData.textItems[16].textItems[MenuMain.Instance.getCurrLang()];
                }

                // The zone text is set only for zone index 0.
                if (ss.zoneInd == 0)
                {
                    TextZone[i].text = textData.textItems[19].textItems[MenuMain.Instance.getCurrLang()];
                }

                // The enemy name's text index comes from GameSettings' table, keyed by the saved
                // enemy type.
                TextEnenie[i].text = textData.textItems[GameSettings.Instance.enemiesNameIndexInTextData[ss.enemieType]].textItems[MenuMain.Instance.getCurrLang()];

                TextKillEnemiesCount[i].text = textData.textItems[20].textItems[MenuMain.Instance.getCurrLang()] + " - " + ss.enemieKillCount.ToString();
            }
        }
    }

    public void pressedDeleteSlot(int slotInd)
    {
        slotIndToDelete = slotInd;

        animatorYouSure.SetInteger("intPar", 1);

    }

    public void pressedSureYes()
    {
        // The dialog closes first, so it closes even when no slot is pending.
        animatorYouSure.SetInteger("intPar", 2);

        if (slotIndToDelete == -1)
        {
            return;
        }

        SaveSlotState ss = GameSettings.Instance.getSaveSlot(slotIndToDelete);
        // The slot is read again and deleted only when isEmpty is 1, the value for which the load
        // panel is shown. The panels are then redrawn.
        if (ss.isEmpty == 1)
        {
            MenuMain.Instance.deleteSaveSlot(slotIndToDelete);
            initSlots();
        }
        // Clearing the index makes a later Yes without a new delete request do nothing.
        slotIndToDelete = -1;
    }

    public void pressedSureNo()
    {
        // Only closes the dialog; slotIndToDelete keeps its value until the next delete press or a
        // Yes.
        animatorYouSure.SetInteger("intPar", 2);
    }

    public void pressedStartConfigGame(int slotInd)
    {
        MenuMain.Instance.startConfigNewGameInSlot(slotInd);
    }

    public void pressedContinueGame(int slotInd)
    {
        if (isActive == false)
        {
            return;
        }
        // isActive drops only when the continue is accepted, so a rejected attempt leaves the menu
        // usable.
        if (MenuMain.Instance.continueGameInSlot(slotInd))
        {
            isActive = false;
        }
    }

    public void pressedClozePanel()
    {
        if (isActive == false)
        {
            return;
        }

        MenuMain.Instance.backFromCheckSlot();
    }

}
