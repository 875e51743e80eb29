using UnityEngine;

namespace WelbeVel
{
    /// <summary>
    /// One component of type T for the whole game, kept across scenes.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        /// <summary>
        /// The one kept, found in the scene or made on a new GameObject where there is none.
        /// </summary>
        public static T instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<T>();
                }
                if (_instance == null)
                {
                    // Awake, run inside AddComponent, already stores it.
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return _instance;
            }
        }

        /// <summary>
        /// The first one is kept across scene loads; a later one destroys its own object.
        /// </summary>
        protected virtual void Awake()
        {
            if (_instance != null && _instance != this)
            {
                Destroy(gameObject);
                return;
            }
            _instance = this as T;
            DontDestroyOnLoad(gameObject);
        }
    }
}
