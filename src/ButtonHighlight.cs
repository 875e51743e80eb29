using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Role: Highlight button direct children texts
/// </summary>
public class ButtonHighlight : MonoBehaviour
{
	public Text _text;
	public Button _button;

	private void OnEnable()
	{
		_text.color = _button.colors.pressedColor;
	}

	private void OnDisable()
	{
		_text.color = _button.colors.normalColor;
	}
}
