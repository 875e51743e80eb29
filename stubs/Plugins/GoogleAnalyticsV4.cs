// Stand-in for the Google Analytics V4 plug-in: events are logged and kept, not sent.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The analytics tracker of the scene; SentEvents holds each event as "category/action/label/value".
/// </summary>
public class GoogleAnalyticsV4 : MonoBehaviour
{
    public static GoogleAnalyticsV4 instance;

    public List<string> SentEvents = new List<string>();

    private void Awake()
    {
        instance = this;
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        string hit = eventCategory + "/" + eventAction + "/" + eventLabel + "/" + value;
        Debug.Log("Analytics event: " + hit);
        SentEvents.Add(hit);
    }
}
