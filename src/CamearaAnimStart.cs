/*
 * Plays sounds for a camera animation; endAnimation calls HeroScript.endSpawnAnimation on
 * heroFpsCapsule, then destroys this object.
 */
using UnityEngine;

public class CamearaAnimStart : MonoBehaviour {
    
    
	void Start () {
		SoundManager.PlaySound (109);
	}
    
	void Update () {
        
	}
    
	public void standUpSound(){
		SoundManager.PlaySound (110);
	}
    
    
	public void endAnimation(){
		GameObject.Find ("heroFpsCapsule").GetComponent<HeroScript>().endSpawnAnimation();
		Destroy (this.gameObject);
	}
    
}
