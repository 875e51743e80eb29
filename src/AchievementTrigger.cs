/*
 * Sets each child achievement entry's claim button and progress bar from a state saved in
 * PlayerPrefs. The key for each entry is "Achievement" followed by the title text on screen. State
 * 0 means locked, 1 means ready to claim and 2 means already claimed. The scan runs once, a short
 * time after Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using WelbeVel;

public class AchievementTrigger : MonoBehaviour {

	public AchievementMenuItem[] AchievementMenuItem;
	// Use this for initialization
	void Awake () {
		// By the time this runs, each child entry that was active at load has already run its
		// OnEnable and copied in its title, which forms the lookup key.
		Invoke ("StartAchievementTrigger", 0.01f);
	}
	
	private void StartAchievementTrigger() {
		AchievementMenuItem = GetComponentsInChildren<AchievementMenuItem>();
		Debug.Log("Test: " + AchievementMenuItem.Length);
		for (int i = 0; i<AchievementMenuItem.Length; i++) {
			Debug.Log("Achievementtext: " + AchievementMenuItem[i]._title.text);
			// The three checks are separate ifs, and each one reads PlayerPrefs again. A key that
			// was never saved reads as 0, so it shows as locked. Any value other than 0, 1 or 2
			// leaves the entry as it is.
			if(PlayerPrefs.GetInt("Achievement"  + AchievementMenuItem[i]._title.text) == 1) {
				AchievementMenuItem[i]._claimButton.GetComponentInChildren<Text>().text = "Claim";
				AchievementMenuItem[i]._claimButton.interactable = true;
				AchievementMenuItem[i]._progress.value = 1f;
				// This analytics call is made on every scan that finds state 1, not only when the
				// player actually claims.
				AnalyticEvents.AchievementClaimed(AchievementMenuItem[i]._title.text);
			} if (PlayerPrefs.GetInt("Achievement"  + AchievementMenuItem[i]._title.text) == 0) {
				Debug.Log("Achievementtext FALSE : " + AchievementMenuItem[i]._title.text);
				AchievementMenuItem[i]._claimButton.GetComponentInChildren<Text>().text = "Claim";
				AchievementMenuItem[i]._claimButton.interactable = false;
				AchievementMenuItem[i]._progress.value = 0f;
			} if (PlayerPrefs.GetInt("Achievement"  + AchievementMenuItem[i]._title.text) == 2) {
				AchievementMenuItem[i]._claimButton.interactable = false;
				AchievementMenuItem[i]._progress.value = 1f;
				AchievementMenuItem[i]._claimButton.GetComponentInChildren<Text>().text = "Claimed";
			}
		}
	}
}
