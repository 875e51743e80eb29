/*
 * Counts down _timeLimitInSeconds from the moment the TimerStarter is reached and is met when time
 * runs out. Until then the limit is infinite, so the condition cannot be met.
 */
using UnityEngine;

public class TimeCondition : MissionCondition 
{
	public TimerStarter _startTrigger;
	public TimerLabel _label;
	public int _timeLimitInSeconds = 60;

	private float _timeStart;
	private float _elapsedTime;
	private float _timeLimit = Mathf.Infinity;

	public int RemainingTime
	{
		get { return (int)(_timeLimit - _elapsedTime); }
	}

	public void StartTimer()
	{
		// Each StartReached restarts the clock, so entering the start trigger again resets the
		// countdown.
		_timeStart = Time.time;
		_timeLimit = _timeLimitInSeconds;
		_label.Timer = this;
		_label.gameObject.SetActive(true);
	}

	private void OnEnable()
	{
		_startTrigger.StartReached += StartTimer;
	}

	private void OnDisable()
	{
		_startTrigger.StartReached -= StartTimer;
	}

	private void Update()
	{
		_elapsedTime = Time.time - _timeStart;
		if (_elapsedTime >= _timeLimit)
		{
			IsConditionMet = true;
		}
	}
}
