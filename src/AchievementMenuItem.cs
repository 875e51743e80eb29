/*
 * Shows one achievement entry: every time the object is enabled it copies the image, title,
 * description, progress and gold reward from its AchievementInfo into the UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementMenuItem : MonoBehaviour {

	public AchievementInfo _info;
	public Image _image;
	public Text _title;
	public Text _description;
	public Slider _progress;
	public Text _money;
	public Button _claimButton;

	private void OnEnable()
	{
		_image.sprite = _info._image;
		_title.text = _info._title;
		_description.text = _info._description;
		_progress.value = _info._progress;
		// Gold.Format uses the "#,0" pattern with invariant culture, so 12500 is shown as
		// "12,500".
		_money.text = Gold.Format(_info._money);
	}
}
