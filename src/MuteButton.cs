/*
 * A mute toggle for music or sound. The GameObject name of _audioSouce decides which one: "Music"
 * or "Sound". On enable it applies a saved muted state from PlayerPrefs, and each click flips the
 * state and saves it. Music is muted through AudioSource.mute, while sound is muted by
 * deactivating _audioSouceObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class MuteButton : MonoBehaviour {

    public GameObject _muteImage;
    public AudioSource _audioSouce;
    public GameObject _audioSouceObject;
    private bool _clicked;

    public void OnEnable()
    {

        // Only the muted case (a saved value of 1) is applied here. A saved value of 0 leaves the
        // mute image and the source as they are.
        if (_audioSouce.name == "Music"  && PlayerPrefs.GetInt("MusicBool") == 1)
        {

            _muteImage.SetActive(true);
            _audioSouce.mute = true;
        }

        if (_audioSouce.name == "Sound" && PlayerPrefs.GetInt("SoundBool") == 1)
        {

            _muteImage.SetActive(true);
            _audioSouceObject.SetActive(false);
        }

        // _clicked follows the visible mute image, so the first click flips the state the player
        // currently sees. A missing image counts as unmuted.
        _clicked = _muteImage != null && _muteImage.activeSelf;

    
    }

    public void OnClick()
    {
        _clicked = !_clicked;
        _muteImage.SetActive(_clicked);

        if (_audioSouce != null)
        {
            _audioSouce.mute = _clicked;

            if (_audioSouce.name == "Music")
            {
                // "MusicBool" is written only when the source's object is named "Music", storing 1
                // for muted and 0 for unmuted.
                PlayerPrefs.SetInt("MusicBool", _clicked ? 1 : 0);
            }
        }

        // Any button that has _audioSouceObject assigned writes "SoundBool", whatever its source
        // is named.
        if (_audioSouceObject != null)
        {
            _audioSouceObject.SetActive(!_clicked);


            if (_clicked)
            {
                
                PlayerPrefs.SetInt("SoundBool", 1);
            }
            else
            {

                PlayerPrefs.SetInt("SoundBool", 0);

            }
            Debug.Log(PlayerPrefs.GetInt("SoundBool"));
        }
    }
}
