/*
 * Shows the water drop button when the mission starts.
 */
using UnityEngine;

public class FirefightMissionSetup : MonoBehaviour 
{
	public GameObject _waterDropButton;
	
	void Start () 
	{
		_waterDropButton.SetActive(true);
	}
}
