using System.Collections;
using UnityEngine;

/// <summary>
/// One of the monsters shown on the main menu. The Animator parameter "intPar" drives it: 1 stands,
/// 2 attacks. Objects without an Animator are only shown and hidden.
/// </summary>
public class EnemieMainMenuScript : MonoBehaviour
{
    // How long the attack plays before the monster stands again.
    public float atakaTime = 1.5f;

    private Animator animator;

    private Animator getAnimator()
    {
        if (!animator)
        {
            animator = GetComponent<Animator>();
        }
        return animator;
    }

    /// <summary>
    /// Activating resets the Animator, so the parameter is set after SetActive.
    /// </summary>
    public void show()
    {
        gameObject.SetActive(true);
        if (getAnimator())
        {
            animator.SetInteger("intPar", 1);
        }
    }

    public void hide()
    {
        gameObject.SetActive(false);
    }

    public void playAtaka()
    {
        if (!gameObject.activeInHierarchy || !getAnimator())
        {
            return;
        }
        animator.SetInteger("intPar", 2);
        StopAllCoroutines();
        StartCoroutine(standAfterAtaka());
    }

    private IEnumerator standAfterAtaka()
    {
        yield return new WaitForSeconds(atakaTime);
        animator.SetInteger("intPar", 1);
    }
}
