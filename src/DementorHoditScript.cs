/*
 * Plays this object's AudioSource according to SoundManager's volume and mute settings, starting
 * or stopping it when myStart runs, replaying it on setStay unless muted, and stopping it on
 * setStop.
 */
using UnityEngine;

public class DementorHoditScript : EnemiHoditBasicScript
{

    AudioSource audioSource;

    public override void myStart()
    {
        // setStay and setStop use the reference cached here, so myStart must run before them.
        audioSource = GetComponent<AudioSource>();

        audioSource.volume = SoundManager.GetSoundVolume();
        if (SoundManager.GetSoundMuted())
        {
            audioSource.Stop();
        }
        else
        {
            audioSource.Play();
        }
    }

    public override void setStay()
    {
        if (!SoundManager.GetSoundMuted())
        {
            audioSource.Play();
        }
    }

    public override void setGo()
    {
    }

    public override void setRun()
    {
    }

    public override void setStop()
    {
        audioSource.Stop();
    }
}
