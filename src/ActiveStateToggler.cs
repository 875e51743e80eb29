using UnityEngine;

/// <summary>
/// Role: Toggles the activity of a game object, useful for panels
/// </summary>
public class ActiveStateToggler : MonoBehaviour {

	public GameObject _target;

	public void ToggleActiveState()
	{
		_target.SetActive(!_target.activeSelf);
	}
}
