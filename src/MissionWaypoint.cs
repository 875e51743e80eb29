/*
 * Raises WaypointReached and plays the waypoint sound when any part of an aircraft enters the
 * trigger. Subclasses override the trigger check and call RaiseEvent when their own condition
 * holds.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class MissionWaypoint : MonoBehaviour
{
	public event Action WaypointReached;
	
	private void OnTriggerEnter(Collider other)
	{
		OnTriggerEnterPolymorphic(other);
	}

	protected virtual void OnTriggerEnterPolymorphic(Collider other)
    {
        if (other.GetComponentInParent<Aircraft>() != null)
		{
			WaypointReached();
            GameObject.Find("NotificationWaypoint").GetComponent<AudioSource>().Play();
        }
    }

	protected void RaiseEvent()
	{
		WaypointReached();
	}
}
