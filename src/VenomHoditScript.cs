/*
 * Drives one AudioSource from the state hooks, using stayGoClip for both stay and go and runClip
 * for run. Nothing starts while SoundManager reports muted.
 */
using UnityEngine;

public class VenomHoditScript : EnemiHoditBasicScript {
    
	private AudioSource audioSource;
    
	public AudioClip stayGoClip;
	public AudioClip runClip;
    
    
	public override void myStart(){
		// Requires an AudioSource on this object; volume is copied from SoundManager only here.
		audioSource = GetComponent<AudioSource>();
		audioSource.volume = SoundManager.GetSoundVolume();
	}
    
    
	public override void setStay(){
		if (!SoundManager.GetSoundMuted ()) {
			audioSource.clip = stayGoClip;
			audioSource.Play();
		}
	}
    
	public override void setGo(){
		if (!SoundManager.GetSoundMuted ()) {
			audioSource.clip = stayGoClip;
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
	/// Stop runs even when muted, so it always silences the source.
	/// </summary>
	public override void setStop(){
		audioSource.Stop();
	}
}
