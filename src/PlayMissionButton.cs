using UnityEngine;

/// <summary>
/// Role: Asks the GameManager to start playing a mission
/// </summary>
public class PlayMissionButton : MonoBehaviour
{
    public void PlayMission()
    {
        FindObjectOfType<GameManager>().PlayMission();
    }

    public void RestartMission()
    {
        FindObjectOfType<GameManager>().RestartMission();
    }

	public void NextMission()
	{
		FindObjectOfType<GameManager> ().NextMission ();
	}
}
