using UnityEngine;

/// <summary>
/// What SoundManager.PlaySound returns: never null, so callers may chain SetVolume. A silent play
/// (id 0, muted, no SoundManager) gets a handle with no source, on which SetVolume does nothing.
/// </summary>
public class SoundHandle
{
    private AudioSource source;

    public SoundHandle(AudioSource _source)
    {
        source = _source;
    }

    /// <summary>
    /// Scales the sound relative to the sound volume setting, e.g. 0.2 for footsteps. The source
    /// volume multiplies the one-shot volume, so this acts on the sound already started.
    /// </summary>
    public void SetVolume(float relativeVolume)
    {
        if (source)
        {
            source.volume = relativeVolume;
        }
    }
}
