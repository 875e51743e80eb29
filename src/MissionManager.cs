/*
 * Activates the mission object at the GameManager's CurrentMission index; a null slot activates
 * nothing.
 */
using UnityEngine;

public class MissionManager : MonoBehaviour
{
	public GameObject[] _missions;
    public MissionMeta[] Meta;

    private void Start()
	{
		GameManager manager = FindObjectOfType<GameManager>();
		GameObject mission = _missions[manager.CurrentMission];
		if (mission != null)
		{
			mission.SetActive(true);
		}
	}
}
