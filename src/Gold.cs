using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Role: Saves the gold amount of the player
/// </summary>
public class Gold : MonoBehaviour
{
    /// <summary>
    /// "#,0" shows whole numbers with grouping: 1234567 gives "1,234,567".
    /// </summary>
    private const string _format = "#,0";

	/// <summary>
	/// The action called when the amount of gold is changed. The delegate receives the new amount
	/// </summary>
	public Action<int> AmountChanged;
    private int _gold;

    public int Amount
    {
        get { return _gold; }
    }

    /// <summary>
    /// Adds money to the player.
    /// </summary>
    /// <param name="amount">The amount of money to add</param>
    public void Add(int amount)
    {
        // No upper bound check; a negative amount subtracts from the balance.
        _gold += amount;

        if (AmountChanged != null)
		{
			AmountChanged (_gold);
		}
    }

	/// <summary>
	/// Sets the gold amount to the specified value
	/// </summary>
	/// <param name="amount">The amount of gold to set</param>
	public void SetGold(int amount)
	{
		// Fires AmountChanged even when the value is unchanged.
		_gold = amount;

		if (AmountChanged != null)
		{
			AmountChanged (_gold);
		}
	}

    /// <summary>
    /// Removes money from the player.
    /// </summary>
    /// <param name="amount">The amount to remove</param>
    /// <returns>True if successful (the player has enough money to remove the desired amount), false otherwise</returns>
    public bool Remove(int amount)
    {
        // Rejects the removal and leaves the balance untouched when it would go below zero; an
        // amount equal to the balance brings it to 0.
        if (amount > _gold) return false;

        _gold -= amount;
		
		if (AmountChanged != null)
		{
			AmountChanged (_gold);
		}

        return true;
    }

    /// <summary>
    /// Formats the gold amount to printable number
    /// </summary>
    /// <param name="gold">The amount to format</param>
    /// <returns>The gold position to string</returns>
    public static string Format(int gold)
    {
        // InvariantCulture keeps the comma separator no matter what the device locale is.
        return gold.ToString(_format, CultureInfo.InvariantCulture);
    }

	/// <summary>
	/// Calls the amount change event.
	/// </summary>
	/// <param name="amount">Amount.</param>
	public void OnAmountChanged(int amount)
	{
		if (AmountChanged != null)
		{
			AmountChanged (amount);
		}
	}
}
