/*
 * Shows a TimeCondition's remaining seconds as minutes and seconds each frame, and recolors the
 * text below 10 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerLabel : MonoBehaviour
{
	private const int secondsPerMinute = 60;
	private const string _minutesFormat = "00:";
	private const string _secondsFormat = "00";

	public TimeCondition Timer
	{
		set { _timer = value; }
	}

	private TimeCondition _timer;
	private Text _label;

	private void OnEnable()
	{
		// Timer must be assigned before activation, as TimeCondition.StartTimer does; otherwise
		// the label deactivates itself.
		if (_timer == null)
		{
			Debug.LogError("No TimeCondition");
			gameObject.SetActive(false);
		}
	}

	private void Start()
	{
		_label = GetComponent<Text>();
	}

	private void Update()
	{
		_label.text = Format(_timer.RemainingTime);
		if (_timer.RemainingTime < 10)
		{
			_label.color = new Color(211f, 0f, 0f, 255f);
		}
	}

	private string Format(int seconds)
	{
		// 125 seconds gives 2 minutes and 5 seconds, formatted as "02:05".
		int minutes = seconds / secondsPerMinute;
		int secs = seconds % secondsPerMinute;
		return minutes.ToString(_minutesFormat)+ secs.ToString(_secondsFormat);
	}
}
