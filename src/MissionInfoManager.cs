using UnityEngine;

/// <summary>
/// Missions in plane order; index 0 is the mission used by free flight and the GameManager default.
/// </summary>
public class MissionInfoManager : MonoBehaviour
{
	/// <summary>
	/// The mission infos, must be in order of planes if shown directly in the hangar
	/// </summary>
	public MissionInfo[] _missionInfos;

	/// <summary>
	/// Gets the index of the mission info.
	/// </summary>
	/// <returns>The mission info index.</returns>
	/// <param name="id">The id of the MissionInfo.</param>
	public int GetMissionInfoIndex(int id)
	{
		for (int i = 0; i < _missionInfos.Length; i++)
		{
			if (_missionInfos[i]._id == id)
			{
				return i;
			}
		}

		// An unknown id logs an error and returns 0, the free-flight entry, so callers still get a
		// valid index.
		Debug.LogError("MissionInfo not found.");
		return 0;
	}
}
