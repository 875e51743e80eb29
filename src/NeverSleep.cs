using UnityEngine;

/// <summary>
/// Role: Do not let the phone turn off the screen
/// </summary>
public class NeverSleep : MonoBehaviour
{
	private void Start ()
    {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
}
