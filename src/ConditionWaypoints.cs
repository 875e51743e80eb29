/*
 * Leads the player through Waypoints one at a time: only the current waypoint is active and
 * subscribed, and reaching it deactivates it and activates the next. Each active waypoint is also
 * published to the parent Mission as a checkpoint landmark.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ConditionWaypoints : MissionCondition
{
	public List<MissionWaypoint> Waypoints;
	private int _currentWaypoint;

	/// <summary>
	/// Shared by all instances, so each condition gets its own _conditionID and landmark IDs such
	/// as "Waypoint_0_2" stay distinct between conditions.
	/// </summary>
	private static int ConditionCount = 0;
	private int _conditionID;
	private Mission Parent;

    public event Action<LandmarkMessageEvent> OnNext;

	private void Start()
	{
		_conditionID = ConditionCount++;
		Parent = transform.GetComponent<Mission>();

		if (Waypoints.Count > 0)
		{
			Waypoints[_currentWaypoint].WaypointReached += OnWaypointReached;
			Waypoints[_currentWaypoint].gameObject.SetActive(true);

			if (Parent != null)
				Parent.AddLandMark("Waypoint_" + _conditionID + "_" + _currentWaypoint, Waypoints[_currentWaypoint].transform.position, MissionType.CheckPoint);
		}
		else
		{
			// With no waypoints nothing is subscribed, so this condition is never met.
			Debug.LogError("Waypoint list empty.");
		}
	}

	private void OnWaypointReached()
	{
		Waypoints[_currentWaypoint].WaypointReached -= OnWaypointReached;
		Waypoints[_currentWaypoint].gameObject.SetActive(false);

		if (Parent != null)
			Parent.RemoveLandMark("Waypoint_" + _conditionID + "_" + _currentWaypoint);

		_currentWaypoint++;

		// With three waypoints, reaching index 2 raises _currentWaypoint to 3, which meets the
		// condition.
		if (_currentWaypoint >= Waypoints.Count)
		{
			IsConditionMet = true;
		}
		else
		{
			Waypoints[_currentWaypoint].WaypointReached += OnWaypointReached;
			Waypoints[_currentWaypoint].gameObject.SetActive(true);

			if (Parent != null)
				Parent.AddLandMark("Waypoint_" + _conditionID + "_" + _currentWaypoint, Waypoints[_currentWaypoint].transform.position, MissionType.CheckPoint);
		}
	}
}
