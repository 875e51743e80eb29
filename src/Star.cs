/*
 * A pickup that unlocks star 1 for the current mission when an aircraft touches it, then hides
 * itself.
 */
using UnityEngine;

public class Star : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		if (other.GetComponentInParent<Aircraft>() == null)
		{
			return;
		}

		GameManager manager = FindObjectOfType<GameManager>();
        GameObject.Find("NotificationStar").GetComponent<AudioSource>().Play();
        // The prize is paid only on the first unlock, so collecting the star again on a replay
        // pays nothing.
        if ( !manager.GetProgress().IsStarUnlocked(manager.CurrentMission, 1)) {
            manager.GetComponent<Gold>().Add(manager.CurrentMissionInfo._objective2Prize);
        }
		manager.GetProgress().UnlockStar(manager.CurrentMission, 1);
		gameObject.SetActive(false);
	}
}
