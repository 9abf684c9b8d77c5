/*
 * Switches two speech bubbles, hero and person, each made of a cloud object and a text object, and
 * sets the text of the bubble it shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogPanelUImanager : MonoBehaviour 
{
	public GameObject cloudPerson;
	public GameObject cloudHero;

	public GameObject textPerson;
	public GameObject textHero;

	void Start ()
	{
		// Starts hidden; the show methods never hide the other bubble, so callers run hideAll
		// first.
		hideAll ();
	}

	public void hideAll()
	{
		cloudPerson.SetActive(false);
		cloudHero.SetActive(false);

		textPerson.SetActive(false);
		textHero.SetActive(false);
	}

	public void showHeroText (string _s)
	{
		cloudHero.SetActive(true);
		textHero.SetActive(true);

		textHero.GetComponent<Text>().text = _s;
	}

	public void showPersonText (string _s)
	{
		cloudPerson.SetActive(true);
		textPerson.SetActive(true);

		textPerson.GetComponent<Text>().text = _s;
	}
}
