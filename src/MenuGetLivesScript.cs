/*
 * Runs a lives shop panel with a rewarded-video offer that shortens the wait and three paid packs.
 * While shown, Update copies the lives count and, when waitLives is 1, the time until the next
 * life. show() refreshes the labels and sets the layout: the video offer appears only while
 * waitLives is 1. Otherwise it is hidden and the slot container moves up to close the gap.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuGetLivesScript : MonoBehaviour
{
	
	public TextDataSO textData;

	public Text price1;
	public Text price2;
	public Text price3;
	public Text countRewardVideo;
	public Text count1;
	public Text count2;
	public Text worldRemoveAds1;
	public Text worldRemoveAds2;
	public Text worldRemoveAds3;

	public Text livesCountGO;
	public Text timeToAddLives;

	private Animator animator;
	private bool isShow;
	public GameObject btnRewardGo;
	public GameObject slotRewardGo;
	public GameObject contSlotsGo;
	/// <summary>
	/// Captured once in Start, so every show() positions from this base and the 95-unit shift never
	/// builds up across calls.
	/// </summary>
	private Vector3 contSlotStartLocalPos;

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
		price1.text = InAppPurchaseManager.Instance.priceLives1;
		price2.text = InAppPurchaseManager.Instance.priceLives2;
		price3.text = InAppPurchaseManager.Instance.priceLives3;

		// The wait reduction is divided by 60 before display. 600 gives "- 10 " followed by
		// language entry 43.
		countRewardVideo.text = "- " + (PlayFabManager.Instance.timeToDecWaitOnRewardVideo/60).ToString() + " " + textData.textItems[43].textItems[MenuMain.Instance.getCurrLang()];
		count1.text = "+" + GameSettings.addLives1.ToString();
		count2.text = "+" + GameSettings.addLives2.ToString();
		worldRemoveAds1.text = textData.textItems[6].textItems[MenuMain.Instance.getCurrLang()];
		worldRemoveAds2.text = textData.textItems[6].textItems[MenuMain.Instance.getCurrLang()];
		worldRemoveAds3.text = textData.textItems[6].textItems[MenuMain.Instance.getCurrLang()];
	}

	private void Start()
	{
		setPriceText();

		animator = gameObject.GetComponent<Animator>();
		isShow = false;

		contSlotStartLocalPos = contSlotsGo.transform.localPosition;
	}

	void Update()
	{
		if(isShow == true)
		{
			livesCountGO.text = PlayFabManager.Instance.livesCount.ToString();

			if(PlayFabManager.Instance.waitLives == 1)
			{
				// When waitLives is not 1 the timer label is cleared rather than left showing an
				// old value.
				timeToAddLives.text = PlayFabManager.Instance.timeToAddLive.ToString();
			}
			else
			{
				timeToAddLives.text = string.Empty;
			}
		}
	}

	public void show()
	{
		animator.SetInteger("intPar", 1);
		
		setPriceText();

		isShow = true;

		if(PlayFabManager.Instance.waitLives == 1)
		{
			btnRewardGo.SetActive(true);
			slotRewardGo.SetActive(true);
			contSlotsGo.transform.localPosition = contSlotStartLocalPos;
		}
		else
		{
			btnRewardGo.SetActive(false);
			slotRewardGo.SetActive(false);
			// With no video slot the container sits 95 units higher in local space than its
			// starting place.
			contSlotsGo.transform.localPosition = new Vector3(contSlotStartLocalPos.x, contSlotStartLocalPos.y + 95f, contSlotStartLocalPos.z);
		}
	}

	public void hide()
	{
		// Guards repeat calls so the hide animation is triggered once per show().
		if(isShow == false)
		{
			return;
		}
		animator.SetInteger("intPar", 2);
		isShow = false;
	}

	public void pressedBtnRewardVideo()
	{
		// Passes 1 to AdsManager; the coins menu passes 2.
		AdsManager.Instance.showRewardVideo(1);
	}

	public void pressedBtnPurch1()
	{
		InAppPurchaseManager.Instance.priceLives1Purch();
	}

	public void pressedBtnPurch2()
	{
		InAppPurchaseManager.Instance.priceLives2Purch();
	}

	public void pressedBtnPurch3()
	{
		InAppPurchaseManager.Instance.priceLives3Purch();
	}

	public void pressedBtnCloze()
	{
		
		hide();
	}
}
