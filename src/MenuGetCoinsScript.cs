/*
 * Runs a coin shop panel: one rewarded-video offer and three paid packs. Labels are refreshed on
 * Start, on show() and on PURCHASE_LOADED. While isShow is set, Update copies the coin balance
 * from PlayFabManager every frame. show() and hide() only drive the Animator's "intPar" (1 and 2)
 * and do not pause the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuGetCoinsScript : MonoBehaviour
{
	
	public TextDataSO textData;

	public Text price1;
	public Text price2;
	public Text price3;
	public Text countReward;
	public Text count1;
	public Text count2;
	public Text count3;
	public Text worldRemoveAds1;
	public Text worldRemoveAds2;
	public Text worldRemoveAds3;

	public Text coinsTextGO;

	private Animator animator;
	private bool isShow;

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
		setPriceText();
	}

	private void setPriceText()
	{
		price1.text = InAppPurchaseManager.Instance.priceCoins1;
		price2.text = InAppPurchaseManager.Instance.priceCoins2;
		price3.text = InAppPurchaseManager.Instance.priceCoins3;

		// The video reward amount comes from PlayFabManager, the pack sizes from GameSettings
		// constants.
		countReward.text = "+" + PlayFabManager.Instance.addCoinsRewardCount.ToString();
		count1.text = "+" + GameSettings.addCoins1.ToString();
		count2.text = "+" + GameSettings.addCoins2.ToString();
		count3.text = "+" + GameSettings.addCoins3.ToString();

		// The same language entry 6 fills all three labels.
		worldRemoveAds1.text = textData.textItems[6].textItems[MenuMain.Instance.getCurrLang()];
		worldRemoveAds2.text = textData.textItems[6].textItems[MenuMain.Instance.getCurrLang()];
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
		}
	}

	public void show()
	{
		setPriceText();

		animator.SetInteger("intPar", 1);
		isShow = true;
	}

	public void hide()
	{
		animator.SetInteger("intPar", 2);
		isShow = true;
	}

	public void pressedBtnPurchReward()
	{
		// Passes 2 to AdsManager; the lives menu passes 1 to the same call.
		AdsManager.Instance.showRewardVideo(2);
	}

	public void pressedBtnPurch1()
	{
		InAppPurchaseManager.Instance.priceCoins1Purch();
	}

	public void pressedBtnPurch2()
	{
		InAppPurchaseManager.Instance.priceCoins2Purch();
	}

	public void pressedBtnPurch3()
	{
		InAppPurchaseManager.Instance.priceCoins3Purch();
	}

	public void pressedBtnCloze()
	{
		
		hide();
	}
}
