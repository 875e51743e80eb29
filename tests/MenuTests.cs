/*
 * Checks which menu popups appear across launches and within one run, the rate-us flow, and the
 * reward and replay video buttons on a win screen. It also checks the screens tied to ads and more
 * games. Launch counts and victories are set through PlayerPrefsHelper before the menu opens.
 * Reloading a scene in the same run shows which popups appear only once per run.
 */
using UnityEngine;
using Xunit;

/// <summary>Popups, ads and more games.</summary>
public class MenuTests : World
{
    [Fact]
    public void OddLaunchesShowTheVideoPopupAndEvenOnesRateUsEachOnceARun()
    {
        // The first launch is odd, so the video popup shows, and the next menu in this run shows
        // none.
        Open();
        Assert.NotNull(Named("VideoPopup"));
        Assert.Null(Named("RateUs"));
        Menu();
        Assert.Null(Named("VideoPopup"));

        // The second launch is even, so RateUs shows in its place, again only once in the run.
        Launch();
        Open();
        Assert.NotNull(Named("RateUs"));
        Assert.Null(Named("VideoPopup"));
        Menu();
        Assert.Null(Named("RateUs"));
    }

    [Fact]
    public void ThreeVictoriesBringRateUsAloneWhoseButtonOpensTheStoreAndNoPopupFollowsThatRun()
    {
        PlayerPrefsHelper.SetExecutionCount(1);
        PlayerPrefsHelper.SetVictories(3);
        // An odd launch count alone would bring the video popup; three victories bring RateUs
        // instead and reset the victories to 0.
        Menu();
        Host.RunFrame();
        Assert.Null(Named("VideoPopup"));
        Assert.Equal(0, PlayerPrefsHelper.GetVictories());
        Click(Named("Rate button"));
        Assert.Equal("market://details?id=com.example.flight", Application.lastOpenedURL);
        Assert.True(PlayerPrefsHelper.GetRating());
        Assert.Contains("RateGame/Clicked/RateUs/1", GoogleAnalyticsV4.instance.SentEvents);
        Menu();
        Assert.Null(Named("RateUs"));
        Assert.Null(Named("VideoPopup"));
    }

    [Fact]
    public void RateUsScreenShowsOnEvenLaunchesUnlessRatedAndVideoPopupOnceARun()
    {
        PlayerPrefsHelper.SetExecutionCount(2);
        Scene(() =>
        {
            Scenes.Menu();
            Scenes.Make<RateUsScreen>("R")._rateUsScreen = Scenes.Make<Transform>("Rate screen", null, false).gameObject;
            Scenes.Make<VideoPopup>("V")._videoPopup = Scenes.Make<Transform>("Video screen", null, false).gameObject;
        });
        Host.RunFrame();
        Assert.NotNull(Named("Rate screen"));
        Assert.NotNull(Named("Video screen"));
        // Once the game is rated, the even launch no longer shows the rate screen, and the video
        // screen has had its one showing this run.
        Manager.GetProgress().SaveGameRating();
        Host.LoadScene("Test");
        Host.RunFrame();
        Assert.Null(Named("Rate screen"));
        Assert.Null(Named("Video screen"));
    }

    [Fact]
    public void AVideoPaysATwentyPercentBonusAndTheReplayVideoPlaysTheMissionAgain()
    {
        Play(1);
        MissionInfoScreen win = Find<Mission>()._winScreen;
        VideoAdRewardButton bonus = Scenes.Make<VideoAdRewardButton>("Bonus", win);
        bonus.missionInfoScreen = win;
        RestartVideoAdButton replay = Scenes.Make<RestartVideoAdButton>("Replay", win);
        Collider plane = Named("Player").GetComponent<Collider>();
        // Each of the three waypoints is entered and stayed in, with a frame between so the next
        // one can be found; the six seconds after that let the win screen come up.
        for (int i = 0; i < 3; i++)
        {
            GameObject waypoint = Find<MissionWaypoint>().gameObject;
            waypoint.SendMessage("OnTriggerEnter", plane);
            waypoint.SendMessage("OnTriggerStay", plane);
            Host.RunFrame();
        }
        Host.Run(6f);

        bonus.OnPointerClick(null);
        Host.Run(1.1f);
        // A base prize of 400 plus the 20 percent bonus gives 480, both shown and paid into Gold,
        // and the bonus button removes itself.
        Assert.Equal("480", win._totalPrize.text);
        Assert.Equal(480, Manager.GetComponent<Gold>().Amount);
        Assert.Null(Named("Bonus"));
        replay.OnPointerClick(null);
        Host.Run(0.2f);
        Assert.Null(Named("WinScreen"));
        Assert.Equal("Mission 1", Find<Mission>().name);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PaidOffScreensHideOnceAdsAreRemovedAndMoreGamesOpensItsPanel()
    {
        Scene(() =>
        {
            Scenes.Menu();
            Scenes.Make<AdsDisabler>("Ads offer");
            Scenes.Make<RemoveAds>("Remove ads");
            Scenes.Make<WelbeVel.Common.MoreGamesManager>("More").panel = Scenes.Make<Transform>("More games panel", null, false).gameObject;
            MoreGamesBtn more = Scenes.Make<MoreGamesBtn>("More button");
            Scenes.MakeButton("More games", more, more.MG);
        });
        Assert.NotNull(Named("Ads offer"));
        Click(Named("More games button"));
        Assert.NotNull(Named("More games panel"));
        Manager.GetProgress().DisableAds();
        Host.LoadScene("Test");
        // Both are checked right after LoadScene with no frame run: the ads offer is gone once ads
        // are disabled, while the remove-ads screen stays.
        Assert.Null(Named("Ads offer"));
        Assert.NotNull(Named("Remove ads"));
    }

    /// <summary>A new launch's Splash scene, then the menu's first frames.</summary>
    private static void Open()
    {
        Host.LoadScene("Splash");
        Host.Run(0.15f);
    }
}
