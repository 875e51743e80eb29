using UnityEngine;

/// <summary>
/// Role: Enables buttons that let the player play a mission
/// </summary>
public class MissionButtonsArea : MonoBehaviour
{
	public GameManager _gameManager;
    public MissionInfoManager _missionInfoManager;
    public MissionButton[] _buttons;

    private void OnEnable()
    {
        UpdateButtons();
    }

    /// <summary>
    /// Refreshes the info in the buttons
    /// </summary>
    public void UpdateButtons()
    {
        int offset = CalculateMissionOffset();

        for (int i = 0; i < _buttons.Length; i++)
        {
            // offset + i must stay below _missionInfos.Length, or this throws.
            _buttons[i]._missionInfo = _missionInfoManager._missionInfos[offset + i];
            _buttons[i].UpdateButton();
        }
    }

	/// <summary>
	/// Used to calculate correct offset into the missions to show in the screen
	/// </summary>
	/// <returns>The mission offset.</returns>
    private int CalculateMissionOffset()
    {
        // Each plane takes _buttons.Length slots after index 0: with 10 buttons, plane 0 uses 1 to
        // 10 and plane 1 uses 11 to 20.
        return _gameManager.CurrentPlane * _buttons.Length + 1;
    }
}
