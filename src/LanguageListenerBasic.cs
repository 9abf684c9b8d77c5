using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class LanguageListenerBasic : MonoBehaviour {

	//creates objects according to language from passed path 
	[SerializeField]
	private string resourcesPath = null;

	private GameObject currGO;

	public GameObject parentGO;


	/// <summary>
	/// Listening only while enabled, so a disabled object never rebuilds on language change.
	/// </summary>
	void OnEnable()
	{
		EventManager.StartListening(
			MyEventsNames.LANGUAGE_CHANGED, langChanged
		);
	}
	void OnDisable()
	{
		EventManager.StopListening(
			MyEventsNames.LANGUAGE_CHANGED, langChanged
		);
	}
	public void langChanged(string _s, bool isHeroMadeEvent)
	{
		addGoFromResources();
	} 
	// Use this for initialization
	void Start () {
		addGoFromResources();
	}
	void addGoFromResources()
	{

		// Prefab path is resourcesPath followed by the current language's name, so each language
		// needs its own prefab under Resources.
		string path = resourcesPath + MenuMain.Instance.getCurrLang().ToString();
		GameObject prefabGO = Resources.Load(path) as GameObject;

		// Destroying a null currGO on the first call does nothing; the old object is removed
		// before its replacement is created under parentGO.
		Destroy(currGO);


		currGO = Instantiate(prefabGO, parentGO.transform);

	}

	// Update is called once per frame
	void Update () {

	}
}
