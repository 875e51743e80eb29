/*
 * Checks that gold, planes, stars, flags and achievements survive relaunches, and that restoring
 * merges the local save with the cloud copy. Launch restarts the app on the same data folder.
 * Deleting the "app" folder leaves only the cloud copy under "icloud", as on a new device.
 * Restored and ClickRestore relaunch or rebuild the menu and wait 0.2 seconds before acting on the
 * cloud, and _restored counts success events for one test instance.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using WelbeVel.iCloud;
using Xunit;

/// <summary>Progress and gold, restore from the cloud, achievements.</summary>
public class ProgressTests : World
{
    [Fact]
    public void GoldPlanesStarsLikeRatingAndAdsFlagAreKeptAcrossLaunches()
    {
        Hangar();
        GameProgress p = Manager.GetProgress();
        // 1500 - 250 = 1250, shown with a thousands separator.
        p._gold.Add(1500);
        p._gold.Remove(250);
        Assert.Equal("1,250", Label);
        p.UnlockPlane(1);
        p.UnlockStar(2, 1);
        p.SetSocialMediaLike();
        p.SaveGameRating();
        p.DisableAds();

        // The relaunch clears the scripts' static state, so everything asserted next comes from
        // saved data.
        Launch();
        Hangar();
        p = Manager.GetProgress();
        Assert.Equal("1,250", Label);
        // Unlocking star (2, 1) leaves star (2, 0) locked.
        Assert.True(p.IsPlaneUnlocked(1) && p.IsStarUnlocked(2, 1) && !p.IsStarUnlocked(2, 0));
        Assert.True(p.GetSocialMediaLike() && p.IsGameRated() && p.AreAdsDisabled());
    }

    [Fact]
    public void GoldRemoveRefusesAnOverdraftAndEmptiesExactly()
    {
        Menu();
        Gold gold = Manager.GetComponent<Gold>();
        gold.Add(700);
        // Removing 701 from 700 is refused and leaves the amount unchanged; removing exactly 700
        // succeeds and saves 0.
        Assert.False(gold.Remove(701));
        Assert.Equal("700", Label);
        Assert.True(gold.Remove(700));
        Assert.Equal("0", Label);
        Assert.Equal(0, PlayerPrefsHelper.GetGold());
    }

    [Fact]
    public void CloudMergeKeepsTheNewerValue()
    {
        Menu();
        Host.Run(0.2f);
        string cloud = Path.Combine(Data, "icloud", "GameSaveData"), local = Path.Combine(Data, "app", iCloudGameSaving.saveFileName);
        SetGold(500);
        // Both files are snapshotted at 500. Each one is then rolled back in turn while the other
        // holds 700, and each restore must still yield 700.
        byte[] oldCloud = File.ReadAllBytes(cloud), oldLocal = File.ReadAllBytes(local);
        SetGold(700);
        File.WriteAllBytes(cloud, oldCloud);
        Assert.Equal("700", Restored());
        File.WriteAllBytes(local, oldLocal);
        Assert.Equal("700", Restored());
    }

    [Fact]
    public void RestoreBringsBackTheCloudGoldAndShowsItsPopupOnceElseItsFailureEventRuns()
    {
        // With no save anywhere, a restore runs the failure event, which activates "No save".
        ClickRestore();
        Assert.NotNull(Named("No save"));
        SetGold(500);
        Directory.Delete(Path.Combine(Data, "app"), true);

        Launch();
        // Two taps give one success event, and the cloud gold 500 comes back.
        ClickRestore(2);
        Assert.Equal(1, _restored);
        Assert.Null(Named("No save"));
        Assert.Equal("500", Label);
        // The Restored popup does not appear in the current scene; it shows on the next scene load
        // and not on the one after.
        Assert.Null(Named("Restored"));
        Host.LoadScene("Test");
        Assert.NotNull(Named("Restored"));
        Host.LoadScene("Test");
        Assert.Null(Named("Restored"));
        // A later cloud load does not run the restore event again.
        iCloudGameSaving.LoadData();
        Host.Run(0.2f);
        Assert.Equal(1, _restored);
    }

    [Fact]
    public void GoldSavedBeforeTheCloudHasLoadedIsStillUploaded()
    {
        // The menu has not yet run a frame when gold is set, so the save happens before the cloud
        // has loaded; the cloud copy still holds 500.
        Host.LoadScene("Menu");
        SetGold(500);
        Host.Run(0.2f);
        Directory.Delete(Path.Combine(Data, "app"), true);
        Assert.Equal("500", Restored());

        Launch();
        Menu();
        SetGold(700);
        Host.Run(0.2f);
        Directory.Delete(Path.Combine(Data, "app"), true);
        Assert.Equal("700", Restored());
    }

    [Fact]
    public void ThreeCrashesMakeCrashTestClaimableAndItsClaimPaysOnce()
    {
        // Each Play starts a fresh mission 1, so three ground hits count three deaths.
        for (int i = 0; i < 3; i++)
        {
            Play(1);
            Named("Ground").SendMessage("OnTriggerEnter", Named("Player").GetComponent<Collider>());
        }
        Manager.GoToHangar();
        Panel(null, "Crash test");
        // State reads "interactable label progress": a claimable row reads "True Claim 1". The
        // claim pays 1,000, and after a reload the row reads "False Claimed 1".
        Assert.Equal("True Claim 1", State("Crash test"));
        Click(Named("Claim button"));
        Assert.Equal("1,000", Label);
        Host.LoadScene("Test");
        Host.RunFrame();
        Assert.Equal("False Claimed 1", State("Crash test"));
    }

    [Fact]
    public void GoalsAreReadyOnlyAtTheirCountOfTheirCounterAndAClaimStaysClaimed()
    {
        // A stored value of 2 shows Done as already claimed, and further hits leave it at 2.
        PlayerPrefs.SetInt("AchievementDone", 2);
        Panel(() => Scenes.Make<Achievements>("AM")._goals = new[] { Goal("Two", 2), Goal("Done", 1) }, "Two", "Done");
        Achievements a = Find<Achievements>();
        a.OnHitTarget();
        // Deaths do not count toward goals on the HitTarget counter.
        a.OnDeath();
        a.OnDeath();
        Host.LoadScene("Test");
        Host.RunFrame();
        Assert.Equal("False Claim 0", State("Two"));
        Assert.Equal("False Claimed 1", State("Done"));
        // Two's key reads 1 only after its second hit.
        a.OnHitTarget();
        Assert.Equal(1, PlayerPrefs.GetInt("AchievementTwo"));
        Assert.Equal(2, PlayerPrefs.GetInt("AchievementDone"));
    }

    private static string Label { get { return Find<GoldLabel>().GetComponent<Text>().text; } }

    private static void Hangar()
    {
        // The hangar is given two plane slots, so plane 1 can be unlocked.
        Scene(() => { Scenes.Menu(); Find<GameProgress>()._isPlaneUnlocked = new bool[2]; });
        Host.RunFrame();
    }

    private static void SetGold(int amount)
    {
        // The frame lets the change be saved.
        Manager.GetComponent<Gold>().SetGold(amount);
        Host.RunFrame();
    }

    /// <summary>
    /// Simulates a relaunch, waits for the cloud to load, restores, and reads the gold label.
    /// </summary>
    private string Restored()
    {
        Launch();
        Menu();
        Host.Run(0.2f);
        Manager.GetProgress().RestoreData();
        Host.RunFrame();
        return Label;
    }

    private int _restored;

    /// <summary>
    /// Builds the menu with an inactive "No save" object and wires the restore events: success
    /// restores progress and counts, failure shows "No save".
    /// </summary>
    private void ClickRestore(int taps = 1)
    {
        RestorePurchases restore = null;
        Scene(() =>
        {
            Scenes.Menu();
            GameObject noSave = Scenes.Make<Transform>("No save", null, false).gameObject;
            restore = Scenes.Make<RestorePurchases>("Restore");
            restore.RestoreGameDataFromCloud.AddListener(Find<GameProgress>().RestoreData);
            restore.RestoreGameDataFromCloud.AddListener(() => _restored++);
            restore.FailedRestoreDataFromCloud.AddListener(() => noSave.SetActive(true));
            Scenes.Make<RestoredDataPopup>("Restored");
        });
        // The restore control is activated only after the cloud load has had 0.2 seconds.
        Host.Run(0.2f);
        restore.gameObject.SetActive(true);
        for (; taps > 0; taps--)
        {
            restore.OnPointerClick(new UnityEngine.EventSystems.PointerEventData());
        }
        Host.Run(0.2f);
    }

    private static Achievements.Goal Goal(string title, int count)
    {
        return new Achievements.Goal { _title = title, _counter = Achievements.Counter.HitTarget, _count = count };
    }

    /// <summary>
    /// Each row starts at progress 0.5 with its claim button off, so State shows only what the
    /// achievement scripts set.
    /// </summary>
    private static void Panel(System.Action more, params string[] titles)
    {
        Scene(() =>
        {
            Scenes.Menu();
            more?.Invoke();
            AchievementTrigger list = Scenes.Make<AchievementTrigger>("Achievements");
            foreach (string title in titles)
            {
                AchievementMenuItem row = Scenes.Make<AchievementMenuItem>(title, list);
                (row._info = row.gameObject.AddComponent<AchievementInfo>())._title = title;
                row._info._progress = 0.5f;
                row._image = row.gameObject.AddComponent<Image>();
                row._title = Scenes.Make<Text>("Title", row);
                row._description = Scenes.Make<Text>("About", row);
                row._money = Scenes.Make<Text>("Money", row);
                row._progress = Scenes.Make<Slider>("Progress", row);
                row._claimButton = Scenes.MakeButton("Claim", row, delegate { });
                row._claimButton.gameObject.AddComponent<Image>();
                row._claimButton.interactable = false;
                row.gameObject.AddComponent<AchievementCard>();
            }
        });
        Host.RunFrame();
    }

    private static string State(string row)
    {
        AchievementMenuItem item = Named(row).GetComponent<AchievementMenuItem>();
        return item._claimButton.interactable + " " + item._claimButton.GetComponentInChildren<Text>().text + " " + item._progress.value;
    }
}
