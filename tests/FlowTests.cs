using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1 and 2: launch and scene flow.</summary>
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

        Launch();
        Host.LoadScene("Splash");
        Host.RunFrame();
        Assert.Equal(2, PlayerPrefsHelper.GetExecutionCount());
    }
}
