using UnityEngine;

/// <summary>
/// Role: Activate Game Objects by setting them to active
/// </summary>
public class Activator : MonoBehaviour {

	public GameObject _target;

	private void Start()
	{
		_target.SetActive(true);
	}
}
