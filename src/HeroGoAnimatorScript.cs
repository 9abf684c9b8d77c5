/*
 * playStepSound plays a random footstep at volume 0.2 if the hero is grounded. It picks the sound
 * set from HeroScript.floorType.
 */
using UnityEngine;

public class HeroGoAnimatorScript : MonoBehaviour {
    
	public HeroScript heroScript;
    
#region пол и звуки					
	private int floorType;
	private int currStepSoundInd;
	private int[] floorSoundsAr = new int[]{1,2,3,4};
	private int[] ventSoundsAr = new int[]{27,28,29,30};
	private int[] derevSoundsAr = new int[]{5,6,7,8};
#endregion
    
    
	void Start () {	   
	}
    
	void Update () {	   
	}
    
	public void playStepSound(){
        
		floorType = heroScript.floorType;
        
		if (heroScript.isGrounded) {
			// The integer Range excludes 4, so the index is 0..3, matching the four entries in
			// each array.
			int soundType = UnityEngine.Random.Range(0,4);
            
			if (floorType == 0) {
				SoundManager.PlaySound (floorSoundsAr [soundType]).SetVolume (0.2f);
			} else if (floorType == 1) {
				SoundManager.PlaySound (ventSoundsAr [soundType]).SetVolume (0.2f);
			} else {
				SoundManager.PlaySound (derevSoundsAr [soundType]).SetVolume (0.2f);
			}
            
			currStepSoundInd ++ ;
			if (currStepSoundInd > 3) {
				currStepSoundInd = 0;
			}
		}
	}

}
