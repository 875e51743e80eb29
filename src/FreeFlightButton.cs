using UnityEngine;

/// <summary>
/// Role: Asks the GameManager to enter the FreeFlight mode when clicked
/// </summary>
public class FreeFlightButton : MonoBehaviour
{
	public void OnClick ()
    {
        FindObjectOfType<GameManager>().PlayFreeFlight();
	}
}
