/*
 * Opens the store page for this app and records that the game was rated.
 */
using UnityEngine;

public class RateUsButton : MonoBehaviour {

    private const string _url = "market://details?id=";
    public string Identifier;

    private void Start()
    {
        // Start replaces any Identifier set in the inspector with the app's bundle identifier.
        Identifier = Application.bundleIdentifier;
    }
    
    public void RateGame()
    {
        Application.OpenURL(_url + Identifier);
        // Once the rating is saved, IsGameRated is true, so the rate-us checks stop showing the
        // screen.
        FindObjectOfType<GameProgress>().SaveGameRating();
		AnalyticEvents.ClickedOnRateGame();
    }
}
