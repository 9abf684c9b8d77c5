/*
 * Runs an arrow shop panel: two packs paid in coins and one paid with real money. Prices and pack
 * sizes are rewritten on Start, on show() and whenever PURCHASE_LOADED fires. While isShow is set,
 * Update copies the coin and arrow counts from PlayFabManager every frame. show() pauses the game
 * through InventoryManager and hide() resumes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuGetArrowScript : MonoBehaviour
{
	
	public TextDataSO textData;

	public Text price1;
	public Text price2;
	public Text price3;
	public Text count1;
	public Text count2;
	public Text count3;
	public Text worldRemoveAds3;

	public Text coinsTextGO;
	public Text arrowCountText;

	private Animator animator;
	private bool isShow;

	void OnEnable() 
	{
		// Listening only while enabled means price updates reach this panel only when it is
		// active.
		EventManager.StartListening (MyEventsNames.PURCHASE_LOADED, purchaseDetailLoaded);
	}

	void OnDisable () 
	{
		EventManager.StopListening (MyEventsNames.PURCHASE_LOADED, purchaseDetailLoaded);
	}


	public void purchaseDetailLoaded(string _s, bool isHeroMadeEvent)
	{
		setPriceText();
	}

	private void setPriceText()
	{
		// The coin prices are converted from non-strings, while the real-money price is used as
		// the store's text.
		price1.text = InAppPurchaseManager.Instance.priceArrowCoins1.ToString();
		price2.text = InAppPurchaseManager.Instance.priceArrowCoins2.ToString();
		price3.text = InAppPurchaseManager.Instance.priceArrowRealMoney;

		count1.text = "+" + GameSettings.addArrow1.ToString();
		count2.text = "+" + GameSettings.addArrow2.ToString();
		count3.text = "+" + GameSettings.addArrow3.ToString();

		// Entry 6 of textData, in the current language; the language index must be within that
		// entry's textItems.
		worldRemoveAds3.text = textData.textItems[6].textItems[MenuMain.Instance.getCurrLang()];
	}

	private void Start()
	{
		setPriceText();
		animator = gameObject.GetComponent<Animator>();
	}

	void Update()
	{
		if(isShow == true)
		{
			coinsTextGO.text = PlayFabManager.Instance.coinsCount.ToString();
			arrowCountText.text = PlayFabManager.Instance.arrowCount.ToString();
		}
	}

	public void show()
	{
		setPriceText();

		InventoryManager.Instance.pauseGame();
		animator.SetInteger("intPar", 1);
		isShow = true;
	}

	public void hide()
	{
		InventoryManager.Instance.resumeGame();
		animator.SetInteger("intPar", 2);
		isShow = true;
	}

	public void pressedBtnPurch1()
	{
		
		// A false result from the coin purchase opens the coins menu instead.
		if(InAppPurchaseManager.Instance.priceArrowCoins1Purch() == false)
		{
			MenuMain.Instance.showGetCoinsMenu();
		}
		
	}

	public void pressedBtnPurch2()
	{
		if(InAppPurchaseManager.Instance.priceArrowCoins2Purch() == false)
		{
			MenuMain.Instance.showGetCoinsMenu();
		}
	}

	public void pressedBtnPurch3()
	{
		// The result of the real-money purchase is not checked here.
		InAppPurchaseManager.Instance.priceArrowRealMoney3Purch();
	}

	public void pressedBtnCloze()
	{
		
		hide();
	}
}
