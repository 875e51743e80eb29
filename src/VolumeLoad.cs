/*
 * Start sets this object's Slider to the saved "Music" or "Sound" volume, defaulting to 1, chosen
 * by the object's name. _audioSource is never touched here.
 */
using UnityEngine;
using UnityEngine.UI;

public class VolumeLoad : MonoBehaviour {

    public AudioSource _audioSource;

    // Use this for initialization
    void Start () {

        if (transform.name == "Music slider")
        {
            
            GetComponent<Slider>().value = PlayerPrefs.GetFloat("Music", 1);
            
        }

        if (transform.name == "Sound slider")
        {

            GetComponent<Slider>().value = PlayerPrefs.GetFloat("Sound", 1);

        }
    }
}
