/*
 * Shows one achievement's reward button and keeps its claimed state in PlayerPrefs under
 * "Achievement" plus the card's title text. Awake restores a card that was already claimed, and a
 * click pays 1000 gold and marks the card claimed.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementCard : MonoBehaviour
{
    public AchievementMenuItem AchievementMenuItem;
    private Button _button;

    public Gold Gold;

    private void Awake()
    {
        Gold = FindObjectOfType<Gold>();
        _button = GetComponentInChildren<Button>();
        AchievementMenuItem = GetComponent<AchievementMenuItem>();
        // A stored value of 2 marks the reward as claimed. Any other value, including the default
        // 0 for a missing key, leaves the button as laid out in the scene.
        if (PlayerPrefs.GetInt("Achievement" + AchievementMenuItem._title.text) == 2)
        {
            _button.GetComponent<Image>().color = Color.gray;
            _button.GetComponentInChildren<Text>().text = "Claimed";
            _button.GetComponentInChildren<Text>().fontSize = 45;
            AchievementMenuItem._progress.value = 1;
        }
    }

    private void OnEnable()
    {
        _button.onClick.AddListener(OnClick);
    }

    private void OnDisable()
    {
        _button.onClick.RemoveListener(OnClick);
    }

    private void OnClick()
    {
        Gold.Add(1000);
        _button.interactable = false;
        _button.GetComponentInChildren<Text>().text = "Claimed";
        _button.GetComponentInChildren<Text>().fontSize = 45;
        PlayerPrefs.SetInt("Achievement"+AchievementMenuItem._title.text, 2);

        Debug.Log("Title: " + AchievementMenuItem._title.text);
    }
}
