/*
 * Accepts only Cargo, not Water, and deactivates itself but leaves the cargo object active.
 */
using UnityEngine;

public class CargoTriggerOnce : CargoTrigger
{
	protected override void OnTriggerEnterPolymorphic(Collider other)
	{
		if (other.GetComponent<Cargo>() != null)
		{
			RaiseEvent();
			gameObject.SetActive(false);
		}
	}
}
