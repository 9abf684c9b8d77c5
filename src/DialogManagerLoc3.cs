/*
 * Shows one dialog line from the DialogData asset on the scene's dialog panel, in the current
 * language and in the hero or person bubble. Clicking is enabled again after the given delay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class DialogManagerLoc3 : MonoBehaviour
{
	public DialogData data;

	public GameObject dialogPanel;

	int currDialogItem;

	string dialogStateKey = "dialogLoc3PlayerPrefsState";

	bool mayClick = true;

	void Start ()
	{
		// Looks the panel up by name at start, which replaces any value set in the inspector.
		dialogPanel = GameObject.Find("dialogPanel");
	}

	public void btnChelPressed ()
	{

	}

	public void btnDoNotTouchPressed ()
	{

	}

	void showDialogItem (int _ind, float _delay)
	{
		// Clears both bubbles first, so only the chosen speaker's text stays visible.
		dialogPanel.GetComponent<DialogPanelUImanager>().hideAll();

		// itemMaster and dialogItems share one index: true shows the hero bubble and false shows
		// the person bubble.
		if (data.itemMaster [_ind])
			// <summary> реплика первого персонажа </summary>

			dialogPanel.GetComponent<DialogPanelUImanager>().showHeroText(data.dialogItems[_ind].textItems[MenuMain.Instance.getCurrLang()]);

		else
			// <summary> реплика второго персонажа </summary>

			dialogPanel.GetComponent<DialogPanelUImanager>().showPersonText(data.dialogItems[_ind].textItems[MenuMain.Instance.getCurrLang()]);


		StartCoroutine (mayClickToTrue(_delay));
	}

	IEnumerator mayClickToTrue (float _delay)
	{
		yield return new WaitForSeconds (_delay);
		mayClick = true;
	}

	IEnumerator hideAll (float _delay)
	{
		yield return new WaitForSeconds (_delay);
		dialogPanel.GetComponent<DialogPanelUImanager>().hideAll();
	}

	void Update ()
	{
	}
}
