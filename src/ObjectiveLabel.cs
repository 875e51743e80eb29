/*
 * Fills its Text once at start with the current mission's description.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectiveLabel : MonoBehaviour
{
	private void Start()
	{
		GameManager manager = FindObjectOfType<GameManager>();
		GetComponent<Text>().text = manager.CurrentMissionInfo._description;
	}
}
