/*
 * Copies the aircraft's IsCrashed flag into IsConditionMet each frame, and disables itself when no
 * aircraft is assigned.
 */
using UnityEngine;

public class ConditionCrash : MissionCondition
{
	public Aircraft _aircraft;

	private void Start()
	{
		if (_aircraft == null)
		{
			Debug.LogError("No aircraft");
			enabled = false;
		}
	}

	private void Update()
	{
		IsConditionMet = _aircraft.IsCrashed;
	}
}
