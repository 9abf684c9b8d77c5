using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemieDeadTransparentFade : MonoBehaviour
{

    public Animator animator;

    /// <summary>
    /// The Animator's "intPar" chooses the fade; the object is destroyed four seconds later
    /// whatever the animation length.
    /// </summary>
    public void show(int ind)
    {
        animator.SetInteger("intPar", ind);
        // Each call starts another timer, so repeated calls queue extra destroys.
        StartCoroutine(destroyNumerator());
    }
    IEnumerator destroyNumerator()
    {
        yield return new WaitForSeconds(4f);
        Destroy(this.gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
