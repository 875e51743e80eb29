/*
 * The static _once flag makes the popup show only on the first Start in an app run. Later scene
 * loads skip it.
 */
using UnityEngine;

public class VideoPopup : MonoBehaviour
{
    public GameObject _videoPopup;
    private static bool _once = false;

    void Start ()
    {
        if (!_once)
        {
            _videoPopup.SetActive(true);
            _once = true;
        }
    }
}
