using UnityEngine;
using UnityEngine.UI;

public class VolumeSlider : MonoBehaviour {

    public AudioSource _audioSource;

    // Use this for initialization
    void Start () {

        if (transform.name == "Music slider")
        {
            // Loads volume
            GetComponent<Slider>().value = PlayerPrefs.GetFloat("Music", 1);
            
        }

        if (transform.name == "Sound slider")
        {
            // Loads volume
            GetComponent<Slider>().value = PlayerPrefs.GetFloat("Sound", 1);

        }

        // The source takes its own slider's value.
        _audioSource.volume = GetComponent<Slider>().value;

    }
	
	// Called when slider is changed
    public void OnValueChanged(float volume)
    {
        _audioSource.volume = volume;

        // Saved only when the source's object name is "Sound" or "Music".
        if (_audioSource.name == "Sound")
        {
            PlayerPrefs.SetFloat("Sound", volume);
        }

        if (_audioSource.name == "Music")
        {
            PlayerPrefs.SetFloat("Music", volume);
        }
    }
}
