using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sound effects by integer id and keeps the sound and music settings in
/// PlayerPrefs. The clip of id N is named "S" + N; clips are blank placeholders made on demand.
/// The config panel's sliders and on/off buttons call the public setters; the music ones are
/// wired to MenuMain.changeMusicVolume/muteMusic/unMuteMusic as well, after these.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    // How many sounds can be heard at once; each play takes the next source in turn.
    public int sourcesCount = 10;

    private const string SOUND_VOLUME_KEY = "soundManagerSoundVolume";
    private const string SOUND_MUTED_KEY = "soundManagerSoundMuted";
    private const string MUSIC_VOLUME_KEY = "soundManagerMusicVolume";
    private const string MUSIC_MUTED_KEY = "soundManagerMusicMuted";

    private AudioSource[] sources;
    private int nextSourceInd;
    private Dictionary<int, AudioClip> clips = new Dictionary<int, AudioClip>();

    /// <summary>
    /// Only the first instance registers and is kept across scene loads; later ones stay inert.
    /// </summary>
    void Awake()
    {
        if (!Instance)
        {
            Instance = this;
            DontDestroyOnLoad(transform.root.gameObject);
        }
        else
        {
            return;
        }
    }

    public static SoundHandle PlaySound(SoundsIDenum soundId)
    {
        return PlaySound((int) soundId);
    }

    /// <summary>
    /// Id 0 is silence, and nothing plays while the sound is muted or before a SoundManager
    /// exists; a handle is returned in every case. The one-shot volume is the sound volume
    /// setting times the handle's volume, which starts at 1 and is changed by SetVolume.
    /// </summary>
    public static SoundHandle PlaySound(int soundId)
    {
        if (soundId == 0 || GetSoundMuted() || !Instance)
        {
            return new SoundHandle(null);
        }
        return Instance.play(soundId);
    }

    private SoundHandle play(int soundId)
    {
        AudioSource source = getNextSource();
        source.volume = 1f;
        source.PlayOneShot(getClip(soundId), GetSoundVolume());
        return new SoundHandle(source);
    }

    private AudioSource getNextSource()
    {
        if (sources == null)
        {
            sources = new AudioSource[sourcesCount > 0 ? sourcesCount : 1];
            for (int i = 0; i < sources.Length; i++)
            {
                sources[i] = gameObject.AddComponent<AudioSource>();
            }
        }
        AudioSource source = sources[nextSourceInd];
        nextSourceInd = (nextSourceInd + 1) % sources.Length;
        return source;
    }

    private AudioClip getClip(int soundId)
    {
        AudioClip clip;
        if (!clips.TryGetValue(soundId, out clip) || !clip)
        {
            // A blank placeholder of 0.1 s stands for the art of this id.
            clip = AudioClip.Create("S" + soundId.ToString(), 4410, 1, 44100, false);
            clips[soundId] = clip;
        }
        return clip;
    }

    // Settings: volumes are 0..1 (1 when never set), muted is stored as 1.
    public static float GetSoundVolume()
    {
        return PlayerPrefs.HasKey(SOUND_VOLUME_KEY) ? PlayerPrefs.GetFloat(SOUND_VOLUME_KEY) : 1f;
    }

    public static bool GetSoundMuted()
    {
        return PlayerPrefs.HasKey(SOUND_MUTED_KEY) && PlayerPrefs.GetInt(SOUND_MUTED_KEY) == 1;
    }

    public static float GetMusicVolume()
    {
        return PlayerPrefs.HasKey(MUSIC_VOLUME_KEY) ? PlayerPrefs.GetFloat(MUSIC_VOLUME_KEY) : 1f;
    }

    public static bool GetMusicMuted()
    {
        return PlayerPrefs.HasKey(MUSIC_MUTED_KEY) && PlayerPrefs.GetInt(MUSIC_MUTED_KEY) == 1;
    }

    // Sound slider of the config panel.
    public void setSoundVolume(float volume)
    {
        PlayerPrefs.SetFloat(SOUND_VOLUME_KEY, Mathf.Clamp01(volume));
        PlayerPrefs.Save();
    }

    // Music slider of the config panel; MenuMain.changeMusicVolume then reads the new value.
    public void setMusicVolume(float volume)
    {
        PlayerPrefs.SetFloat(MUSIC_VOLUME_KEY, Mathf.Clamp01(volume));
        PlayerPrefs.Save();
    }

    // Sound "on" button: pressing it turns the sound off.
    public void muteSound()
    {
        PlayerPrefs.SetInt(SOUND_MUTED_KEY, 1);
        PlayerPrefs.Save();
    }

    // Sound "off" button: pressing it turns the sound on.
    public void unMuteSound()
    {
        PlayerPrefs.SetInt(SOUND_MUTED_KEY, 0);
        PlayerPrefs.Save();
    }

    // Music "on" button; MenuMain.muteMusic then stops the music.
    public void muteMusic()
    {
        PlayerPrefs.SetInt(MUSIC_MUTED_KEY, 1);
        PlayerPrefs.Save();
    }

    // Music "off" button; MenuMain.unMuteMusic then plays the music again.
    public void unMuteMusic()
    {
        PlayerPrefs.SetInt(MUSIC_MUTED_KEY, 0);
        PlayerPrefs.Save();
    }
}
