using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// Widens an orthographic camera on screens narrower than 16:9 so the 1024x576 design width stays
/// in view.
/// </summary>
public class CameraResize : MonoBehaviour {
    float currWidth;
    float currHeight;

    float factorWidth;
    float factorHeight;
    
    

    [Header("только для ортографик камеры")]
    public float factor;             //отношение ортографик
    

    float targetWidth=1024;			//ширина на которую рассчитан масштаб по ширине
    float targetHeight=576;
    

    // Use this for initialization
    void Start () {

        currWidth=Screen.width;
        currHeight=Screen.height;
        
        factorWidth=currWidth/targetWidth;
        factorHeight=currHeight/targetHeight;
        
        // Ratio of screen aspect to 16:9; for example 1024x768 gives 1.0/1.333, about 0.75.
        factor = factorWidth/factorHeight;

        // Only narrower screens grow the size, for example 5/0.75 to about 6.67; wider screens
        // keep their size.
        if(factor<1)
        {
            gameObject.GetComponent<Camera>().orthographicSize = gameObject.GetComponent<Camera>().orthographicSize/factor;
        }
        
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
