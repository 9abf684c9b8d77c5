/*
 * Damage overlay whose show and hide only set the animator's intPar to 1 or 2; the animator
 * controller does the rest.
 */
using UnityEngine;

using UnityEngine.UI;

public class PanelDamageScript : MonoBehaviour {
    Animator animator;


    // Use this for initialization
    void Start () {
        animator = gameObject.GetComponent<Animator>();
    }

    public void show()
    {
        animator.SetInteger("intPar", 1);
    }

    public void hide()
    {
        animator.SetInteger("intPar", 2);
    }
}
