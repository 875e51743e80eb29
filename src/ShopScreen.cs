/*
 * Fills the shop labels once, at Start. The gold amount of each of the three packs goes through
 * Gold.Format, and each price goes through IAPManager.Format. The "not enough gold" notice is
 * hidden when the shop is disabled, so it is gone when the shop opens again.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Role: Shows the shop screen
/// </summary>
public class ShopScreen : MonoBehaviour
{
	public IAPManager _IAPManager;

	public GoldLabel _goldLabel;

	public Text _smallGoldLabel;
	public Text _mediumGoldLabel;
	public Text _bigGoldLabel;

	public Text _smallMoneyLabel;
	public Text _mediumMoneyLabel;
	public Text _bigMoneyLabel;

	public GameObject _notEnoughGold;

	private void Start()
	{
		_smallGoldLabel.text = Gold.Format(_IAPManager.SmallGold);
		_mediumGoldLabel.text = Gold.Format(_IAPManager.MediumGold);
		_bigGoldLabel.text = Gold.Format(_IAPManager.BigGold);

		// IAPManager.Format formats the real-money prices, while the gold amounts above use
		// Gold.Format.
		_smallMoneyLabel.text = IAPManager.Format(_IAPManager.SmallRealMoney);
		_mediumMoneyLabel.text = IAPManager.Format(_IAPManager.MediumRealMoney);
		_bigMoneyLabel.text = IAPManager.Format(_IAPManager.BigRealMoney);
	}

    private void OnDisable()
    {
        _notEnoughGold.SetActive(false);
    }
}
