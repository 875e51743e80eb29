/*
 * Runs one mission. Enabling it moves the player to the spawn point and subscribes to the WIN and
 * LOSE MissionConditions on the same object; the first status change ends the mission. Ending
 * pauses the game, fades in a loading screen, may show an ad, pays prizes on a win and shows the
 * win or lose screen. It then fades out and deactivates the mission. Conditions also pass landmark
 * add and remove requests through it to listeners.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Mission : MonoBehaviour
{
	public GameObject _player;
	public Transform _spawnPoint;
	public MissionInfoScreen _winScreen;
	public MissionInfoScreen _loseScreen;

    public event EventHandler<LandmarkMessageEvent> OnAddLandMark;
    public event EventHandler<LandmarkMessageEvent> OnRemoveLandMark;

    public void AddLandMark(string ID, Vector3 position, MissionType type)
    {
        LandmarkMessageEvent lmEvent = new LandmarkMessageEvent();
        lmEvent.MarkID = ID;
        lmEvent.Objective = type;
        lmEvent.Position = position;

        // Without any listener the request is dropped, so a landmark added before anything
        // subscribes is lost.
        if (OnAddLandMark != null)
        {
            Debug.Log("Dispatching landmark");
            OnAddLandMark(this, lmEvent);
        }
    }

    public void RemoveLandMark(string ID)
    {
        LandmarkMessageEvent lmEvent = new LandmarkMessageEvent();
        lmEvent.MarkID = ID;

        if (OnRemoveLandMark != null)
        {
            Debug.Log("Dispatching landmark removal");
            OnRemoveLandMark(this, lmEvent);
        }
    }

	private void OnEnable()
	{
		Subscribe();
		Rigidbody rigidbody = _player.GetComponent<Rigidbody>();
		rigidbody.MovePosition(_spawnPoint.position);
		rigidbody.MoveRotation(_spawnPoint.rotation);
	}

	private void OnDisable()
	{
		Unsubscribe();
	}

	private void Subscribe()
	{
		// SECONDARY conditions are not subscribed, so they never end the mission.
		foreach (MissionCondition condition in GetComponents<MissionCondition>())
		{
			if (condition.Type == MissionCondition.ConditionType.WIN)
			{
                condition.ConditionStatusChanged += Win;
			}
			else if (condition.Type == MissionCondition.ConditionType.LOSE)
			{
                condition.ConditionStatusChanged += Lose;
			}
		}
	}

    private void Unsubscribe()
	{
        foreach (MissionCondition condition in GetComponents<MissionCondition>())
		{
			if (condition.Type == MissionCondition.ConditionType.WIN)
			{
                condition.ConditionStatusChanged -= Win;
			}
			else if (condition.Type == MissionCondition.ConditionType.LOSE)
			{
                condition.ConditionStatusChanged -= Lose;
			}
		}
	}

	/// <summary>
	/// Ends the mission whatever the argument, since ConditionStatusChanged fires on any change of
	/// IsConditionMet, including a change back to false.
	/// </summary>
	public void Win(bool win)
	{
		EndMission(true);
	}

	public void Lose(bool lose)
	{
        EndMission(false);
    }

	private void EndMission(bool win)
	{
		GameManager manager = FindObjectOfType<GameManager>();
		manager.PauseGame();
		// The rest runs in a coroutine so the fades and waits can span several frames.
		StartCoroutine(EndMissionIE(win));
	}

    public void ShowAdvertisement()
    {
        // An interstitial is shown unless ads have been disabled.
        if (!PlayerPrefsHelper.AreAdsDisabled())
        {
            AdsHandler.Instance.LoadAd();
            if (GoogleAnalyticsV4.instance != null) GoogleAnalyticsV4.instance.LogEvent("Ads", "Interstitial", "Called", 1);
        }
    }

	private IEnumerator EndMissionIE(bool win)
	{
        GameManager gameman = FindObjectOfType<GameManager>();
		ScreenFader fader = GameObject.Find("ScreenFaderLoadingScreen").GetComponent<ScreenFader>();
		fader.StartFadeIn();
		Debug.Log("FADE IN");
		while (!fader.FadingInDone)
			yield return null;

        // Waits by real time rather than scaled game time, so the wait does not depend on
        // Time.timeScale.
        float adTime = Time.realtimeSinceStartup + 2.0f;
        while (Time.realtimeSinceStartup < adTime)
            yield return null;

        ShowAdvertisement();

        MissionInfoScreen endScreen;
		if (win)
		{
			endScreen = _winScreen;
			gameman.GetProgress().UnlockStar(gameman.CurrentMission, 0);
			if (!gameman.DidRestart)
			{
				gameman.GetProgress().UnlockStar(gameman.CurrentMission, 2);
			}
			// Pays the star 0 prize every win, and the star 2 prize every win without a restart,
			// whether or not those stars were held before.
			gameman.GetComponent<Gold>().Add(gameman.CurrentMissionInfo._objective1Prize + (gameman.DidRestart ? 0 : gameman.CurrentMissionInfo._objective3Prize));
			gameman.Victories++;
			// totalMoney counts every star now held, so it can exceed what was just paid. With
			// prizes 100, 200 and 300, a win after a restart pays 100 but shows 600 if stars 1 and
			// 2 were earned earlier.
			int totalMoney = 0;
			if (gameman.GetProgress().IsStarUnlocked(gameman.CurrentMission, 0))
			{
				totalMoney += gameman.CurrentMissionInfo._objective1Prize;
			}
			if (gameman.GetProgress().IsStarUnlocked(gameman.CurrentMission, 1))
			{
				totalMoney += gameman.CurrentMissionInfo._objective2Prize;
			}
			if (gameman.GetProgress().IsStarUnlocked(gameman.CurrentMission, 2))
			{
				totalMoney += gameman.CurrentMissionInfo._objective3Prize;
			}
			endScreen.AddMoneyEffect(totalMoney);
            GameObject.Find("AchievementManager").GetComponent<Achievements>().OnLevelComplete();
        }
		else
		{
			endScreen = _loseScreen;
			SoundManager soundman = _player.GetComponentInChildren<SoundManager>();
			if (soundman != null)
			{
				soundman.Death(false);
			}
		}
		string missionName = gameman.CurrentMissionInfo._title;
		// The analytics event uses the mission title and reports SUCCESS or FAIL.
		AnalyticEvents.Mission(missionName, MissionAction.END, win ? MissionResult.SUCCESS : MissionResult.FAIL);
		endScreen._missionInfo = gameman.CurrentMissionInfo;
		endScreen.gameObject.SetActive(true);

		float fadeOutTime = Time.realtimeSinceStartup + 2.0f;
		while (Time.realtimeSinceStartup < fadeOutTime)
			yield return null;

        // Deactivating the mission object last triggers OnDisable, which unsubscribes from the
        // conditions.
        fader.StartFadeOut();
        gameman.PauseGame();
		gameObject.SetActive(false);
	}

	private IEnumerator Restart()
	{
		yield return new WaitForSeconds(5f);
		SceneManager.LoadScene(0);
	}
}
