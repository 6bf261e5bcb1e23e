using CyleBex.Events;

/// <summary>
/// Mutes or unmutes one mixer group. Sent by the settings toggles, the mute inputs and the
/// tutorial; the AudioManager applies it.
/// </summary>
public class MuteEvent : MSEvent
{
    public AudioMixerType MixerType;
    public bool Muted;
}
