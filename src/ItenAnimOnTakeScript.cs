/*
 * Plays the pickup animation of an item icon. takeAnim chains two position tweens, start to the
 * first point and then to the second. In parallel it chains two scale tweens: half size up to 1.5
 * times, then back to the original size. Each tween lasts 1 second with quartic ease-out, and a
 * coroutine destroys the object after 2.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using DigitalRuby.Tween;
using System;

public class ItenAnimOnTakeScript : MonoBehaviour
{
	private bool isDestroy = false;

	// Use this for initialization
	void Start()
	{

	}

	public void takeAnim(Vector3 _pos1, Vector3 _pos2, int _itemInd)
	{
		this.gameObject.SetActive(true);


		Vector3 point = this.gameObject.transform.position;
		Vector3 pos1 = _pos1;
		Vector3 pos2 = _pos2; 

		StartCoroutine(destroyNumerator());


		// Tween keys include the caller's index, so each pickup uses keys of its own.
		this.gameObject.Tween(("itemgo1" + _itemInd), point, pos1, 1,
			TweenScaleFunctions.QuarticEaseOut, t =>
			{
				try
				{
					this.gameObject.transform.position = t.CurrentValue;
				}
				catch (Exception ex)
				{

				}
			}, t =>
			{

				this.gameObject.Tween(("itemgo2"+ _itemInd), pos1, pos2, 1,
					TweenScaleFunctions.QuarticEaseOut, t2 =>
					{
						try
						{
							this.gameObject.transform.position = t2.CurrentValue;
						}
						catch (Exception ex)
						{

						}


					}, t2 =>
					{



					});
			});

		Vector3 scale = this.gameObject.transform.localScale;
		// Z scale is set to 1 in all three scale keyframes, whatever it was before.
		Vector3 scaleStart = new Vector3(scale.x * 0.5f, scale.y * 0.5f, 1);

		Vector3 scalePeak = new Vector3(scale.x * 1.5f, scale.y * 1.5f, 1);
		Vector3 scaleEnd = new Vector3(scale.x, scale.y, 1);

		this.gameObject.Tween(("itemgoScale1" + _itemInd), scaleStart, scalePeak, 1,
			TweenScaleFunctions.QuarticEaseOut, t =>
			{
				try
				{
					this.gameObject.transform.localScale = t.CurrentValue;
				}
				catch (Exception ex)
				{

				}
			}, t =>
			{

				this.gameObject.Tween(("itemgoScale2" + _itemInd), scalePeak, scaleEnd, 1,
					TweenScaleFunctions.QuarticEaseOut, t2 =>
					{
						try
						{
							this.gameObject.transform.localScale = t2.CurrentValue;
						}
						catch (Exception ex)
						{

						}

					}, t2 =>
					{



					});
			});





	}

	IEnumerator destroyNumerator()
	{
		// Both chains end after 2 seconds, so destruction comes 0.5 seconds later.
		yield return new WaitForSeconds(2.5f);
		this.gameObject.SetActive(false);
		Destroy(this.gameObject);
	
	}
}
