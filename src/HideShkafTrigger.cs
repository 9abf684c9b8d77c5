/*
 * Closes the linked hidden cabinet when an object tagged "hero" enters this trigger collider.
 */
using UnityEngine;

public class HideShkafTrigger : MonoBehaviour
{
    public HiddenShkafScript shkafScript;

    void Start()
    {

    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("hero"))
        {
            shkafScript.clozeShkaf();
        }
    }
}
