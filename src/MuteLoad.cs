/*
 * Applies the saved music and sound mute state once at Start, using the same name and PlayerPrefs
 * checks as MuteButton.OnEnable. It has no click handling.
 */
using UnityEngine;
using UnityEngine.UI;

public class MuteLoad : MonoBehaviour {
    public GameObject _muteImage;
    public AudioSource _audioSouce;
    public GameObject _audioSouceObject;
    private bool _clicked;

    public void Start()
    {

        if (_audioSouce.name == "Music" && PlayerPrefs.GetInt("MusicBool") == 1)
        {

            _muteImage.SetActive(true);
            _audioSouce.mute = true;
        }

        if (_audioSouce.name == "Sound" && PlayerPrefs.GetInt("SoundBool") == 1)
        {

            _muteImage.SetActive(true);
            _audioSouceObject.SetActive(false);
        }

        // A Unity Object converts to true when it is assigned and not destroyed. So _clicked
        // records whether _muteImage is set, not whether it is active.
        _clicked = _muteImage;


    }
}
