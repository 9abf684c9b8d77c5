/*
 * Runs a hint shop panel with three purchasable packs. Its labels come from GameSettings counts,
 * language entries in textData and store prices, and they are refreshed on Start, on show() and on
 * PURCHASE_LOADED. While shown, Update shows either the hint count or an infinity image. A panel
 * opened from gameplay resumes the game when it is closed.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuGetHintsScript : MonoBehaviour
{
	public TextDataSO textData;

	public Text addCount1;
	public Text addCount2;
	public Text addCount3;
	public Text worldHints1;
	public Text worldHints2;
	public Text worldRemoveAds1;
	public Text worldRemoveAds2;
	public Text worldRemoveAds3;

	public Text price1;
	public Text price2;
	public Text price3;

	private Animator animator;

	public Text hintsCountText;
	public GameObject infinityHintsIMageGO;

	private bool isShow;
	/// <summary>
	/// Set by show(). hide() resumes the game only when this is true, so a panel opened from the
	/// menu never calls resumeGame.
	/// </summary>
	private bool isFromGame;


	private void Start()
	{
		initTexts();

		animator = gameObject.GetComponent<Animator>();

		
	}

	void Update()
	{
		if(isShow == true)
		{
			// A value of 1 counts as unlimited hints: the number is hidden and the infinity image
			// shown. Any other value shows hintsCount.
			if(PlayFabManager.Instance.infinityHints == 1)
			{
				hintsCountText.gameObject.SetActive(false);
				infinityHintsIMageGO.SetActive(true);
			}
			else
			{
				hintsCountText.gameObject.SetActive(true);
				infinityHintsIMageGO.SetActive(false);
				hintsCountText.text = PlayFabManager.Instance.hintsCount.ToString();
			}
		}
	}

	public void show(bool _isFromGame = false)
	{
		initTexts();
		isFromGame = _isFromGame;
		animator.SetInteger("intPar", 1);
		isShow = true;
	}

	public void hide()
	{
		// A second hide() does nothing, so the hide animation and resumeGame run once per show().
		if(isShow == false)
		{
			return;
		}
		animator.SetInteger("intPar", 2);
		isShow = false;
		if(isFromGame == true)
		{
			InventoryManager.Instance.resumeGame();
		}
	}

	void OnEnable() 
	{
		EventManager.StartListening (MyEventsNames.PURCHASE_LOADED, purchaseDetailLoaded);
	}

	void OnDisable () 
	{
		EventManager.StopListening (MyEventsNames.PURCHASE_LOADED, purchaseDetailLoaded);
	}

	public void purchaseDetailLoaded(string _s, bool isHeroMadeEvent)
	{
		initTexts();
	}

	public void initTexts()
	{
		addCount1.text ="+ " + GameSettings.addHints1.ToString();
		addCount2.text ="+ " + GameSettings.addHints2.ToString();
		// The third pack shows language entry 7 instead of a "+ N" count.
		addCount3.text = textData.textItems[7].textItems[MenuMain.Instance.getCurrLang()];

		// The language index must be within entries 9 and 6 of textData.
		worldHints1.text = textData.textItems[9].textItems[MenuMain.Instance.getCurrLang()];
		worldHints2.text = textData.textItems[9].textItems[MenuMain.Instance.getCurrLang()];

		worldRemoveAds1.text = textData.textItems[6].textItems[MenuMain.Instance.getCurrLang()];
		worldRemoveAds2.text = textData.textItems[6].textItems[MenuMain.Instance.getCurrLang()];
		worldRemoveAds3.text = textData.textItems[6].textItems[MenuMain.Instance.getCurrLang()];

		price1.text = InAppPurchaseManager.Instance.priceHints1;
		price2.text = InAppPurchaseManager.Instance.priceHints2;
		price3.text = InAppPurchaseManager.Instance.priceHints3;
	}

	public void pressedHints1()
	{
		InAppPurchaseManager.Instance.priceHints1Purchase();
	}

	public void pressedHints2()
	{
		InAppPurchaseManager.Instance.priceHints2Purchase();
	}

	public void pressedHints3()
	{
		InAppPurchaseManager.Instance.priceHints3Purchase();
	}

	public void pressedBackBtn()
	{
		hide();
	}
}
