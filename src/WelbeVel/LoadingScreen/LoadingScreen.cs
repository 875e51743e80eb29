using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace WelbeVel.LoadingScreen
{
    /// <summary>
    /// Shows its screen while a scene loads.
    /// </summary>
    public class LoadingScreen : Singleton<LoadingScreen>
    {
        public GameObject screen;

        /// <summary>
        /// Shows the loading screen, loads the scene and hides the screen once the scene is in.
        /// </summary>
        public void Load(string sceneName)
        {
            if (screen != null)
            {
                screen.SetActive(true);
            }
            SceneManager.LoadScene(sceneName);
            StartCoroutine(HideWhenLoaded());
        }

        private IEnumerator HideWhenLoaded()
        {
            // The scene loads at the end of this frame; the next frame runs in it.
            yield return null;
            yield return null;
            if (screen != null)
            {
                screen.SetActive(false);
            }
        }
    }
}
