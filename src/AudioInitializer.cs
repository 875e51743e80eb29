/*
 * Applies the saved mute and volume settings to this object's AudioSource once, at Start. _isMusic
 * picks whether the music settings or the sound settings from PlayerPrefsHelper are used.
 */
using UnityEngine;

/// <summary>
/// The attribute makes sure an AudioSource is present, so the GetComponent call in Start finds one.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AudioInitializer : MonoBehaviour
{
    [SerializeField]
    private bool _isMusic;

    private void Start()
    {
        AudioSource source = GetComponent<AudioSource>();

        if (_isMusic)
        {
            source.mute = PlayerPrefsHelper.GetMusicMute();
            source.volume = PlayerPrefsHelper.GetMusicVolume();
        }
        else
        {
            source.mute = PlayerPrefsHelper.GetSoundMute();
            source.volume = PlayerPrefsHelper.GetSoundVolume();
        }
    }
}
