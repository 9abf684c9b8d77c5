/*
 * Flips the Image sprite between imageAr entries 0 and 1, starting on entry 1, each time more than
 * a second of frame time has built up; other entries are never shown.
 */
using UnityEngine;



using UnityEngine.UI;



public class ChangeImageByTimer : MonoBehaviour {
    public Sprite[] imageAr;

    int currState=0;

    float currDeltaTime= 0;
    float timeToChangeImage=1.0f;
    

	// Use this for initialization
	void Start () {
        changeImage();
    }

    void changeImage()
    {
        currState++;
        if(currState>1)
        {
            currState=0;
        }
        GetComponent<Image>().sprite = imageAr[currState];
    }
	
	// Update is called once per frame
	void Update () {
	 	currDeltaTime+=Time.deltaTime;
	 	if(currDeltaTime>timeToChangeImage)
		{
			currDeltaTime=0;
			changeImage();	
		}
	}
}
