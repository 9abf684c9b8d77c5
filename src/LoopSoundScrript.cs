using UnityEngine;

public class LoopSoundScrript : MonoBehaviour {

	public AudioSource audioSorse;

	// Use this for initialization
	void Start () {
		audioSorse.volume = SoundManager.GetSoundVolume();

		audioSorse.Stop();


	}

	// Update is called once per frame
	void Update ()
	{
		
	}


	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.CompareTag("hero"))
		{
			// Volume is read again on each entry so changes made since Start are applied.
			audioSorse.volume = SoundManager.GetSoundVolume();
			
			//if the sounds are unmuted, play the sound:
			if(!SoundManager.GetSoundMuted())
			{
				audioSorse.Play();
			}
		}
	}

	
	void OnTriggerExit(Collider other)
	{
		// Only the hero stops the loop; other colliders leaving do not interrupt it.
		if(other.gameObject.CompareTag("hero"))
		{
			audioSorse.Stop();
		}
	}
}
