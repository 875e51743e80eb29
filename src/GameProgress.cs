/*
 * Keeps the player's unlocked planes, earned stars, gold and one-time flags in memory, backed by
 * PlayerPrefsHelper. Every public method first calls Init, which loads everything once, so the
 * methods work even when called before Start. Each unlock or flag setter updates memory and writes
 * to storage straight away. Gold is saved whenever the Gold object reports a change. RestoreData
 * pulls gold from the cloud copy and leaves a flag for RestoredDataPopup.
 */
using UnityEngine;

//自定义类，游戏进度，数据的存储
public class GameProgress : MonoBehaviour
{
    //每个关卡星星数
    private const int _starsPerMission = 3;
    //总关卡数
    private const int _missions = 51;

    public Gold _gold;
    /// <summary>
    /// This array is filled in the inspector, and its length sets how many planes are loaded. An id
    /// outside it throws IndexOutOfRangeException.
    /// </summary>
    public bool[] _isPlaneUnlocked;
    //数据初始化
    private bool _initOK;
    //星星数组
    private bool[] _stars;
    private bool _socialMediaLike;
    //是否已经评论
    private bool _gameRated;
    //广告是否关闭
    private bool _areAdsDisabled;

    //飞机解锁
    public bool IsPlaneUnlocked(int id)
    {
        Init();
        return _isPlaneUnlocked[id];
    }

    public void UnlockPlane(int id)
    {
        Init();
        //解锁显示飞机可用
        _isPlaneUnlocked[id] = true;
        PlayerPrefsHelper.SavePlaneUnlock(id);
    }

    //关卡星星个数
    public bool IsStarUnlocked(int missionID, int starID)
    {
        Init();
        return _stars[GetStarIndex(missionID, starID)];
    }

    public void UnlockStar(int missionID, int starID)
    {
        Init();
        _stars[GetStarIndex(missionID, starID)] = true;
        PlayerPrefsHelper.SaveStar(missionID, starID);
    }

    //社交
    public bool GetSocialMediaLike()
    {
        Init();
        return _socialMediaLike;
    }

    public void SetSocialMediaLike()
    {
        Init();
        _socialMediaLike = true;
        PlayerPrefsHelper.SaveSocialMediaLike();
    }

    //是否评论过
    public bool IsGameRated()
    {
        Init();
        return _gameRated;
    }

    public void SaveGameRating()
    {
        Init();
        _gameRated = true;
        PlayerPrefsHelper.SaveGameRating();
    }

    public bool AreAdsDisabled()
    {
        Init();
        return _areAdsDisabled;
    }

    public void DisableAds()
    {
        Init();
        _areAdsDisabled = true;
        PlayerPrefsHelper.DisableAds();
    }

    //数据的初始化，假如数据初始化为false，那么进行初始化，把保存的值都加载
    private void Init()
    {
        if (_initOK)
        {
            return;
        }

        // The stars array holds 51 missions times 3 stars, which is 153 flags. The saved gold is
        // added before OnGoldChange is attached, so any change event from that load does not write
        // it back to storage.
        _stars = new bool[_missions * _starsPerMission];

        //获得本地游戏存储的金币
        _gold.Add(PlayerPrefsHelper.GetGold());
        //金币变化回调函数
        _gold.AmountChanged += OnGoldChange;

        // Plane 0 counts as unlocked without reading storage, which is why the loop starts at 1.
        _isPlaneUnlocked[0] = true;

        for (int i = 1; i < _isPlaneUnlocked.Length; i++)
        {
            _isPlaneUnlocked[i] = PlayerPrefsHelper.IsPlaneUnlocked(i);
        }

        for (int i = 0; i < _stars.Length; i++)
        {
            _stars[i] = PlayerPrefsHelper.GetStar(GetMissionID(i), GetStarID(i));
        }

        _socialMediaLike = PlayerPrefsHelper.GetSocialMediaLike();
        _gameRated = PlayerPrefsHelper.GetRating();
        _areAdsDisabled = PlayerPrefsHelper.AreAdsDisabled();

        _initOK = true;
    }

    private void OnGoldChange(int amount)
    {
        PlayerPrefsHelper.SaveGold(amount);
    }

    //关卡和星星映射
    //missID是0，1，2，3等关卡数，StarsPerMission关卡的星星数的总数
    private int GetStarIndex(int missionID, int starID)
    {
        // Mission 2 and star 1 give index 7, and GetMissionID and GetStarID undo it (7 / 3 = 2, 7
        // % 3 = 1). There is no range check, so star 3 of mission 0 lands on mission 1, star 0.
        return missionID * _starsPerMission + starID;
    }
    private int GetMissionID(int index)
    {
        return index / _starsPerMission;
    }
    private int GetStarID(int index)
    {
        return index % _starsPerMission;
    }
    //初始化游戏数据
    private void Start()
    {
        Init();
    }

    public void RestoreData()
    {
        //恢复金币（每次游戏更新都是通过iCloud保存到iPhone上）
        PlayerPrefsHelper.RestoreData();
        _gold.SetGold(PlayerPrefsHelper.GetGold());
        // The flag is set without PlayerPrefs.Save. RestoredDataPopup reads it and clears it when
        // it wakes.
        PlayerPrefs.SetInt("restoredData", 1);
    }
}
