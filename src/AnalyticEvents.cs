/// <summary>
/// Sends the game's analytics events to GoogleAnalyticsV4, when the scene has one.
/// </summary>
public static class AnalyticEvents
{
	/// <summary>
	/// Sent as category "Mission", action e.g. "END_SUCCESS", label the mission's name.
	/// </summary>
	public static void Mission(string missionName, MissionAction action, MissionResult result)
	{
		Send("Mission", action + "_" + result, missionName);
	}

	public static void AchievementClaimed(string title)
	{
		Send("Achievement", "Claimed", title);
	}

	public static void ClickedOnRateGame()
	{
		Send("RateGame", "Clicked", "RateUs");
	}

	private static void Send(string category, string action, string label)
	{
		if (GoogleAnalyticsV4.instance != null) GoogleAnalyticsV4.instance.LogEvent(category, action, label, 1);
	}
}
