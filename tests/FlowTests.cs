/*
 * Follows the scene flow: the Splash launch, then the single GameManager that lasts through menu,
 * free flight, hangar, missions, restart and pause. It also covers the order of missions and the
 * hangar's mission buttons and info screen. Menu and hangar loads are checked after one frame, and
 * play scenes after 0.2 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Launch, scene flow and the hangar.</summary>
public class FlowTests : World
{
    [Fact]
    public void SplashKeepsTheScreenAwakeLoadsTheMenuAndCountsLaunchesAcrossRuns()
    {
        Host.LoadScene("Splash");
        Host.RunFrame();
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.NotNull(Named("GameManager"));
        Assert.Null(Find<LoadMenu>());

        // Launch stands for a new run; the second Splash load reads a count of 2, so the first
        // run's count was kept.
        Launch();
        Host.LoadScene("Splash");
        Host.RunFrame();
        Assert.Equal(2, PlayerPrefsHelper.GetExecutionCount());
    }

    [Fact]
    public void OneGameManagerLeadsFreeFlightHangarPlayRestartAndPause()
    {
        Menu();
        GameManager first = Manager;
        Click(Named("Free flight button"));
        Assert.True(Named("LoadingScreen").GetComponent<WelbeVel.LoadingScreen.LoadingScreen>().screen.activeSelf);
        Host.Run(0.2f);
        Assert.NotNull(Named("Free flight"));
        Assert.Equal(0, Manager.CurrentMission);
        // Assert.False relies on the object's conversion to bool: the Loading object is gone once
        // free flight is up.
        Assert.False(Named("Loading"));

        Manager.PauseGame();
        Assert.Equal(0f, Time.timeScale);
        // Leaving a paused game for the hangar puts timeScale back to 1, and the same GameManager
        // carries over.
        new GameObject("Back").AddComponent<GoToHangarButton>().GoToHangar();
        Host.RunFrame();
        Assert.NotNull(Find<MissionButtonsArea>());
        Assert.Equal(1f, Time.timeScale);
        Assert.Same(first, Manager);
        Assert.Single(Object.FindObjectsOfType<GameManager>());

        Play(2);
        new GameObject("Restart").AddComponent<PlayMissionButton>().RestartMission();
        Host.Run(0.2f);
        Assert.True(Manager.DidRestart);
        Assert.NotNull(Named("Mission 2"));

        SceneLoader loader = new GameObject("Loader").AddComponent<SceneLoader>();
        loader.SceneName = "Menu";
        loader.LoadScene();
        Host.RunFrame();
        Assert.NotNull(Find<MissionButtonsArea>());
    }

    [Fact]
    public void NextMissionPlaysTheNextInfoUntilThePlanesLastMissionThenTheHangar()
    {
        Play(2);
        Manager.NextMission();
        Host.Run(0.2f);
        Assert.Equal(3, Manager.CurrentMission);
        Assert.Equal(3, Manager.CurrentMissionInfo._id);
        Assert.NotNull(Named("Mission 3"));

        // Mission 10 is the plane's last here, so NextMission goes to the hangar instead of a
        // mission 11.
        Play(10);
        Manager.NextMission();
        Host.RunFrame();
        Assert.NotNull(Find<MissionButtonsArea>());

        // Free flight has no next mission either, so NextMission from it also returns to the
        // hangar.
        Manager.PlayFreeFlight();
        Host.RunFrame();
        Manager.NextMission();
        Host.RunFrame();
        Assert.NotNull(Find<MissionButtonsArea>());
    }

    [Fact]
    public void HangarButtonsShowTheirMissionsAndOpenTheInfoScreen()
    {
        Menu();
        Manager.GetProgress().UnlockStar(2, 1);
        // The menu is loaded again so that the buttons are built from the changed progress.
        Menu();
        // Index 1 is mission 2's button. The star unlocked with index 1 shows as the second star,
        // with the first still empty, on both the button and the info screen.
        MissionButton button = Object.FindObjectsOfType<MissionButton>()[1];
        Assert.Equal("Mission 2", button._title.text);
        Assert.Equal("1200", button._money.text);
        Assert.Same(button._missionInfo._image, button._image.sprite);
        Assert.True(button._star1off.activeSelf);
        Assert.False(button._star2off.activeSelf);
        Assert.NotNull(Named("Plane 0"));

        Click(button);
        MissionInfoScreen info = Find<MissionInfoScreen>();
        Assert.Equal(2, Manager.CurrentMission);
        Assert.Equal("Put out both fires with water.", info._description.text);
        Assert.Equal("Pick up the star", info._objective2.text);
        Assert.Equal("600", info._objective3Prize.text);
        Assert.True(info._star1Empty.activeSelf);
        Assert.False(info._star2Empty.activeSelf);
    }
}
