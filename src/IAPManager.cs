using System.Globalization;
using UnityEngine;

/// <summary>
/// Role: Holds the gold packs sold in the shop and their prices
/// </summary>
public class IAPManager : MonoBehaviour
{
	public int SmallGold = 5000;
	public int MediumGold = 15000;
	public int BigGold = 50000;

	public float SmallRealMoney = 0.99f;
	public float MediumRealMoney = 2.99f;
	public float BigRealMoney = 7.99f;

	/// <summary>
	/// Formats a price in dollars the same in every locale: 0.99 gives "$0.99", 1234.5 "$1,234.50".
	/// </summary>
	public static string Format(float price)
	{
		return "$" + price.ToString("#,0.00", CultureInfo.InvariantCulture);
	}
}
