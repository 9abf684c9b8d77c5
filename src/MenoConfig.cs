/*
 * Runs a settings screen with three tabs: language, sound and controls. Its sliders and toggles
 * are loaded from SoundManager and GameSettings each time show() runs. On the controls tab the
 * player can place an on-screen joystick: one click picks the preview up, it follows the pointer
 * with no button held, and the next click or release puts it down. At that point the position is
 * saved in GameSettings and passed to the live FixedJoystick. show() and hide() drive the
 * Animator's "intPar" integer (1 shows, 2 hides). hide() also writes the control settings to
 * PlayerPrefs through GameSettings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenoConfig : MonoBehaviour
{

	public GameObject langPanelGo;

	public GameObject soundPanelGo;

	public GameObject controlPanelGo;

	public GameObject backSoundGO;
	public GameObject backLangGO;
	public GameObject backControlGO;

	public GameObject backSoundActiveGO;
	public GameObject backLangActiveGO;
	public GameObject backControlActiveGO;

	public Text soundTextGO;
	public Text langTextGO;
	public Text controlTextGO;

	public Color activeColor;
	public Color notActiveColor;

	public GameObject sOnGO;
	public GameObject sOffGO;
	public GameObject mOnGO;
	public GameObject mOffGO;

	public GameObject soundSliderGO;
	public GameObject musicSliderGO;

	public GameObject sensitivitySliderGO;
	public GameObject transparenceSliderGO;

	public GameObject[] langIndicators;

	/// <summary>
	/// Read from this object in Start, so show() and hide() must not run before Start has run.
	/// </summary>
	private Animator animator;
	/// <summary>
	/// Update does nothing while this is false, so the stick can only be moved while the panel is
	/// shown.
	/// </summary>
	private bool isShow;

	/// <summary>
	/// True from the end of the frame in which pressedStick ran until the next mouse press or
	/// release that Update sees.
	/// </summary>
	private bool isMoveStick;
	private Vector3 prevMousePos;
	private Vector3 deltaMousePos;
	private Vector3 currStickPos;
	private Vector3 newPos;

	public GameObject stickGO;
	public GameObject realStickGO;
	public GameObject cornerLeftBottomGo;
	public GameObject cornerRightTopGo;
	public GameObject cornerCentreGo;

	public GameObject tittleRT;
	public GameObject tittleRB;
	public GameObject tittleLT;
	public GameObject tittleLB;

	public GameObject sitHudGo;
	public GameObject hintFonHudGo;
	public GameObject inHandFonHudGo;
	public GameObject stickBackHugGo;
	public GameObject stickHandleHugGo;

	/// <summary>
	/// Opens the controls tab first. On a first run with no saved stick position, the position set
	/// in the scene is stored, so getStickPos always has a value to return.
	/// </summary>
	private void Start()
	{
		animator = gameObject.GetComponent<Animator>();
		pressedConfigPanel();

		if(GameSettings.Instance.isStickPos() == false)
		{
			GameSettings.Instance.setStickPos(stickGO.transform.localPosition);
		}

		stickGO.transform.localPosition = GameSettings.Instance.getStickPos();
		// Keeps the live joystick in step with the saved position from startup, before the panel
		// is ever opened.
		realStickGO.GetComponent<FixedJoystick>().setStickPos(stickGO.transform.localPosition);

	}

	public void show()
	{
		animator.SetInteger("intPar", 1);
		init();
		isShow = true;
	}

	public void hide()
	{
		GameSettings.Instance.setGameControlToPlayerPrefs();

		animator.SetInteger("intPar", 2);
		isShow = false;
	}

	/// <summary>
	/// Refreshes every control from stored values, so changes not passed on to the stores show
	/// their stored values again on the next show().
	/// </summary>
	public void init()
	{
		setSoundButtonsState();
		musicSliderGO.GetComponent<Slider>().value = SoundManager.GetMusicVolume();
		soundSliderGO.GetComponent<Slider>().value = SoundManager.GetSoundVolume();
		sensitivitySliderGO.GetComponent<Slider>().value = GameSettings.Instance.getSensitivityControl();
		transparenceSliderGO.GetComponent<Slider>().value = GameSettings.Instance.getAlphaHud();

		

		for(int i = 0; i < langIndicators.Length; i++)
		{
			langIndicators[i].SetActive(false);
		}
		// The index comes from MenuMain, so it must be below langIndicators.Length. Exactly one
		// indicator stays active.
		langIndicators[MenuMain.Instance.getCurrLang()].SetActive(true);

		stickGO.transform.localPosition = GameSettings.Instance.getStickPos();

		setAlphaHud(GameSettings.Instance.getAlphaHud());

		setStickTittlePos();
	}

	/// <summary>
	/// Each of the three tab handlers turns on its own panel and its "active" tab background. It
	/// turns on the plain background of the other two tabs and sets the text colours to match.
	/// </summary>
	public void pressedLangPanel()
	{
		langPanelGo.SetActive(true);
		soundPanelGo.SetActive(false);
		controlPanelGo.SetActive(false);

		backLangActiveGO.SetActive(true);
		backSoundActiveGO.SetActive(false);
		backControlActiveGO.SetActive(false);
		backLangGO.SetActive(false);
		backSoundGO.SetActive(true);
		backControlGO.SetActive(true);
		langTextGO.color = activeColor;
		soundTextGO.color = notActiveColor;
		controlTextGO.color = notActiveColor;
	}

	public void pressedSoundPanel()
	{
		langPanelGo.SetActive(false);
		soundPanelGo.SetActive(true);
		controlPanelGo.SetActive(false);

		backLangActiveGO.SetActive(false);
		backSoundActiveGO.SetActive(true);
		backControlActiveGO.SetActive(false);
		backLangGO.SetActive(true);
		backSoundGO.SetActive(false);
		backControlGO.SetActive(true);
		langTextGO.color = notActiveColor;
		soundTextGO.color = activeColor;
		controlTextGO.color = notActiveColor;
	}
	public void pressedConfigPanel()
	{
		langPanelGo.SetActive(false);
		soundPanelGo.SetActive(false);
		controlPanelGo.SetActive(true);

		backLangActiveGO.SetActive(false);
		backSoundActiveGO.SetActive(false);
		backControlActiveGO.SetActive(true);
		backLangGO.SetActive(true);
		backSoundGO.SetActive(true);
		backControlGO.SetActive(false);
		langTextGO.color = notActiveColor;
		soundTextGO.color = notActiveColor;
		controlTextGO.color = activeColor;
	}

	/// <summary>
	/// Picks one of four labels from where the stick lies against cornerCentreGo, and a value equal
	/// to the centre counts as left or below. At or left of centre and at or below it shows
	/// tittleRT; left and above shows tittleRB; right and at or below shows tittleLT; right and
	/// above shows tittleLB.
	/// </summary>
	private void setStickTittlePos()
	{
		if(stickGO.transform.localPosition.x <= cornerCentreGo.transform.localPosition.x)
		{
			if(stickGO.transform.localPosition.y <= cornerCentreGo.transform.localPosition.y)
			{
				tittleRT.SetActive(true);
				tittleRB.SetActive(false);
				tittleLT.SetActive(false);
				tittleLB.SetActive(false);
			}
			else
			{
				tittleRT.SetActive(false);
				tittleRB.SetActive(true);
				tittleLT.SetActive(false);
				tittleLB.SetActive(false);
			}
		}
		else
		{
			if(stickGO.transform.localPosition.y <= cornerCentreGo.transform.localPosition.y)
			{
				tittleRT.SetActive(false);
				tittleRB.SetActive(false);
				tittleLT.SetActive(true);
				tittleLB.SetActive(false);
			}
			else
			{
				tittleRT.SetActive(false);
				tittleRB.SetActive(false);
				tittleLT.SetActive(false);
				tittleLB.SetActive(true);
			}
		}
		
	}

	public void pressedStick()
	{
		StartCoroutine(startmoveStick());
		
	}

	/// <summary>
	/// Drag mode only starts at end of frame, after this frame's Update has run. Otherwise that
	/// Update could see the same click that pressed the button and end the drag at once.
	/// </summary>
	private IEnumerator startmoveStick()
	{
		yield return new WaitForEndOfFrame();
		prevMousePos = Input.mousePosition;
		isMoveStick = true;
	}

	void Update()
	{
		if(isShow == false)
		{
			return;
		}


		// A release or a new press both end placement, so the drag is committed the first time
		// either is seen.
		if(Input.GetMouseButtonUp(0) && isMoveStick == true)
		{
			isMoveStick = false;
			GameSettings.Instance.setStickPos(stickGO.transform.localPosition);
			realStickGO.GetComponent<FixedJoystick>().setStickPos(stickGO.transform.localPosition);
		}

		if(Input.GetMouseButtonDown(0) && isMoveStick == true)
		{
			isMoveStick = false;
			GameSettings.Instance.setStickPos(stickGO.transform.localPosition);
			realStickGO.GetComponent<FixedJoystick>().setStickPos(stickGO.transform.localPosition);
		}

		if(isMoveStick == true)
		{
			// The frame's pointer movement in pixels is scaled by screenK and then by a fixed
			// 1.453066. Splitting into length and direction and joining them again equals one
			// scalar multiply. With screenK 1, a 10-pixel move right shifts the stick about 14.53
			// units right.
			deltaMousePos = Input.mousePosition - prevMousePos;
			deltaMousePos = deltaMousePos * GameSettings.Instance.screenK;

			float moveLength = deltaMousePos.magnitude;
			deltaMousePos = deltaMousePos.normalized;
			moveLength = moveLength * 1.453066f;
			deltaMousePos = deltaMousePos * moveLength;


			// Resetting the reference each frame keeps the delta per-frame, not counted from the
			// drag's start.
			prevMousePos = Input.mousePosition;
			currStickPos = stickGO.transform.localPosition;
			stickGO.transform.localPosition = new Vector3(currStickPos.x + deltaMousePos.x, currStickPos.y + deltaMousePos.y, currStickPos.z + deltaMousePos.z);


			// The four checks clamp each axis into the box between the two corner objects, one
			// axis and side at a time. If the left-bottom corner is not lower-left of the
			// right-top one, the later check on that axis wins.
			if(stickGO.transform.localPosition.x < cornerLeftBottomGo.transform.localPosition.x)
			{
				stickGO.transform.localPosition = new Vector3(cornerLeftBottomGo.transform.localPosition.x, 
															  stickGO.transform.localPosition.y, 
															  stickGO.transform.localPosition.z);
			}

			if(stickGO.transform.localPosition.x > cornerRightTopGo.transform.localPosition.x)
			{
				stickGO.transform.localPosition = new Vector3(cornerRightTopGo.transform.localPosition.x, 
															  stickGO.transform.localPosition.y, 
															  stickGO.transform.localPosition.z);
			}

			if(stickGO.transform.localPosition.y < cornerLeftBottomGo.transform.localPosition.y)
			{
				stickGO.transform.localPosition = new Vector3(stickGO.transform.localPosition.x, 
															  cornerLeftBottomGo.transform.localPosition.y, 
															  stickGO.transform.localPosition.z);
			}

			if(stickGO.transform.localPosition.y > cornerRightTopGo.transform.localPosition.y)
			{
				stickGO.transform.localPosition = new Vector3(stickGO.transform.localPosition.x, 
															  cornerRightTopGo.transform.localPosition.y, 
															  stickGO.transform.localPosition.z);
			}

			// Runs after clamping, so the label matches the final position.
			setStickTittlePos();
		}
	}

	/// <summary>
	/// Highlights the indicator for the language read back from MenuMain, not for ind itself.
	/// </summary>
	public void btnLangPressed(int ind)
	{
		MenuMain.Instance.setLang(ind);
		for(int i = 0; i < langIndicators.Length; i++)
		{
			langIndicators[i].SetActive(false);
		}
		langIndicators[MenuMain.Instance.getCurrLang()].SetActive(true);
	}

	public void hidePanel()
	{
		hide();
	}

	public void changeMuted()
	{
		// The mute flags are read at end of frame so that a mute change made earlier in the same
		// frame shows in the on/off icons.
		StartCoroutine(setMutedStateSkin());
	}

	private IEnumerator setMutedStateSkin()
	{
		yield return new WaitForEndOfFrame();
		setSoundButtonsState();
	}


	/// <summary>
	/// Each on/off pair always shows exactly one of its two icons.
	/// </summary>
	private void setSoundButtonsState()
	{
		sOnGO.SetActive(!SoundManager.GetSoundMuted());
		sOffGO.SetActive(SoundManager.GetSoundMuted());
		mOnGO.SetActive(!SoundManager.GetMusicMuted());
		mOffGO.SetActive(SoundManager.GetMusicMuted());
	}

	/// <summary>
	/// Color is a struct, so each Image colour is copied, given the new alpha and assigned back.
	/// hud is a Unity alpha, 0 transparent to 1 opaque, and only alpha changes on the five HUD
	/// images.
	/// </summary>
	public void setAlphaHud(float hud)
	{
		Color c = sitHudGo.GetComponent<Image>().color;
		c.a = hud;
		sitHudGo.GetComponent<Image>().color = c;

		c = hintFonHudGo.GetComponent<Image>().color;
		c.a = hud;
		hintFonHudGo.GetComponent<Image>().color = c;

		c = inHandFonHudGo.GetComponent<Image>().color;
		c.a = hud;
		inHandFonHudGo.GetComponent<Image>().color = c;

		c = stickBackHugGo.GetComponent<Image>().color;
		c.a = hud;
		stickBackHugGo.GetComponent<Image>().color = c;

		c = stickHandleHugGo.GetComponent<Image>().color;
		c.a = hud;
		stickHandleHugGo.GetComponent<Image>().color = c;
	}
}
