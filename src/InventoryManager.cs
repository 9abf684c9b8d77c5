/*
 * Keeps the inventory of the current save slot and drives the in-game HUD panels. Each cell's item
 * number and count live in cellState and itemAmount and are mirrored to PlayerPrefs.
 * initStatesOnCurrGameSlot must run before adding, removing or selecting, because it sizes those
 * arrays. Each occupied cell has an icon instance tracked in itemsInPanelAr, and pressing a cell
 * puts its item into the hand display. The remaining methods switch animator states, joystick
 * activity and HUD transparency for the game, cell panel and ballista views.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryManager : MonoBehaviour
{
    public static InventoryManager Instance;
    public bool isPaused;

	public GameObject itemAnimContainer;
	public GameObject itemInPanelContainer;

	/// <summary>
	/// Indexed by item number rather than by cell. Start sizes it to the enum count plus one
	/// because item numbers start at 1.
	/// </summary>
	public GameObject[] itemsInPanelAr;

	private int cellCount;
	public GameObject[] cellGO;
	/// <summary>
	/// Item number per cell, with 0 for an empty cell.
	/// </summary>
	private int[] cellState;
	private int[] itemAmount;

	/// <summary>
	/// -1 means no cell is selected.
	/// </summary>
	private int cellSelectedInd = -1;

	/// <summary>
	/// 0 means nothing is held.
	/// </summary>
	public int inHandItemInd;
	public GameObject inHandGO;
	public GameObject joystickGO;

	/// <summary>
	/// Grows with each pickup and is passed to the pickup animation, so every animation uses its
	/// own tween keys.
	/// </summary>
	private int itemAddedInd;

	private int currGameSlot;

	public GameObject getHintsGo;
	public GameObject getHintsBtnGo;
	public GameObject sensitivitySliderGO;

	public Animator gameControlAnimator;
	public Animator cellPanelAnimator;
	public Animator balistaControlAnimator;
	public Text arrowCountText;

	/// <summary>
	/// While true, Update rewrites the arrow count text every frame.
	/// </summary>
	private bool inBalistaControl;

	public Text gameHeaderTextGO;
	public TextDataSO textData;

	public GameObject sitUpGO;
	public GameObject sitUpBtn;
	public GameObject hintBtnGo;
	public GameObject hintBtnSkinContGo;
	public GameObject downBtnSkinGO, upBtnSkinGO;

	public GameObject sitHudGo, upHudGo, hintFonHudGo, inHandFonHudGo, stickBackHugGo, stickHandleHugGo;
	public Text itemAmountHudGo;

	/// <summary>
	/// The first instance to wake becomes Instance; later ones leave it unchanged.
	/// </summary>
	private void Awake()
	{
		// singleton
		if (Instance)
		{
			return;
		}

		Instance = this;
	}

	void Update()
	{
		

		if (inBalistaControl)
		{
			arrowCountText.text = PlayFabManager.Instance.arrowCount.ToString();
		}
	}

	public void pauseGame()
	{
		isPaused = true;
		EventManager.TriggerEvent(MyEventsNames.PAUSE_GAME, false);

	}

	public void resumeGame()
	{
		isPaused = false;
		EventManager.TriggerEvent(MyEventsNames.RESUME_GAME, false);
	}

	void Start ()
	{
		int itemsCount = System.Enum.GetValues(typeof(Items.gameItems)).Length;
		itemsInPanelAr = new GameObject[itemsCount + 1];

		inHandGO.GetComponent<InvInHandScript>().setItemImage(0);
		inHandGO.GetComponent<InvInHandScript>().setAmount(0);

		totalHide();
		showDownBtn();

		setAlphaHud(GameSettings.Instance.getAlphaHud());

	}

	public void initStatesOnCurrGameSlot(int _currGameSlot)
	{
		Debug.Log("INITInventory");

		// Icons from the previously loaded slot are destroyed before the arrays are rebuilt.
		removeAllItemsSkinsFromInventory();

		currGameSlot = _currGameSlot;

		cellCount = cellGO.Length;

		cellState = new int[cellCount];
		itemAmount = new int[cellCount];

		for (int i = 0; i < cellCount; i++)
		{
			// Keys join name, slot and cell with no separator, so slot 2, cell 3 reads
			// "cellState23". A cell without a saved state starts empty with count 0.
			if (PlayerPrefs.HasKey("cellState" + currGameSlot + i))
			{
				cellState[i] = PlayerPrefs.GetInt("cellState" + currGameSlot + i);

				int _itemAm=PlayerPrefs.GetInt("itemAmount" + currGameSlot + i);
				itemAmount[i] = _itemAm;
				cellGO[i].GetComponent<cellScript>().setAmount(_itemAm);
			}
			else
			{
				cellState[i] = 0;
				itemAmount[i] = 0;
				cellGO[i].GetComponent<cellScript>().setAmount(0);
			}

			Debug.Log("cellState[i] " + i + " "+cellState[i]);
		}

		//setInPanel items
		for (int i = 0; i < cellCount; i++)
		{
			// Each saved item gets an icon placed at its cell's position and recorded by item
			// number. removeItemFromInventory and removeAllItemsSkinsFromInventory destroy icons
			// through that record.
			if (cellState[i] != 0)
			{
				GameObject itemPrefab = Resources.Load("InventoryItems/item"+cellState[i]) as GameObject;
				GameObject itemIC = Instantiate(itemPrefab, itemInPanelContainer.transform);
				itemIC.name = "itemIncell" + cellState[i];
				itemIC.transform.position = cellGO[i].transform.position;
				itemsInPanelAr[cellState[i]] = itemIC;
				
			}

		}

		// A selection left from the previous slot is cleared, so the hand shows nothing and that
		// cell returns to state 2.
		if (cellSelectedInd != -1)
		{
			inHandItemInd = 0;
			inHandGO.GetComponent<InvInHandScript>().setItemImage(0);
			inHandGO.GetComponent<InvInHandScript>().setAmount(0);
			cellGO[cellSelectedInd].GetComponent<cellScript>().setState(2);
			cellSelectedInd = -1;
		}
	}



	/// <summary>
	/// First looks for a cell that already holds the item and raises its count. Only if none exists
	/// does it take the first empty cell. With no match and no empty cell, nothing is stored.
	/// </summary>
	public void addItemToInventory(int _itemInd)
	{

		bool isAdded = false;

		for (int i = 0; i < cellCount; i++)
		{
			if (cellState[i] == _itemInd)
			{
				

				itemAmount[i]++;

				PlayerPrefs.SetInt("itemAmount" + currGameSlot + i, itemAmount[i]);
				PlayerPrefs.Save();

				cellGO[i].GetComponent<cellScript>().setAmount(itemAmount[i]);
				isAdded = true;

                GameObject itemPrefabAnim = Resources.Load("InventoryItems/item" + _itemInd) as GameObject;
                GameObject itemICAnim = Instantiate(itemPrefabAnim, itemAnimContainer.transform);
                // The pickup animation starts at the pointer, flies to this object, then to the
                // hand display.
                itemICAnim.transform.position = Input.mousePosition;
                itemICAnim.AddComponent<ItenAnimOnTakeScript>().takeAnim(this.gameObject.transform.position, inHandGO.transform.position, itemAddedInd);
                itemAddedInd++;

                // If the item is the one in hand, the hand counter is refreshed as well.
                if (cellState[i] == inHandItemInd)
				{
					inHandGO.GetComponent<InvInHandScript>().setAmount(itemAmount[i]);
				}
				break;
			}

	
		}

		if (isAdded)
		{
			
			return;
		}

		for (int i = 0; i < cellCount; i++)
		{
			if (cellState[i] == 0)
			{
				// A new cell saves both its item number and its count, so initStatesOnCurrGameSlot
				// can restore it.
				cellState[i] = _itemInd;
				PlayerPrefs.SetInt("cellState"+currGameSlot + i, cellState[i]);

				itemAmount[i]++;
				PlayerPrefs.SetInt("itemAmount" + currGameSlot + i, itemAmount[i]);
				cellGO[i].GetComponent<cellScript>().setAmount(itemAmount[i]);

				
				PlayerPrefs.Save();


                GameObject itemPrefabAnim = Resources.Load("InventoryItems/item" + _itemInd) as GameObject;
                GameObject itemICAnim = Instantiate(itemPrefabAnim, itemAnimContainer.transform);
                itemICAnim.transform.position = Input.mousePosition;
                itemICAnim.AddComponent<ItenAnimOnTakeScript>().takeAnim(this.gameObject.transform.position, inHandGO.transform.position, itemAddedInd);
                itemAddedInd++;

				// A second instance of the same prefab becomes the cell icon; the first one is the
				// animation.
				GameObject itemIC=Instantiate(itemPrefabAnim, itemInPanelContainer.transform);
				itemIC.name = "itemIncell" + _itemInd;
				itemIC.transform.position = cellGO[i].transform.position;
				itemsInPanelAr[_itemInd] = itemIC;
				break;

			}
		}

	

	}

	/// <summary>
	/// Only the first cell holding the item is changed. For arrows the count kept in PlayFabManager
	/// is decremented first, even when no cell holds arrows.
	/// </summary>
	public void removeItemFromInventory(int _itemInd)
	{

		if (_itemInd == (int)Items.gameItems.arrow)
		{
			PlayFabManager.Instance.decArrow();
		}

		for (int i = 0; i < cellCount; i++)
		{
			if (cellState[i] == _itemInd)
			{


				itemAmount[i]--;

				PlayerPrefs.SetInt("itemAmount" + currGameSlot + i, itemAmount[i]);


				cellGO[i].GetComponent<cellScript>().setAmount(itemAmount[i]);

				inHandGO.GetComponent<InvInHandScript>().setAmount(itemAmount[i]);

				// Reaching zero empties the cell, destroys its icon and clears the hand and the
				// selection.
				if (itemAmount[i] == 0)
				{
					cellState[i] = 0;
					Destroy(itemsInPanelAr[_itemInd]);

					PlayerPrefs.SetInt("cellState" + currGameSlot + i, cellState[i]);

					inHandItemInd = 0;
					inHandGO.GetComponent<InvInHandScript>().setItemImage(0);
					cellGO[i].GetComponent<cellScript>().setState(2);
					cellSelectedInd = -1;
					
				}

				PlayerPrefs.Save();

				return;
				
			}
		}

	}

	private void removeAllItemsSkinsFromInventory()
	{
		for (int i = 0; i < itemsInPanelAr.Length; i++)
		{
			if (itemsInPanelAr[i] != null)
			{
				Destroy(itemsInPanelAr[i]);
			}

		}
	}

	/// <summary>
	/// Removes only the saved keys of the given slot. The arrays in memory are left untouched.
	/// </summary>
	public void deleteSlot(int slotInd)
	{
		for (int i=0; i < cellGO.Length;i++)
		{
			if (PlayerPrefs.HasKey("cellState" + slotInd + i))
			{
				PlayerPrefs.DeleteKey("cellState" + slotInd + i);
			}

			if (PlayerPrefs.HasKey("itemAmount" + slotInd + i))
			{
				PlayerPrefs.DeleteKey("itemAmount" + slotInd + i);
			}
		}
	}

	public void hintPrecced()
	{
		HintManager.Instance.hintPrecced();
		SoundManager.PlaySound(SoundsIDenum.CLIK);
	}

	public void backToMenuPressed()
	{

		totalHide();
		MenuMain.Instance.backFromZone();
		CanvasPanelBasic.fastDestroy();
		
	}

	/// <summary>
	/// Within this class, intPar is set to 1 when a panel is shown, 2 when it is left and 3 here,
	/// for all three animators at once.
	/// </summary>
	public void totalHide()
	{
		gameControlAnimator.SetInteger("intPar", 3);
		cellPanelAnimator.SetInteger("intPar", 3);
		balistaControlAnimator.SetInteger("intPar", 3);
		joystickGO.GetComponent<FixedJoystick>().deactivate();
	}

	public void hideToShowHintManager()
	{
		gameControlAnimator.SetInteger("intPar", 2);
		joystickGO.GetComponent<FixedJoystick>().deactivate();
	}

	public void showeOnHintManager()
	{
		gameControlAnimator.SetInteger("intPar", 1);
		joystickGO.GetComponent<FixedJoystick>().activate();
	}

	public void showInHand()
	{
		
		gameControlAnimator.SetInteger("intPar", 1);
		resumeGame();
		joystickGO.GetComponent<FixedJoystick>().activate();
		setAlphaHud(GameSettings.Instance.getAlphaHud());
		sitUpGO.SetActive(true);
		sitUpBtn.SetActive(true);
		hintBtnGo.SetActive(true);
		hintBtnSkinContGo.SetActive(true);
	}

	public void backFromCellPanel()
	{
		cellPanelAnimator.SetInteger("intPar", 2);

		gameControlAnimator.SetInteger("intPar", 1);
		resumeGame();
		joystickGO.GetComponent<FixedJoystick>().activate();

		

	}

	/// <summary>
	/// Pauses the game and fills the header with difficulty, enemy name and kill count, separated
	/// by "  |  ".
	/// </summary>
	public void showCellPanel()
	{
		gameControlAnimator.SetInteger("intPar", 2);
	
		

		cellPanelAnimator.SetInteger("intPar", 1);
		pauseGame();
		joystickGO.GetComponent<FixedJoystick>().deactivate();

		SoundManager.PlaySound(SoundsIDenum.CLIK);

		// With infinityHints equal to 1, getHintsGo and its button are hidden. Nothing in this
		// class shows them again.
		if (PlayFabManager.Instance.infinityHints == 1)
		{
			getHintsGo.SetActive(false);
			getHintsBtnGo.SetActive(false);
		}

		string txt = string.Empty;

		SaveSlotState currSlot = GameSettings.Instance.getSaveSlot(currGameSlot);

		int diff = currSlot.difficulty;
		// Difficulty 0 to 4 maps to text entries 12 to 16; for example, difficulty 2 reads entry
		// 14. Any other value adds no label, but the separator is still added.
		if (diff == 0)
		{
			txt = txt + textData.textItems[12].textItems[MenuMain.Instance.getCurrLang()];
		}
		else if (diff == 1)
		{
			txt = txt + textData.textItems[13].textItems[MenuMain.Instance.getCurrLang()];
		}
		else if (diff == 2)
		{
			txt = txt + textData.textItems[14].textItems[MenuMain.Instance.getCurrLang()];
		}
		else if (diff == 3)
		{
			txt = txt + textData.textItems[15].textItems[MenuMain.Instance.getCurrLang()];
		}
		else if (diff == 4)
		{
			txt = txt + textData.textItems[16].textItems[MenuMain.Instance.getCurrLang()];
		}
			
		txt = txt + "  |  ";

		int enemieType = currSlot.enemieType;

		// The enemy type is mapped to a text entry through the table in GameSettings; it is not
		// used as a text index directly.
		txt = txt + textData.textItems[GameSettings.Instance.enemiesNameIndexInTextData[enemieType]].textItems[MenuMain.Instance.getCurrLang()];

		txt = txt + "  |  ";

		int kills = currSlot.enemieKillCount;
		txt = txt + textData.textItems[20].textItems[MenuMain.Instance.getCurrLang()] + " - " + kills;

		gameHeaderTextGO.text = txt;

		// The slider is re-synced to the stored sensitivity each time the panel opens.
		sensitivitySliderGO.GetComponent<Slider>().value = GameSettings.Instance.getSensitivityControl();


	}

	public void balistaShowControl()
	{
		inBalistaControl = true;
		gameControlAnimator.SetInteger("intPar", 2);
		balistaControlAnimator.SetInteger("intPar", 1);
		joystickGO.GetComponent<FixedJoystick>().deactivate();

	}

	public void balistaBackFromControl()
	{
		Debug.Log("balistaBackFromControl");

		inBalistaControl = false;

		gameControlAnimator.SetInteger("intPar", 1);
		balistaControlAnimator.SetInteger("intPar", 2);
		joystickGO.GetComponent<FixedJoystick>().activate();

		LocationScriptBasic.Instance.balistaBack();
	}

	public void balistaFire()
	{
		LocationScriptBasic.Instance.balistaFire();
	}

	public void balistaReload()
	{
		LocationScriptBasic.Instance.balistaReload();
	}

	public void balistaAddArrow()
	{
		LocationScriptBasic.Instance.balistaAddArrow();
	}

	/// <summary>
	/// Pressing an empty cell does nothing, and pressing the selected cell deselects it. Pressing
	/// another cell first releases the old one to state 2, then puts the new cell's item and count
	/// in hand and sets the cell to state 1.
	/// </summary>
	public void itemPrecced(int _cellInd)
	{


		if (cellState[_cellInd]!=0)
		{

			if (cellSelectedInd == _cellInd)
			{
				inHandItemInd = 0;
				inHandGO.GetComponent<InvInHandScript>().setItemImage(0);
				inHandGO.GetComponent<InvInHandScript>().setAmount(0);
				cellGO[cellSelectedInd].GetComponent<cellScript>().setState(2);
				cellSelectedInd = -1;
				return;
			}

			if (cellSelectedInd != -1)
			{
				inHandItemInd = 0;
				inHandGO.GetComponent<InvInHandScript>().setItemImage(0);
				inHandGO.GetComponent<InvInHandScript>().setAmount(0);
				cellGO[cellSelectedInd].GetComponent<cellScript>().setState(2);
				cellSelectedInd = -1;
			}

			cellSelectedInd = _cellInd;

			inHandItemInd = cellState[cellSelectedInd];
			inHandGO.GetComponent<InvInHandScript>().setItemImage(cellState[cellSelectedInd]);
			inHandGO.GetComponent<InvInHandScript>().setAmount(itemAmount[cellSelectedInd]);
			cellGO[cellSelectedInd].GetComponent<cellScript>().setState(1);



		}
		
	}

	public void hideUpDownOnShowCanvasPanel()
	{
		sitUpGO.SetActive(false);
		sitUpBtn.SetActive(false);
		hintBtnGo.SetActive(false);
		hintBtnSkinContGo.SetActive(false);
	}

	public void showUpDownOnShowCanvasPanel()
	{
		sitUpGO.SetActive(true);
		sitUpBtn.SetActive(true);
		hintBtnGo.SetActive(true);
		hintBtnSkinContGo.SetActive(true);
	}

	private void OnEnable()
	{
		// Listeners are added here and removed in OnDisable, so a disabled manager ignores these
		// events.
		EventManager.StartListening(MyEventsNames.SHOW_UP, ShowUpListener);
		EventManager.StartListening(MyEventsNames.SHOW_DOWN, ShowDownListener);
		EventManager.StartListening(MyEventsNames.HIDE_UP_DOWN, HideUpDownListener);
	}

	private void OnDisable()
	{
		EventManager.StopListening(MyEventsNames.SHOW_UP, ShowUpListener);
		EventManager.StopListening(MyEventsNames.SHOW_DOWN, ShowDownListener);
		EventManager.StopListening(MyEventsNames.HIDE_UP_DOWN, HideUpDownListener);
	}

	public void ShowUpListener(string _s, bool isHeroMadeEvent)
	{
		showUpBtn();
	}

	public void ShowDownListener(string _s, bool isHeroMadeEvent)
	{
		showDownBtn();
	}

	public void HideUpDownListener(string _s, bool isHeroMadeEvent)
	{
		hideUpDownBtn();
	}

	/// <summary>
	/// The up and down skins are shown one at a time; hideUpDownBtn hides both.
	/// </summary>
	private void showUpBtn()
	{
		downBtnSkinGO.SetActive(false);
		upBtnSkinGO.SetActive(true);
	}

	private void showDownBtn()
	{
		downBtnSkinGO.SetActive(true);
		upBtnSkinGO.SetActive(false);
	}

	private void hideUpDownBtn()
	{
		downBtnSkinGO.SetActive(false);
		upBtnSkinGO.SetActive(false);
	}

	public void upDownPressed()
	{
		EventManager.TriggerEvent(MyEventsNames.UP_DOWN_PRESSED, true);
		SoundManager.PlaySound(SoundsIDenum.CLIK);
	}

	/// <summary>
	/// Color is a struct, so each one is copied, given the new alpha and assigned back. The RGB
	/// values stay unchanged.
	/// </summary>
	public void setAlphaHud(float hud)
	{
		Color _color = sitHudGo.GetComponent<Image>().color;

		_color.a = hud;
		sitHudGo.GetComponent<Image>().color = _color;

		_color = upHudGo.GetComponent<Image>().color;

		_color.a = hud;
		upHudGo.GetComponent<Image>().color = _color;

		_color = hintFonHudGo.GetComponent<Image>().color;

		_color.a = hud;
		hintFonHudGo.GetComponent<Image>().color = _color;

		_color = inHandFonHudGo.GetComponent<Image>().color;

		_color.a = hud;
		inHandFonHudGo.GetComponent<Image>().color = _color;

		_color = stickBackHugGo.GetComponent<Image>().color;

		_color.a = hud;
		stickBackHugGo.GetComponent<Image>().color = _color;

		_color = stickHandleHugGo.GetComponent<Image>().color;

		_color.a = hud;
		stickHandleHugGo.GetComponent<Image>().color = _color;

		_color = itemAmountHudGo.color;

		_color.a = hud;
		itemAmountHudGo.color = _color;

	}
}
