using UnityEngine;
using UnityEngine.UI;

public class PanelDetalNumbersItem : MonoBehaviour
{
    public Sprite[] statesArray;

    // Use this for initialization
    void Start () {
        // Starts on index 1, so statesArray needs at least two sprites.
        setState(1);
    }

    public void setState(int state)
    {
        // state indexes statesArray directly and must be below its length.
        GetComponent<Image>().sprite = statesArray[state];
        GetComponent<Image>().SetNativeSize();
    }

    // Update is called once per frame
    void Update () {
		
	}
}
