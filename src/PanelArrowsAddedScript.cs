/*
 * Pop-up showing how many arrows were added: show(5) sets the text to "+5" and starts the show
 * animation, and endAnim sets intPar to 2.
 */
using UnityEngine;

using UnityEngine.UI;

public class PanelArrowsAddedScript : MonoBehaviour {
    Animator animator;
    public Text addCountText;

    // Use this for initialization
    void Start () {
        animator = gameObject.GetComponent<Animator>();
    }

    public void show(int countToShow)
    {
        Debug.Log("PanelArrowsAddedScript.show");
        addCountText.text="+"+countToShow.ToString();
        animator.SetInteger("intPar", 1);
        Debug.Log("PanelArrowsAddedScript.show1");
    }

    public void endAnim()
    {
        animator.SetInteger("intPar", 2);
    }

    void Update () {
        
    }
}
