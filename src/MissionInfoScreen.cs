using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Role: Shows info of a mission and all its objectives
/// </summary>
public class MissionInfoScreen : MonoBehaviour
{
    public MissionInfo _missionInfo;	// The mission to display

    public Image _image;			// The mission image area
    public Text _title;				// The mission title area
    public Text _description;		// The description area

    public Text _objective1;		// Objective area for the first objective 		|
    public Text _objective2;		// Objective area for the second objective		|--> The objectives areas
    public Text _objective3;		// Objective area for the third objective		|

    public Text _objective1Prize;	// Reward for the first objective
    public Text _objective2Prize;	// Reward for the second objective
    public Text _objective3Prize;	// Reward for the third objective

    public Text _totalPrize;		// Total Prize value

    public GameObject _star1Empty;	// Star 1 empty
    public GameObject _star2Empty;	// Star 2 empty
    public GameObject _star3Empty;	// Star 3 empty

#region Variables to add point effect
    private Tweener tweener;
    private float total;
    private float soundDelay;
    public AudioSource audioSource;
    public AudioClip cointSound;
#endregion

    /// <summary>
    /// Updates the screen visual info
    /// </summary>
    private void OnEnable()
    {
        // Opening the screen selects the mission, so later play and next-mission calls use it.
        GameManager manager = FindObjectOfType<GameManager>();
        manager.CurrentMission = _missionInfo._id;
		manager.CurrentMissionInfo = _missionInfo;

        _image.sprite = _missionInfo._image;
        _title.text = _missionInfo._title;
        _objective1.text = _missionInfo._objective1;
        _objective2.text = _missionInfo._objective2;
        _objective3.text = _missionInfo._objective3;

        _objective1Prize.text = _missionInfo._objective1Prize.ToString();
        _objective2Prize.text = _missionInfo._objective2Prize.ToString();
        _objective3Prize.text = _missionInfo._objective3Prize.ToString();

        _description.text = _missionInfo._description;

        GameProgress progress = FindObjectOfType<GameManager>().GetProgress();
        // Empty star objects show for objectives that are not yet unlocked.
        _star1Empty.SetActive(!progress.IsStarUnlocked(_missionInfo._id, 0));
        _star2Empty.SetActive(!progress.IsStarUnlocked(_missionInfo._id, 1));
        _star3Empty.SetActive(!progress.IsStarUnlocked(_missionInfo._id, 2));
    }

    /// <summary>
    /// Starts the counting tween
    /// </summary>
    /// <param name="amount">Amount to add, will be added visually</param>
    public void AddMoneyEffect(int amount)
    {
        // Kills a count that is still running so two tweens do not write the label at once.
        if (tweener != null)
        {
            tweener.Kill();
        }

        // SetUpdate(true) runs on unscaled time, so the count goes on while Time.timeScale is 0.
        tweener = DOTween.To(x => { total = x; }, 0, amount, 1f).SetUpdate(true).OnUpdate(delegate ()
        {
            if (_totalPrize != null)
            {
                _totalPrize.text = Mathf.Round(total).ToString();

            }

            soundDelay += Time.unscaledDeltaTime;

            if (soundDelay > 0.1f)
            {
                if (audioSource != null)
                {
                    audioSource.PlayOneShot(cointSound);
                }

                soundDelay = 0;
            }
        });
    }
}
