using System;
using UnityEngine;

/// <summary>
/// Counts level completions, deaths and target hits across launches, and makes an achievement ready
/// to claim when its count reaches the goal.
/// </summary>
public class Achievements : MonoBehaviour
{
	public enum Counter { LevelComplete, Death, HitTarget }

	/// <summary>
	/// One achievement: its title (the card's, which keys its state), what it counts and how many.
	/// </summary>
	[Serializable]
	public class Goal
	{
		public string _title;
		public Counter _counter;
		public int _count = 1;
	}

	public Goal[] _goals = new Goal[0];

	public void OnLevelComplete()
	{
		Count(Counter.LevelComplete);
	}

	public void OnDeath()
	{
		Count(Counter.Death);
	}

	public void OnHitTarget()
	{
		Count(Counter.HitTarget);
	}

	/// <summary>
	/// The count is kept under "Count" plus the counter's name, e.g. "CountDeath"; only a locked (0)
	/// achievement becomes ready (1), so a claimed one (2) stays claimed.
	/// </summary>
	private void Count(Counter counter)
	{
		string key = "Count" + counter;
		int count = PlayerPrefs.GetInt(key) + 1;
		PlayerPrefs.SetInt(key, count);

		foreach (Goal goal in _goals)
		{
			if (goal._counter == counter && count >= goal._count && PlayerPrefs.GetInt("Achievement" + goal._title) == 0)
			{
				PlayerPrefs.SetInt("Achievement" + goal._title, 1);
			}
		}
		PlayerPrefs.Save();
	}
}
