/*
 * Turns its object to face the Player-tagged object every frame, and disables itself if none
 * exists at start.
 */
using UnityEngine;

public class StarParticles : MonoBehaviour 
{
	private Transform _target;

	private void Start()
	{
		GameObject player = GameObject.FindWithTag("Player");
		if (player == null)
		{
			Debug.LogError("No player.");
			enabled = false;
		}
		else
		{
			_target = player.transform;
		}
	}

	private void Update () 
	{
		transform.LookAt(_target);	
	}
}
