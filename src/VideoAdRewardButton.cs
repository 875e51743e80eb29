/*
 * Grants a bonus of 20% of the current mission's earned prizes after the player watches a video
 * ad. A prize counts only if the star for that objective is unlocked in GameProgress.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class VideoAdRewardButton : MonoBehaviour, IPointerClickHandler
{
	public MissionInfoScreen missionInfoScreen;
	private GameManager gameManager;
	private Gold gold;
	private MissionInfo CurrentMissionInfo;

	public void OnPointerClick(PointerEventData eventData)
	{
		gameManager = FindObjectOfType<GameManager> ();
		gold = FindObjectOfType<Gold> ();
		CurrentMissionInfo = gameManager.CurrentMissionInfo;

        int totalMoney = 0;

        if (gameManager.GetProgress().IsStarUnlocked(gameManager.CurrentMission, 0))
        {
            totalMoney += gameManager.CurrentMissionInfo._objective1Prize;
        }

        if (gameManager.GetProgress().IsStarUnlocked(gameManager.CurrentMission, 1))
        {
            totalMoney += gameManager.CurrentMissionInfo._objective2Prize;
        }

        if (gameManager.GetProgress().IsStarUnlocked(gameManager.CurrentMission, 2))
        {
            totalMoney += gameManager.CurrentMissionInfo._objective3Prize;
        }

        // With no unlocked stars there is nothing to boost, so the button hides itself and no ad
        // is shown.
        if (totalMoney == 0) // Disable the button if you got no gold to prevent exploiting
        {
            gameObject.SetActive(false);
            return;
        }

		WelbeVel.Singleton<VideoAdHandler>.instance.ShowAdvertisement(() =>
		{
			// Only the bonus is added to Gold. The counting effect shows the total plus the bonus:
			// prizes of 100 and 250 give a bonus of 70, and 420 is shown.
			int bonus = Mathf.RoundToInt(totalMoney * 0.2f);
			missionInfoScreen.AddMoneyEffect(totalMoney + bonus);
			gold.Add(bonus);
			// Hiding the button after the reward allows one claim each time it is shown.
			gameObject.SetActive(false);
		});
	}
}
