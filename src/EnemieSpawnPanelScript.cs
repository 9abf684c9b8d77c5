/*
 * Drives this panel's Animator: show sets integer intPar to 1, hide sets 2, using the Animator
 * cached in Start.
 */
using UnityEngine;

public class EnemieSpawnPanelScript : MonoBehaviour
{

    private Animator animator;
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    public void show()
    {
        animator.SetInteger("intPar", 1);
    }

    public void hide()
    {
        animator.SetInteger("intPar", 2);
    }
	
	void Update ()
    {
    }
}
