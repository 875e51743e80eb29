/*
 * Ten seconds after being enabled, raises the CargoReceived event of the CargoTrigger on the
 * scene's CrashTrigger object; disabling it first cancels this.
 */
using System.Collections;
using UnityEngine;

public class AutoDestroyer : MonoBehaviour
{
	private const float _time = 10f;
	
	private void OnEnable()
	{
		StartCoroutine("SelfDestruct");
	}

	private void OnDisable()
	{
		StopCoroutine("SelfDestruct");
	}

	private IEnumerator SelfDestruct()
	{
		yield return new WaitForSeconds(_time);
        FindObjectOfType<CrashTrigger>().GetComponent<CargoTrigger>().RaiseEvent();
	}
}
