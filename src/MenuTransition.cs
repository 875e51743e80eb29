using UnityEngine;

/// <summary>
/// Role: Toggles two GameObjects off and on.
/// </summary>
public class MenuTransition : MonoBehaviour
{
    public GameObject From; // Will be turned off
    public GameObject To;	// Will be turned on

    /// <summary>
    /// Activate the transition
    /// </summary>
    public void Go()
    {
        if (From != null)
        {
            From.SetActive(false);
        }

        if (To != null)
        {
            To.SetActive(true);
        }
    }
}
