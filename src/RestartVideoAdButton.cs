/*
 * Replays the current mission after a video ad. The GameManager is found again each time the
 * button is enabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RestartVideoAdButton : MonoBehaviour, IPointerClickHandler
{
    private GameManager gameManager;

	private void OnEnable ()
    {
        gameManager = FindObjectOfType<GameManager>();
	}

    public void OnPointerClick(PointerEventData eventData)
    {
        WelbeVel.Singleton<VideoAdHandler>.instance.ShowAdvertisement(() =>
        {
            // The mission is reloaded as a fresh start rather than a restart, and only once the
            // ad's completion callback runs.
            gameManager.DidRestart = false;
            gameManager.PlayMission();
        });
    }
}
