/*
 * Maps game progress and settings to storage keys. Plane unlocks and stars are written to both
 * PlayerPrefs and iCloudGameSaving but read only from iCloudGameSaving's local data. Gold is
 * written to both and read from PlayerPrefs, and its cloud value is used only by RestoreData.
 * Social, rating, ads, victory, execution count and audio values live in PlayerPrefs only. Setters
 * call Save at once, and the cloud writes call SaveData, which also writes the save file.
 */
using UnityEngine;
using WelbeVel.iCloud;


//游戏存储静态类（不能继承别人，也不能被继承）
//游戏对象数据的存储类
public static class PlayerPrefsHelper
{
    //飞机解锁
    private const string _planeUnlockTag = "plane_unlocked";
    //金币id
    private const string _goldTag = "gold";

    private const string _missionTag = "mission";
    private const string _starTag = "star";

    //赞
    private const string _socialTag = "like";

    //评论
    private const string _rateTag = "rate";

    //广告被关闭
    private const string _adsDiabledTag = "ads_disabled";

    private const string _victoriesTag = "victories";
    private const string _executionCountTag = "executionCount";
    private const string _soundMuteTag = "SoundBool";
    private const string _musicMuteTag = "MusicBool";
    private const string _soundVolumeTag = "Sound";
    private const string _musicVolumeTag = "Music";

    /// <summary>
    /// A plane counts as unlocked if its key exists, whatever value the key holds; for example, id
    /// 3 checks plane_unlocked3.
    /// </summary>
    public static bool IsPlaneUnlocked(int id)
    {
        return iCloudGameSaving.ContainsKey(_planeUnlockTag + id);
    }
    //保存飞机
    public static void SavePlaneUnlock(int id)
    {
        PlayerPrefs.SetInt(GetPlaneUnlockString(id), 1);
        PlayerPrefs.Save();
        iCloudGameSaving.SetInt(GetPlaneUnlockString(id), 1);
        iCloudGameSaving.SaveData();
    }

    //---金币---
    public static int GetGold()
    {
        // Returns 0 when no gold has been saved.
        return PlayerPrefs.GetInt(_goldTag);
    }
    //金币恢复
    public static void RestoreData()
    {
        // Takes the cloud copy's gold, or the PlayerPrefs gold when the cloud data has no int
        // under this key, and writes the result to both stores.
        SaveGold(iCloudGameSaving.GetInt(_goldTag, GetGold()));
    }
    public static void SaveGold(int amount)
    {
        PlayerPrefs.SetInt(_goldTag, amount);
        PlayerPrefs.Save();
        iCloudGameSaving.SetInt(_goldTag, amount);
        //iCloud保存游戏数据
        iCloudGameSaving.SaveData();
    }

    //---星星---
    public static bool GetStar(int missionID, int starID)
    {
        return iCloudGameSaving.ContainsKey(GetStarString(missionID, starID));
    }
    public static void SaveStar(int missionID, int starID)
    {
        PlayerPrefs.SetInt(GetStarString(missionID, starID), 1);
        PlayerPrefs.Save();
        iCloudGameSaving.SetInt(GetStarString(missionID, starID), 1);
        iCloudGameSaving.SaveData();
    }

    //---社交---
    public static bool GetSocialMediaLike()
    {
        // The like, rating and ads flags count as set when their key exists. The stored value is
        // never read, and no method here clears these flags.
        return PlayerPrefs.HasKey(_socialTag);
    }
    public static void SaveSocialMediaLike()
    {
        PlayerPrefs.SetInt(_socialTag, 1);
        PlayerPrefs.Save();
    }

    //---评论---
    public static bool GetRating()
    {
        return PlayerPrefs.HasKey(_rateTag);
    }
    public static void SaveGameRating()
    {
        PlayerPrefs.SetInt(_rateTag, 1);
        PlayerPrefs.Save();
    }
    //---广告参数---
    public static bool AreAdsDisabled()
    {
        return PlayerPrefs.HasKey(_adsDiabledTag);
    }
    public static void DisableAds()
    {
        PlayerPrefs.SetInt(_adsDiabledTag, 1);
        PlayerPrefs.Save();
    }

    //---胜利次数与执行次数---
    public static int GetVictories()
    {
        // Both counters read 0 until they are first set.
        return PlayerPrefs.GetInt(_victoriesTag);
    }
    public static void SetVictories(int victories)
    {
        PlayerPrefs.SetInt(_victoriesTag, victories);
        PlayerPrefs.Save();
    }

    //执行个数获得
    public static int GetExecutionCount()
    {
        return PlayerPrefs.GetInt(_executionCountTag);
    }
    //执行个数管理
    public static void SetExecutionCount(int count)
    {
        PlayerPrefs.SetInt(_executionCountTag, count);
        PlayerPrefs.Save();
    }

    //---游戏音频设置---
    public static float GetSoundVolume()
    {
        // Volumes read 1 when they have never been stored.
        return PlayerPrefs.GetFloat(_soundVolumeTag, 1);
    }
    public static void SetSoundVolume(float volume)
    {
        PlayerPrefs.SetFloat(_soundVolumeTag, volume);
        PlayerPrefs.Save();
    }
    public static float GetMusicVolume()
    {
        return PlayerPrefs.GetFloat(_musicVolumeTag, 1);
    }
    //音乐音量发生变化，存储到本地
    public static void SetMusicVolume(float volume)
    {
        PlayerPrefs.SetFloat(_musicVolumeTag, volume);
        PlayerPrefs.Save();
    }
    //安静（静音）
    public static bool GetSoundMute()
    {  
        // Any nonzero stored int means muted, and a missing key reads as 0, which means not muted.
        return !(PlayerPrefs.GetInt(_soundMuteTag) == 0);
    }
    //修改游戏音频设置
    public static void SetSoundMute(bool mute)
    {
        PlayerPrefs.SetInt(_soundMuteTag, mute ? 1 : 0);
        PlayerPrefs.Save();
    }

    //---音乐静音---
    public static bool GetMusicMute()
    {
        return !(PlayerPrefs.GetInt(_musicMuteTag) == 0);
    }

    public static void SetMusicMute(bool mute)
    {
        PlayerPrefs.SetInt(_musicMuteTag, mute ? 1 : 0);
        PlayerPrefs.Save();
    }

    //---私有---
    private static string GetPlaneUnlockString(int id)
    {
        return _planeUnlockTag + id;
    }

    private static string GetStarString(int missionID, int starID)
    {
        // Mission 2 and star 1 give the key mission2star1.
        return _missionTag + missionID + _starTag + starID;
    }
}
