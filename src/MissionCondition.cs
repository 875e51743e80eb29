/*
 * Base for mission conditions. IsConditionMet raises ConditionStatusChanged only when its value
 * actually changes, and Type tells Mission whether a change wins, loses or is ignored.
 */
using System;
using UnityEngine;

public abstract class MissionCondition : MonoBehaviour
{
	public enum ConditionType
	{
		SECONDARY,
		WIN,
		LOSE
	}
	public ConditionType Type;

	public event Action<bool> ConditionStatusChanged;
	private bool _isConditionMet;
	public bool IsConditionMet
	{
		get { return _isConditionMet; }
		protected set 
		{
			if (_isConditionMet == value)
			{
				return;
			}
			_isConditionMet = value;
			ConditionStatusChanged(_isConditionMet);
		}
	} 
}
