/// <summary>
/// What happened to a mission, for analytics.
/// </summary>
public enum MissionAction
{
	END
}
