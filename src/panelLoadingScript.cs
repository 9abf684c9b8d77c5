/*
 * Loading panel whose show and hide start and stop the rotation of the LoadingAnimScript on
 * loadAnimGO.
 */
using UnityEngine;

using UnityEngine.UI;

public class panelLoadingScript : MonoBehaviour {

    public GameObject loadAnimGO;

	public void show()
    {
        loadAnimGO.GetComponent<LoadingAnimScript>().startRotate();
    }

    public void hide()
    {
       loadAnimGO.GetComponent<LoadingAnimScript>().stopRotate();
    }
	
	void Start () {
		
	}
	
	void Update () {
		
	}
}
