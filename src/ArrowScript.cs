/*
 * A fired projectile that sticks to whatever it hits first. Start pushes it forward once. The
 * first collision freezes it and parents it to the object it hit. An enemy is then notified and
 * the arrow is removed at once; for anything else the wall sound plays and the arrow is removed
 * two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

public class ArrowScript : MonoBehaviour {
    public Rigidbody rb;
    bool mayAttach = true;

    public AudioSource audioSource;
    public AudioClip wallClip;
    public AudioClip enemieClip;
    
    void Start () {
        fire();
    }
    
    public void fire()
    {
        // A single impulse of 15 along the arrow's forward axis; after that only physics moves it.
        rb.AddForce(transform.forward*15, ForceMode.Impulse);
    }
    
    void OnCollisionEnter(Collision collision)
    {
        
        // Later contacts are ignored, so the sound and the enemy notification happen once per
        // arrow.
        if(mayAttach==false)
        {
            return;
        }
        
        mayAttach=false;
        rb.isKinematic = true;
        // Making the body kinematic and reparenting it keeps the arrow fixed on the hit object and
        // moving with it.
        transform.parent = collision.transform;

        if(collision.gameObject.CompareTag("hitEnemieTag"))
        {
            collision.gameObject.GetComponent<ArrowHitEnemie>().hitToMe();
            
            Debug.Log("Destroy Arrow on hitEnemieTag");
            audioSource.volume=SoundManager.GetSoundVolume();
            if(SoundManager.GetSoundMuted()==false)
            {
                AudioSource.PlayClipAtPoint(enemieClip, transform.position, audioSource.volume);
            }
            // The arrow is destroyed in the same frame; the hit sound plays from its own
            // temporary source at the hit point.
            Destroy(gameObject);

            return;
            
        }
        else
        {
            audioSource.volume=SoundManager.GetSoundVolume();
            if(SoundManager.GetSoundMuted()==false)
            {
                 audioSource.PlayOneShot(wallClip);
            }
            
            StartCoroutine(delayForDestroy());
        }
    }


    IEnumerator delayForDestroy()
    {
        yield return new WaitForSeconds(2f);
        
        Debug.Log("Destroy Arrow on delay");
        Destroy(gameObject);
    }
    
	
	void Update () {
		
	}
}
