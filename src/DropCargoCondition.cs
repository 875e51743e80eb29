/*
 * Counts deliveries reported by its CargoTriggers and is met once _targetAmount have arrived. For
 * a WIN condition each drop-off is also published to the parent Mission as a Drop landmark.
 */
using UnityEngine;

public class DropCargoCondition : MissionCondition
{
	public CargoTrigger[] _triggers;
	public int _targetAmount = 1;

	private int _hits;
	private int _conditionID;
	private Mission Parent;

	/// <summary>
	/// Shared by all instances, so each condition's landmark IDs stay distinct. An ID is "DropOff"
	/// plus _conditionID, "_" and the 1-based trigger index.
	/// </summary>
	private static int ConditionCount = 0;

	private void Start()
	{
		Parent = GetComponent<Mission>();
		_conditionID = ConditionCount++;

		int idx = 0;
		foreach (CargoTrigger trigger in _triggers)
		{
            idx++;

            if (Parent != null && Type == MissionCondition.ConditionType.WIN)
                Parent.AddLandMark("DropOff" + _conditionID + "_" + idx, trigger.transform.position, MissionType.Drop);
		}
	}

	private void OnEnable()
	{
		foreach (CargoTrigger trigger in _triggers)
		{
			trigger.CargoReceived += OnCargoReceived;
		}
    }

    private void OnDisable()
	{
		foreach (CargoTrigger trigger in _triggers)
		{
			trigger.CargoReceived -= OnCargoReceived;
		}
	}

	private void OnCargoReceived(CargoTrigger trigger)
	{
		_hits++;
        
		// Every event counts. With _targetAmount 2, the second delivery meets the condition, and
		// later ones leave it met without raising the event again.
		if (_hits >= _targetAmount)
		{
			IsConditionMet = true;
		}
		UpdateIndicator();

        GameObject.Find("AchievementManager").GetComponent<Achievements>().OnHitTarget();

        // The delivered drop-off's mark is removed under the 1-based index Start used.
        if (Parent != null && Type == MissionCondition.ConditionType.WIN)
            Parent.RemoveLandMark("DropOff" + _conditionID + "_" + (System.Array.IndexOf(_triggers, trigger) + 1));
    }

	private void UpdateIndicator()
	{
		// The WaterIndicator is optional; when present, each delivery spends one charge.
		WaterIndicator indicator = GetComponent<WaterIndicator>();
		if (indicator != null)
		{
			indicator.SpendCharge();
		}
	}
}
