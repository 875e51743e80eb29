using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Role: Loads the menu scene on startup, used on the Splash scene
/// </summary>
public class LoadMenu : MonoBehaviour
{
    private const string _sceneName = "Menu";

    private void Start()
    {
		// Stops the screen from dimming before the menu loads.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
        SceneManager.LoadScene(_sceneName);
    }
}
