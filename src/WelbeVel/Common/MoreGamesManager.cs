/*
 * Awake stores the latest instance in the static Instance field, so other code can call
 * Instance.Show to activate the assigned panel.
 */
using UnityEngine;

namespace WelbeVel.Common
{
    /// <summary>
    /// Opens the more-games panel.
    /// </summary>
    public class MoreGamesManager : MonoBehaviour
    {
        public static MoreGamesManager Instance;

        public GameObject panel;

        private void Awake()
        {
            Instance = this;
        }

        public void Show()
        {
            panel.SetActive(true);
        }
    }
}
