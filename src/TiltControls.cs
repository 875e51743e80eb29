/*
 * Steers the aircraft by device tilt on each physics step. Sideways tilt drives Ailerons and
 * forward tilt drives Elevator; both are mapped from -60..60 degrees onto 0..1 and smoothed toward
 * that target.
 */
using UnityEngine;

public class TiltControls : MonoBehaviour
{
	private const float _hardLimit = 60f;
	private Aircraft _aircraft;
	private float _xSpeed;
	private float _zySpeed;
	private Vector2 _offsetZY = Vector2.zero;
	private float _turnTime = 0.1f;
	private float _maxSpeed = 5f;
	
	private void Start()
	{
		_aircraft = GetComponent<Aircraft>();
		Calibrate();
	}

	private void FixedUpdate()
	{
		Vector3 acceleration = Input.acceleration;
		float xInput = ProcessHorizontalTurn(acceleration.x);
		float zyInput = ProcessVerticalTurn(acceleration.z, acceleration.y);
		xInput = Mathf.InverseLerp(-_hardLimit, _hardLimit, xInput);
		zyInput = Mathf.InverseLerp(-_hardLimit, _hardLimit, zyInput);

		_aircraft.Ailerons = Mathf.SmoothDamp(_aircraft.Ailerons, xInput, ref _xSpeed, _turnTime,_maxSpeed);
		_aircraft.Elevator = Mathf.SmoothDamp(_aircraft.Elevator, zyInput, ref _zySpeed, _turnTime, _maxSpeed);
	}

	private float ProcessHorizontalTurn(float x)
	{
		x = Mathf.Clamp(x, -1, 1);
		x = Mathf.Acos(x) * Mathf.Rad2Deg;
		// A reading of 0.5 gives acos of 60 degrees and returns 30, which maps to 0.75; a level
		// device returns 0, which maps to 0.5.
		return 90 - x;
	}

	private float ProcessVerticalTurn(float z, float y)
	{
		float angleDif = Vector2.Angle(_offsetZY, new Vector2(z, y));
		angleDif -= 90;
		return angleDif;
	}

	private void Calibrate()
	{
		Vector3 acceleration = Input.acceleration;
		// Stored at right angles to the starting (z, y) reading, so that pose measures 90 degrees
		// and ProcessVerticalTurn returns 0, the neutral 0.5.
		_offsetZY = new Vector2(acceleration.y, -acceleration.z);
	}
}
