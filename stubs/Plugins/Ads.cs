// Stand-in for the ad service plug-ins: interstitials and rewarded videos are logged, not shown.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
}

/// <summary>
/// Shows interstitial ads; InterstitialsShown counts them.
/// </summary>
public class AdsHandler : MonoBehaviour
{
    private static AdsHandler _instance;

    public int InterstitialsShown;

    /// <summary>
    /// The one in the scene, or one made on a new GameObject kept across scenes.
    /// </summary>
    public static AdsHandler Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<AdsHandler>();
            }
            if (_instance == null)
            {
                GameObject go = new GameObject("AdsHandler");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<AdsHandler>();
            }
            return _instance;
        }
    }

    public void LoadAd()
    {
        InterstitialsShown++;
        Debug.Log("Ad: interstitial shown (" + InterstitialsShown + ")");
    }
}

/// <summary>
/// Plays rewarded videos.
/// </summary>
public class VideoAdHandler : WelbeVel.Singleton<VideoAdHandler>
{
    /// <summary>
    /// Plays a rewarded video to its end, then calls onFinished.
    /// </summary>
    public void ShowAdvertisement(Action onFinished)
    {
        Debug.Log("Ad: rewarded video played to its end");
        if (onFinished != null)
        {
            onFinished();
        }
    }
}
