using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Role: Loads a scene by its name
/// </summary>
public class SceneLoader : MonoBehaviour
{
	public string SceneName = string.Empty;

	/// <summary>
	/// Loads the scene by its name
	/// </summary>
	public void LoadScene()
	{
		SceneManager.LoadScene(SceneName);
	}
}
