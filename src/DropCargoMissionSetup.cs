/*
 * Activates the assigned cargo object one second after the scene starts, if one is set.
 */
using System.Collections;
using UnityEngine;

public class DropCargoMissionSetup : MonoBehaviour 
{
	public GameObject _cargo;

	private IEnumerator Start()
	{
		yield return new WaitForSeconds(1f);
		if (_cargo != null) 
		{
			_cargo.SetActive(true);	
		}
	}
}
