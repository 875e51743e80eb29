using UnityEngine;

/// <summary>
/// Role: Sends the player to the hangar
/// </summary>
public class GoToHangarButton : MonoBehaviour {
	
	public void GoToHangar()
	{
		FindObjectOfType<GameManager> ().GoToHangar ();
	}
}
