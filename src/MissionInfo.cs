using UnityEngine;

/// <summary>
/// Role: Holds all information for a mission
/// </summary>
public class MissionInfo : MonoBehaviour
{
	/// <summary>
	/// The mission's unique Id
	/// </summary>
	public int _id;

	/// <summary>
	/// The sprite of the mission
	/// </summary>
	public Sprite _image;

	/// <summary>
	/// Prize for the first objective
	/// </summary>
	public int _objective1Prize;
	/// <summary>
	/// Prize for the second objective
	/// </summary>
	public int _objective2Prize;
	/// <summary>
	/// Prize for the third objective
	/// </summary>
	public int _objective3Prize;

	/// <summary>
	/// The title.
	/// </summary>
	public string _title = string.Empty;
	/// <summary>
	/// The objective1.
	/// </summary>
	public string _objective1 = string.Empty;
	/// <summary>
	/// The objective2.
	/// </summary>
	public string _objective2 = string.Empty;
	/// <summary>
	/// The objective3.
	/// </summary>
	public string _objective3 = string.Empty;
	/// <summary>
	/// The description.
	/// </summary>
	public string _description = string.Empty;
}
