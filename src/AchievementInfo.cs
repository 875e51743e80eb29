/*
 * Holds one achievement's image, title, description, reward money and progress as inspector data.
 */
using UnityEngine;

public class AchievementInfo : MonoBehaviour
{
	public Sprite _image;
	public string _title;
	public string _description;
	public int _money;
	public float _progress;
}
