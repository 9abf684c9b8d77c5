/*
 * Draws each collision contact normal as a red debug ray and plays a click sound for impacts
 * faster than 2 units per second.
 */
using UnityEngine;

public class DynamicBoxScript : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }

    void OnCollisionEnter(Collision collision)
    {
        foreach (ContactPoint contact in collision.contacts)
        {
            Debug.DrawRay(contact.point, contact.normal, Color.red);
        }

        // relativeVelocity is the closing speed of the two bodies, so a box resting on a slowly
        // moving object stays silent.
        if (collision.relativeVelocity.magnitude > 2f)
        {
            SoundManager.PlaySound(SoundsIDenum.CLIK);
        }
    }
}
