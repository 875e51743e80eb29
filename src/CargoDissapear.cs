/*
 * Hides its own object as soon as any part of an aircraft enters its trigger.
 */
using UnityEngine;

public class CargoDissapear : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		if (other.GetComponentInParent<Aircraft>() == null)
		{
			return;
		}
		gameObject.SetActive(false);
	}
}
