using UnityEngine;

/// <summary>
/// Role: Disables screens that are for non-paid users after purchasing
/// <para>Note: This component must be attached on enabled objects, or you'll cause infinite loops</para>
/// </summary>
public class AdsDisabler : MonoBehaviour {

	/// <summary>
	/// Runs on every enable, so the screen hides again each time it is shown after ads are turned
	/// off.
	/// </summary>
	private void OnEnable()
	{
		// Expects one GameProgress in the scene; finding none throws here.
		GameProgress progress = FindObjectOfType<GameProgress>();

		if (progress.AreAdsDisabled())
		{
			gameObject.SetActive(false);
		}
	}
}
