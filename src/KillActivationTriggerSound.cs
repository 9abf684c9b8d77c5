using UnityEngine;

public class KillActivationTriggerSound : MonoBehaviour
{
    private AudioSource audioSource;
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
        audioSource = GetComponent<AudioSource>();
        audioSource.volume = SoundManager.GetSoundVolume();

        if (!SoundManager.GetSoundMuted())
        {
            audioSource.Play();
        }
    }
}
