/*
 * Drives whole missions through the test world: Play loads the menu, clicks a mission's button and
 * Play, and lets the Game scene run 0.2 seconds. Tests then fire trigger messages at scene objects
 * found by name, move the host clock on, and check scene objects, gold, PlayerPrefs counters,
 * interstitials and analytics events. The helpers hold no state of their own, so every lookup
 * reads whichever scene is loaded at that moment. FlyAndLand has to touch the waypoints in order,
 * because each ring is only active once the one before it has been passed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Mission start, waypoints, crash, cargo and water, time limit, mission end.</summary>
public class MissionTests : World
{
    /// <summary>
    /// Looked up on every access, so it always refers to the plane of the scene loaded now, even
    /// after Play or a restart has replaced it.
    /// </summary>
    private static Collider Plane { get { return GameObject.FindWithTag("Player").GetComponent<Collider>(); } }

    /// <summary>
    /// Acts as if `other` entered the named trigger; a null `other` means the plane.
    /// GameObject.Find returns only active objects, so touching an inactive or destroyed object
    /// fails with a null reference.
    /// </summary>
    private static void Touch(string name, Collider other = null) { Named(name).SendMessage("OnTriggerEnter", other ?? Plane); }

    private static void FlyAndLand()
    {
        // Each touch is followed by a frame, so the next waypoint is active before it is touched.
        foreach (string waypoint in new[] { "Ring 1", "Ring 2", "Runway" })
        {
            Touch(waypoint);
            Host.RunFrame();
        }
        // 4 units per second along z is slow enough to count as landed; the waypoint test shows
        // that 40 does not count.
        Plane.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 4f);
        // The landing is judged while the plane stays on the runway, so OnTriggerStay is sent
        // after the slow velocity has been set.
        Named("Runway").SendMessage("OnTriggerStay", Plane);
        Host.RunFrame();
    }

    private static int Gold { get { return Manager.GetComponent<Gold>().Amount; } }

    [Fact]
    public void AMissionStartsAtItsSpawnWithItsObjectiveAndItsSetups()
    {
        Play(1);
        Assert.Equal(new Vector3(0f, 20f, -300f), Plane.transform.position);
        Assert.Equal("Fly through the rings and land on the runway.", Find<ObjectiveLabel>().GetComponent<Text>().text);
        // Named finds only active objects, so this checks that mission 2's root is absent while
        // mission 1 plays.
        Assert.Null(Named("Mission 2"));

        Play(2);
        Assert.NotNull(Named("Water drop"));
        // Mission 3's cargo is not there at start and only exists after 1 second has passed.
        Play(3);
        Assert.Null(Named("Cargo"));
        Host.Run(1f);
        Assert.NotNull(Named("Cargo"));

        // The target is created inactive, and it is found after one frame only because the
        // Activator has switched it on.
        Scene(() => Scenes.Make<Activator>("Activator")._target = Scenes.Make<Transform>("Target", null, false).gameObject);
        Host.RunFrame();
        Assert.NotNull(Named("Target"));
    }

    [Fact]
    public void WaypointsOpenOneAtATimeAndTheRunwayCountsOnlyOnceThePlaneSlows()
    {
        Play(1);
        List<string> marks = new List<string>();
        // Marks are logged as text; Vector3.ToString prints one decimal, which gives "(200.0,
        // 60.0, 800.0)".
        Find<Mission>().OnAddLandMark += (s, e) => marks.Add("+" + e.MarkID + " " + e.Objective + " " + e.Position);
        Find<Mission>().OnRemoveLandMark += (s, e) => marks.Add("-" + e.MarkID);
        Assert.Null(Named("Ring 2"));
        // A collider that is not the plane's does not pass the ring, so Ring 2 stays closed.
        Touch("Ring 1", Named("Star").GetComponent<Collider>());
        Assert.Null(Named("Ring 2"));
        Touch("Ring 1");
        Assert.Null(Named("Ring 1"));
        Assert.Equal(1, Named("NotificationWaypoint").GetComponent<AudioSource>().playCount);
        // Ring 1's mark is removed before Ring 2's mark is added.
        Assert.Equal(new[] { "-Waypoint_0_0", "+Waypoint_0_1 CheckPoint (200.0, 60.0, 800.0)" }, marks);

        Touch("Ring 2");
        Host.RunFrame();
        // At 40 units per second the runway contact does not complete the condition; the second
        // contact at 4 does, and play then freezes with timeScale 0.
        Plane.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 40f);
        Touch("Runway");
        Named("Runway").SendMessage("OnTriggerStay", Plane);
        Host.RunFrame();
        ConditionWaypoints waypoints = Find<ConditionWaypoints>();
        Assert.False(waypoints.IsConditionMet);
        Plane.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 4f);
        Named("Runway").SendMessage("OnTriggerStay", Plane);
        Host.RunFrame();
        Assert.True(waypoints.IsConditionMet);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void ACrashPlaysItsSoundCountsADeathAndLosesTheMissionOnce()
    {
        Play(1);
        // Only the plane crashes, so a touch from the star's collider leaves IsCrashed false.
        Touch("Ground", Named("Star").GetComponent<Collider>());
        Assert.False(Find<Aircraft>().IsCrashed);
        Touch("Ground");
        Assert.True(Find<Aircraft>().IsCrashed);
        Assert.True(Named("Crash sound").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("CountDeath"));

        // The lose screen appears within 6 seconds. It shows one interstitial, pays no gold and
        // sends the END_FAIL event for mission 1.
        Host.Run(6f);
        Assert.NotNull(Named("LoseScreen"));
        Assert.Null(Named("WinScreen"));
        Assert.Equal(1, AdsHandler.Instance.InterstitialsShown);
        Assert.Equal(0, Gold);
        Assert.Contains("Mission/END_FAIL/Mission 1/1", Find<GoogleAnalyticsV4>().SentEvents);
    }

    [Fact]
    public void WaterPutsOutFiresSpendingChargesAndRemovingTheirMarks()
    {
        Play(2);
        List<string> marks = new List<string>();
        Find<Mission>().OnAddLandMark += (s, e) => marks.Add("+" + e.MarkID);
        Find<Mission>().OnRemoveLandMark += (s, e) => marks.Add("-" + e.MarkID);
        // A drop disables the button and spawns a water clone.
        Click(Named("Water drop"));
        Assert.False(Named("Water drop").GetComponent<Button>().interactable);
        Collider water = Named("Water(Clone)").GetComponent<Collider>();
        Host.RunFrame();
        // On the next frame the clone falls at -10 with its collider off; 1.1 seconds later the
        // collider and the button are both back on.
        Assert.Equal(-10f, water.GetComponent<Rigidbody>().velocity.y);
        Assert.False(water.enabled);
        Host.Run(1.1f);
        Assert.True(water.enabled);
        Assert.True(Named("Water drop").GetComponent<Button>().interactable);

        // A hit removes the fire, deactivates the water, spends Charge 1, counts a hit target and
        // removes that fire's mark. The condition stays unmet because Fire 2 still burns.
        Touch("Fire 1", water);
        Assert.Null(Named("Fire 1"));
        Assert.False(water.gameObject.activeSelf);
        Assert.Null(Named("Charge 1"));
        Assert.NotNull(Named("Charge 2"));
        Assert.Equal(1, PlayerPrefs.GetInt("CountHitTarget"));
        Assert.Equal(new[] { "-DropOff0_1" }, marks);
        Assert.False(Find<DropCargoCondition>().IsConditionMet);

        Click(Named("Water drop"));
        GameObject missed = Named("Water(Clone)");
        Host.Run(11.1f);
        // Unity's overloaded == reports a destroyed object as null, while Assert.Null would still
        // see the live C# reference.
        Assert.True(missed == null);

        Click(Named("Water drop"));
        Touch("Fire 2", Named("Water(Clone)").GetComponent<Collider>());
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void CargoCountsOnlyAsCargoAndAutoDestroyerReportsAfterTenSeconds()
    {
        int reports = 0;
        Scene(() =>
        {
            // A CrashTrigger named Ground carries a CargoTrigger whose event counts reports.
            Scenes.Make<CrashTrigger>("Ground").gameObject.AddComponent<CargoTrigger>().CargoReceived += t => reports++;
            Scenes.Make<AutoDestroyer>("Cargo");
        });
        // The AutoDestroyer reports at 10 seconds: none after 9.9 seconds, one after 10.1.
        Host.Run(9.9f);
        Assert.Equal(0, reports);
        Host.Run(0.2f);
        Assert.Equal(1, reports);

        Play(3);
        Touch("Crate");
        Assert.Null(Named("Crate"));
        Host.Run(1f);
        // An object with a Water component does not count at the drop zone; only the cargo clears
        // it and completes the condition.
        Touch("Drop zone", new GameObject("Water", typeof(Water), typeof(Collider)).GetComponent<Collider>());
        Assert.NotNull(Named("Drop zone"));
        Touch("Drop zone", Named("Cargo").GetComponent<Collider>());
        Assert.Null(Named("Drop zone"));
        Assert.NotNull(Named("Cargo"));
        Assert.True(Find<DropCargoCondition>().IsConditionMet);
    }

    [Fact]
    public void TheClockStartsAtTheGateShowsMinutesAndSecondsTurnsRedAndRunsOut()
    {
        Play(4);
        // The timer exists only once the start gate is passed.
        Assert.Null(Named("Timer"));
        Touch("Start gate");
        Host.Run(0.5f);
        Text label = Named("Timer").GetComponent<Text>();
        // The clock shows whole seconds rounded down: after 0.5 s it reads "00:59", after 51 s
        // "00:09", and after 60.5 s the limit is reached.
        Assert.Equal("00:59", label.text);
        Assert.Equal(0f, label.color.r);

        Host.Run(50.5f);
        Assert.Equal("00:09", label.text);
        Assert.True(label.color.r > 0f);
        Assert.False(Find<TimeCondition>().IsConditionMet);
        Host.Run(9.5f);
        Assert.True(Find<TimeCondition>().IsConditionMet);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void AWinPaysItsStarsAndGoldAndShowsTheWinScreenCounting()
    {
        Play(1);
        // The last argument is a precision in decimal places, not a tolerance.
        Assert.Equal(180f, Named("Star particles").transform.rotation.eulerAngles.y, 1);
        Touch("Star");
        Assert.Equal(200, Gold);
        Assert.Equal(1, Named("NotificationStar").GetComponent<AudioSource>().playCount);
        FlyAndLand();
        Host.Run(3f);
        MissionInfoScreen win = Find<MissionInfoScreen>();
        Assert.Equal("WinScreen", win.name);
        Assert.Equal(0f, Time.timeScale);
        // The prize counts up on the win screen; after another 3 seconds it reads "600", the
        // counting sound has played more than once and the gold is 600.
        Host.Run(3f);
        Assert.Equal("600", win._totalPrize.text);
        Assert.True(win.audioSource.playCount > 1);
        Assert.Equal(600, Gold);
        Assert.True(Manager.GetProgress().IsStarUnlocked(1, 2));
        Assert.Equal(1, Manager.Victories);
        Assert.Equal(1, AdsHandler.Instance.InterstitialsShown);
        Assert.Equal(1, PlayerPrefs.GetInt("AchievementFirst flight"));
        Assert.Contains("Mission/END_SUCCESS/Mission 1/1", Find<GoogleAnalyticsV4>().SentEvents);
        Assert.Null(Named("Mission 1"));
    }

    [Fact]
    public void ARestartedWinLosesStarTwoTheStarPaysOnceAndDisabledAdsStayHidden()
    {
        Menu();
        // Ads are disabled from the menu before the mission, so no interstitial is shown later.
        Manager.GetProgress().DisableAds();
        Play(1);
        Touch("Star");
        // The star is collected again after the restart, but the gold stays at 200, so the star
        // pays only once.
        Manager.RestartMission();
        Host.Run(0.2f);
        Touch("Star");
        Assert.Equal(200, Gold);
        FlyAndLand();
        Host.Run(6f);
        // After the restarted win, star 0 is unlocked but star 2 is not, and the prize is 300.
        Assert.True(Manager.GetProgress().IsStarUnlocked(1, 0));
        Assert.False(Manager.GetProgress().IsStarUnlocked(1, 2));
        Assert.Equal("300", Find<MissionInfoScreen>()._totalPrize.text);
        Assert.Equal(300, Gold);
        Assert.Equal(0, AdsHandler.Instance.InterstitialsShown);
    }
}
