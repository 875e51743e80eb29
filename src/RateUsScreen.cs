/*
 * Applies the same rate-us rules as PopupActivator, but with no once-per-run flag. So it shows on
 * every Start while the execution count is even.
 */
using UnityEngine;

public class RateUsScreen : MonoBehaviour {

	private const int _showScreenEveryXVictories = 3;
	public GameObject _rateUsScreen;

	private void Start () {
		GameManager manager = FindObjectOfType<GameManager>();
		GameProgress progress = manager.GetComponent<GameProgress>();

		if (progress.IsGameRated())
		{
			return;
		}

		if (manager.Victories >= _showScreenEveryXVictories)
		{
			manager.Victories = 0;
			_rateUsScreen.SetActive(true);
			return;
		}

		int count = PlayerPrefsHelper.GetExecutionCount();

		if (count % 2 == 0)
		{
			_rateUsScreen.SetActive(true);
		}
	}
}
