/*
 * Fills a mission button from its MissionInfo. This happens when the button is enabled, or when
 * MissionButtonsArea calls UpdateButton after assigning a new mission. An "off" star marker is
 * hidden for each star that GameProgress reports as unlocked. Clicking the button hands the same
 * MissionInfo to the info screen.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Role: Allows the player to see info of the mission
/// <para>Notice: You must configure the mission stars independently</para>
/// </summary>
public class MissionButton : MonoBehaviour
{
    public MissionInfo _missionInfo;
    public Image _image;
    public Text _title;
    public Text _money;

    public GameObject _star1off;
    public GameObject _star2off;
    public GameObject _star3off;

    public MissionInfoScreen _missionInfoScreen;

    private void OnEnable()
    {
        UpdateButton();
    }

    public void UpdateButton()
    {
        _image.sprite = _missionInfo._image;
        _title.text = _missionInfo._title;

        // The label shows the plain sum of the three prizes, so 100, 200 and 300 give "600".
        // Unlike Gold.Format, no digit separators are added.
        _money.text = (_missionInfo._objective1Prize + _missionInfo._objective2Prize + _missionInfo._objective3Prize).ToString();

        GameManager manager = FindObjectOfType<GameManager>();
        GameProgress progress = manager.GetProgress();
        // Star indices 0, 1 and 2 match the mission's first, second and third objectives.
        bool star1 = progress.IsStarUnlocked(_missionInfo._id, 0);
        bool star2 = progress.IsStarUnlocked(_missionInfo._id, 1);
        bool star3 = progress.IsStarUnlocked(_missionInfo._id, 2);

        _star1off.SetActive(!star1);
        _star2off.SetActive(!star2);
        _star3off.SetActive(!star3);
    }

    public void ShowMissionInfoScreen()
    {
        // The mission must be assigned before the screen is activated, because
        // MissionInfoScreen.OnEnable reads _missionInfo. If the screen is already active, OnEnable
        // does not run again.
        _missionInfoScreen._missionInfo = _missionInfo;
        _missionInfoScreen.gameObject.SetActive(true);
    }
}
