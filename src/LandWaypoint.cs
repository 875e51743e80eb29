/*
 * A waypoint that counts only once the aircraft inside it slows below 5 units per second. Entering
 * stores the aircraft's Rigidbody, OnTriggerStay checks its speed, and the next Update raises
 * WaypointReached and plays the waypoint sound.
 */
using UnityEngine;

public class LandWaypoint : MissionWaypoint {
	private float _sqrSpeedThreshold;
	private float _speedThreshold = 5f;
	private Rigidbody _rigidbody;

	private bool _pleaseUnityDontCrash;

	private void Start()
	{
		_sqrSpeedThreshold = _speedThreshold * _speedThreshold;
	}

	private void OnTriggerStay(Collider other)
	{
		if (_rigidbody != null)
		{
			float sqrSpeed = _rigidbody.velocity.sqrMagnitude;
			if (sqrSpeed < _sqrSpeedThreshold)
			{
				// Clearing the Rigidbody stops further checks, so the waypoint fires once per
				// entry.
				_rigidbody = null;
				_pleaseUnityDontCrash = true;
			}
		}
	}

	private void Update()
	{
		if (_pleaseUnityDontCrash)
		{
			_pleaseUnityDontCrash = false;
			RaiseEvent();
			GameObject.Find("NotificationWaypoint").GetComponent<AudioSource>().Play();
		}
	}

	protected override void OnTriggerEnterPolymorphic(Collider other)
	{
		Aircraft aircraft = other.GetComponentInParent<Aircraft>();
		if (aircraft != null)
		{
			_rigidbody = aircraft.GetComponent<Rigidbody>();
		}
	}
}
