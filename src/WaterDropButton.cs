/*
 * Makes the button non-interactable for _disabledTime seconds after each click, which limits how
 * often it can be pressed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class WaterDropButton : MonoBehaviour 
{
	[SerializeField]
	private float _disabledTime = 1f;

	public void OnClick()
	{
		StartCoroutine(Disable());
	}

	private IEnumerator Disable()
	{
		Button button = GetComponent<Button>();
		button.interactable = false;
		yield return new WaitForSeconds(_disabledTime);
		button.interactable = true;
	}
}
