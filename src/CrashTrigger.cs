/*
 * Marks any aircraft entering the trigger as crashed, which ConditionCrash picks up on its next
 * Update. It also plays the death sound and notifies the achievement manager.
 */
using UnityEngine;

public class CrashTrigger : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		Aircraft aircraft = other.GetComponentInParent<Aircraft>();
		if (aircraft == null)
		{
			return;
		}
		aircraft.IsCrashed = true;

        GameObject.Find("Visual models").GetComponentInChildren<SoundManager>().Death(true);
        GameObject.Find("AchievementManager").GetComponent<Achievements>().OnDeath();
	}
}
