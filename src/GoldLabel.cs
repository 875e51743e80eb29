using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Role: Sets a text with the player's gold
/// </summary>
public class GoldLabel : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake from the scene, so any value set in the inspector is replaced.
    /// </summary>
    public Gold _gold;

    private void Awake()
    {
        _gold = FindObjectOfType<Gold>();
		// Subscribes, then draws the current amount at once so the label is right before the first
		// change.
		_gold.AmountChanged += OnAmountChanged;
		OnAmountChanged(_gold.Amount);
	}

	private void OnDestroy()
	{
		// Unsubscribes so a destroyed label is not called when Gold changes later.
		_gold.AmountChanged -= OnAmountChanged;
	}

	/// <summary>
	/// Called when the player's gold amount changes
	/// </summary>
	/// <param name="amount">The new gold amount</param>
	private void OnAmountChanged(int amount)
	{
		// Reads _gold.Amount instead of the argument, so it always shows the live balance.
		GetComponent<Text>().text = Gold.Format(_gold.Amount);
	}
}
