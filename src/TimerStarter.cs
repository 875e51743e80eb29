using System;
using UnityEngine;

/// <summary>
/// Raises StartReached when an aircraft enters.
/// </summary>
public class TimerStarter : MonoBehaviour
{
	public event Action StartReached;

	private void OnTriggerEnter(Collider other)
	{
		if (other.GetComponentInParent<Aircraft>() != null && StartReached != null)
		{
			StartReached();
		}
	}
}
