/*
 * Plays sound 66 once, when a collider tagged heroUpalKolya enters this trigger while
 * isHeroUpalKolya is set, and then clears that flag.
 */
using UnityEngine;

public class CameraAnimDeadScript : MonoBehaviour {
    
    
    
    
	public bool isHeroUpalKolya;
    
	void Start () {	   
	}

	void Update () {	   
	}

    
	void OnTriggerEnter(Collider other){
		if (other.gameObject.CompareTag ("heroUpalKolya")) {
			if (isHeroUpalKolya) {
                
				isHeroUpalKolya = false;
				SoundManager.PlaySound (66);
			}
		}
	}
}
