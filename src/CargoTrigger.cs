/*
 * Reports a delivery when a Cargo or Water object enters the trigger: it raises CargoReceived,
 * then deactivates both the delivered object and itself, so no further collision is reported while
 * it stays inactive. RaiseEvent fires the same event without a collision.
 */
using System;
using UnityEngine;

public class CargoTrigger : MonoBehaviour
{
	public event Action<CargoTrigger> CargoReceived;

    public int ID;

	private void OnTriggerEnter(Collider other)
	{
		OnTriggerEnterPolymorphic(other);
	}

	protected virtual void OnTriggerEnterPolymorphic(Collider other)
	{
        if ((other.GetComponent<Cargo>() != null) || (other.GetComponent<Water>() != null))
		{
			CargoReceived(this);
            other.gameObject.SetActive(false);
			gameObject.SetActive(false);
		}

	}

    public void RaiseEvent()
    {
        CargoReceived(this);
    }
}
