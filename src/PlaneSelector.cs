/*
 * Activates the plane object at the GameManager's CurrentPlane index when the scene starts.
 */
using UnityEngine;

public class PlaneSelector : MonoBehaviour
{
	public GameObject[] _planes;
	
	private void Start()
	{
		GameManager manager = FindObjectOfType<GameManager>();
		_planes[manager.CurrentPlane].SetActive(true);
	}
}
