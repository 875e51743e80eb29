/*
 * Passes the slider's value straight to the aircraft's throttle input.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThrottleSlider : MonoBehaviour
{
	public GAircraft aircraft;

	public void OnValueChanged(float value)
	{
		aircraft.inputThrottle_output = value;
	}
}
