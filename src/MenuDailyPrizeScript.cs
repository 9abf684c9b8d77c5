/*
 * Runs a daily prize popup with three closed chests. show() resets all three to closed and sets
 * the amount. The first tap on any chest opens that chest, adds the same amount of coins through
 * PlayFabManager, plays the reveal animation and closes the popup three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuDailyPrizeScript : MonoBehaviour
{
	public GameObject s1Cloze;
	public GameObject s2Cloze;
	public GameObject s3Cloze;
	public GameObject s1Open;
	public GameObject s2Open;
	public GameObject s3Open;
	public Text coinsText;

	private bool isOpenSunduk;
	private Animator menuAnimator;
	public Animator showAnimAnimator;
	/// <summary>
	/// Same amount whichever chest is opened; shown as "+ N", e.g. 50 gives "+ 50".
	/// </summary>
	private int prizeCount;

	private void Start()
	{
		menuAnimator = gameObject.GetComponent<Animator>();
	}

	/// <summary>
	/// menuAnimator is assigned in Start, so this must be called after Start has run.
	/// </summary>
	public void show(int _prizeCount)
	{
		prizeCount = _prizeCount;
		isOpenSunduk = false;
		coinsText.text = "+ " + prizeCount.ToString();
		s1Cloze.SetActive(true);
		s2Cloze.SetActive(true);
		s3Cloze.SetActive(true);
		s1Open.SetActive(false);
		s2Open.SetActive(false);
		s3Open.SetActive(false);
		menuAnimator.SetInteger("intPar", 1);
		SoundManager.PlaySound(116);
	}

	public void pressed1()
	{
		// isOpenSunduk is set before the payout so further taps on any chest give nothing until
		// the next show().
		if(isOpenSunduk == false)
		{
			isOpenSunduk = true;
			s1Cloze.SetActive(false);
			s1Open.SetActive(true);
			showAnimAnimator.SetInteger("intPar", 1);
			PlayFabManager.Instance.addCoins(prizeCount);
			StartCoroutine(hideNumerator());
			SoundManager.PlaySound(117);
		}	
	}

	public void pressed2()
	{
		if(isOpenSunduk == false)
		{
			isOpenSunduk = true;
			s2Cloze.SetActive(false);
			s2Open.SetActive(true);
			showAnimAnimator.SetInteger("intPar", 1);
			PlayFabManager.Instance.addCoins(prizeCount);
			StartCoroutine(hideNumerator());
			SoundManager.PlaySound(117);
		}		
	}

	public void pressed3()
	{
		if(isOpenSunduk == false)
		{
			isOpenSunduk = true;
			s3Cloze.SetActive(false);
			s3Open.SetActive(true);
			showAnimAnimator.SetInteger("intPar", 1);
			PlayFabManager.Instance.addCoins(prizeCount);
			StartCoroutine(hideNumerator());
			SoundManager.PlaySound(117);
		}
		
	}

	private IEnumerator hideNumerator()
	{
		// WaitForSeconds counts scaled time, so the close waits for three seconds of game time.
		yield return new WaitForSeconds(3f);
		menuAnimator.SetInteger("intPar", 2);
	}

	void Update()
	{
		
	}
}
