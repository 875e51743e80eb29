/*
 * Shows at most one popup per app run when the scene starts. The rate-us popup is checked first
 * and is skipped for good once the game is rated. After three victories it is forced and the
 * victory count is reset. Otherwise even execution counts show rate-us and odd counts show the
 * video popup.
 */
using UnityEngine;

public class PopupActivator : MonoBehaviour
{
    private const int _showScreenEveryXVictories = 3;
    public GameObject _rateUsScreen;
    public GameObject _videoPopup;

    /// <summary>
    /// Being static, this flag survives scene reloads, so popups are limited across the whole run.
    /// </summary>
    private static bool _poupShown = false;

    private void Start()
    {
        ShowRateUsPopup();
        ShowVideoPopup();
    }

    private void ShowRateUsPopup()
    {
		GameManager manager = FindObjectOfType<GameManager>();
		GameProgress progress = manager.GetComponent<GameProgress>();

		if (progress.IsGameRated())
		{
			return;
		}

		// The victory path also sets _poupShown, so no other popup opens in this run.
		if (manager.Victories >= _showScreenEveryXVictories)
		{
            manager.Victories = 0;
			_rateUsScreen.SetActive(true);
			_poupShown = true;
            return;
		}

		int count = PlayerPrefsHelper.GetExecutionCount();

		// For example, an execution count of 4 shows rate-us here, while a count of 5 falls
		// through to the video popup.
		if (!_poupShown && count % 2 == 0)
        {
            _rateUsScreen.SetActive(true);
            _poupShown = true;
        }
    }

    private void ShowVideoPopup()
    {
		int count = PlayerPrefsHelper.GetExecutionCount();

		if (!_poupShown && count % 2 == 1)
        {
            _videoPopup.SetActive(true);
            _poupShown = true;
        }
    }
}
