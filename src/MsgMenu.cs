/*
 * Popup message: showMsg sets the text, the close button starts the hide animation, and
 * endHideAnim destroys the popup.
 */
using UnityEngine;

using UnityEngine.UI;

public class MsgMenu : MonoBehaviour {
	public Text textMsg;
	public TextDataSO textData;	
	// Use this for initialization
	void Start () {
		
	}

	public void showMsg(string _text)
	{
		textMsg.text=_text;
	}
	
	public void pressedClozeBtn()
	{
		GetComponent<Animator>().SetInteger("intPar",2);
	}
	
	public void endHideAnim()
	{
		Destroy(gameObject);
	}
	
}
