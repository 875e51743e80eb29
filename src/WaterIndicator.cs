using UnityEngine;

/// <summary>
/// Shows the charges left; each delivery spends one.
/// </summary>
public class WaterIndicator : MonoBehaviour
{
	public GameObject[] _charges;

	/// <summary>
	/// Hides the first charge still showing; with none left it does nothing.
	/// </summary>
	public void SpendCharge()
	{
		foreach (GameObject charge in _charges)
		{
			if (charge.activeSelf)
			{
				charge.SetActive(false);
				return;
			}
		}
	}
}
