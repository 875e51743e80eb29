/*
 * Drives the aircraft's landing gear from a UI toggle and reports each change through
 * OnStateChanged. While the toggle is on and interactable and the aircraft is airborne, the
 * highlight starts blinking after 2 seconds, flipping every 0.5 seconds.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;

public class LandingGearsToggle : MonoBehaviour
{
	public event Action<bool> OnStateChanged;

	private const float _blinkStart = 2f;
	private const float _blinkDuration = 0.5f;

	[SerializeField]
	private Aircraft _aircraft;
	[SerializeField]
	private GameObject _highlight;

	private Toggle _toggle;
	/// <summary>
	/// Kept so StopCoroutine stops this exact running instance; _blinking stops Update from
	/// starting another one each frame.
	/// </summary>
	private IEnumerator _blinkCoroutine;
	private bool _blinking;

	private void Start()
	{
		_toggle = GetComponent<Toggle>();
	}

	public void ToggleLandingGears(bool toggle)
	{
		if (toggle)
		{
			_aircraft.LandingGears = 1f;
			_highlight.SetActive(true);
		}
		else
		{
			_aircraft.LandingGears = 0f;
			_highlight.SetActive(false);
		}
		StateChanged(toggle);
	}

	private void StateChanged(bool state)
	{
		if (OnStateChanged != null)
		{
			OnStateChanged(state);
		}
	}

	private void Update()
	{
		if (_toggle.isOn && _toggle.interactable && !_aircraft.IsGrounded)
		{
			if (!_blinking)
			{
				_blinking = true;
				_blinkCoroutine = Blink();
				StartCoroutine(_blinkCoroutine);
			}
		}
		else
		{
			if (_blinking)
			{
				_blinking = false;
				StopCoroutine(_blinkCoroutine);
				// Restores the highlight to match the toggle, since blinking may have left it in
				// either state.
				_highlight.SetActive(_toggle.isOn);
			}
		}
	}

	private IEnumerator Blink()
	{
		yield return new WaitForSeconds(_blinkStart);
		while (true)
		{
			yield return new WaitForSeconds(_blinkDuration);
			_highlight.SetActive(!_highlight.activeSelf);
		}
	}
}
