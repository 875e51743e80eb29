/// <summary>
/// How a mission ended, for analytics.
/// </summary>
public enum MissionResult
{
	SUCCESS,
	FAIL
}
