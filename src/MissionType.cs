/// <summary>
/// What a map mark stands for: a waypoint to fly through or a drop-off zone.
/// </summary>
public enum MissionType
{
	CheckPoint,
	Drop
}
