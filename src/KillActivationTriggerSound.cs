using UnityEngine;

public class KillActivationTriggerSound : MonoBehaviour
{
    private AudioSource audioSorse;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void playActivationSound()
    {
        // The AudioSource is fetched on each call, so one must be on this GameObject; volume is
        // reapplied every time so settings changes take effect.
        audioSorse = GetComponent<AudioSource>();
        audioSorse.volume = SoundManager.GetSoundVolume();

        if (!SoundManager.GetSoundMuted())
        {
            audioSorse.Play();
        }
    }
}
