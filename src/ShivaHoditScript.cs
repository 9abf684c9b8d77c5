/*
 * Switches one AudioSource between stay, go and run clips as the state hooks are called. Playback
 * is skipped while SoundManager reports sound muted.
 */
using UnityEngine;

public class ShivaHoditScript : EnemiHoditBasicScript {
    
	private AudioSource audioSource;

	public AudioClip stayClip;
	public AudioClip goClip;
	public AudioClip runClip;

    
	public override void myStart(){

		// Requires an AudioSource on this object; volume is copied from SoundManager only here.
		audioSource = GetComponent<AudioSource>();
		audioSource.volume = SoundManager.GetSoundVolume();
	}
    
    
	public override void setStay(){
        
		if (!SoundManager.GetSoundMuted ()) {
			audioSource.clip = stayClip;
			audioSource.Play();
		}
	}
    
	public override void setGo(){
        
		if (!SoundManager.GetSoundMuted ()) {
			audioSource.clip = goClip;
			audioSource.Play();
		}
	}
    
	public override void setRun(){
        
		if (!SoundManager.GetSoundMuted ()) {
			audioSource.clip = runClip;
			audioSource.Play();
		}
	}
    
	/// <summary>
	/// Not gated on mute, so any playing clip is silenced.
	/// </summary>
	public override void setStop(){
		audioSource.Stop();
	}
}
