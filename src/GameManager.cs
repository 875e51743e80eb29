using UnityEngine;
using WelbeVel.LoadingScreen;

/// <summary>
/// Role: Holds important static values as well as controlling the flow between game scenes
/// </summary>
public class GameManager : MonoBehaviour
{
    private const string _menuSceneName = "Menu"; // The scene name for the main menu, X-Scene
    private const string _gameSceneName = "Game"; // The scene name for the game scene, X-Scene
    private const string TUTORIAL_SAVE_KEY = "Tutorial";

    [SerializeField]
    private int _startingMission; // The Id of the mission to start on the first game scene save

    [SerializeField]
    private int _startingPlane; // The plane index to start on the first game scene save

    [SerializeField]
    private GameObject _loadingScreen; // The loading screen to set visible when loading

    /// <summary>
    /// Statics keep their values after a duplicate is destroyed, and Awake resets them only on the
    /// surviving first instance.
    /// </summary>
    private static int _mission = 0; // Current mission to play, outlived Awakes
	private static int _plane; // Current plane being shown in the hangar, outlived Awakes
	private static int _victories; // Total victories, outlived Awakes
	private static bool _didRestart; // Did Restart, outlived Awakes
    private static MissionInfo _currentInfo; // The mission being play, outlived Awakes

    public int CurrentMission
    {
        get { return _mission; }
        set { _mission = value; }
    }

    public bool DidRestart
    {
        get { return _didRestart; }
        set { _didRestart = value; }
    }

    public int CurrentPlane
	{
		get { return _plane; }
		set { _plane = value; }
	}

	public bool TutorialCompleted
	{
		get { return PlayerPrefs.GetInt(TUTORIAL_SAVE_KEY) == 1; }
		set { PlayerPrefs.SetInt(TUTORIAL_SAVE_KEY, value ? 1 : 0); }
	}

    public MissionInfo CurrentMissionInfo
    {
        get { return _currentInfo; }
        set { _currentInfo = value; }
    }
    
    /// <summary>
    /// Needs a GameProgress on the same object.
    /// </summary>
    public GameProgress GetProgress()
    {
        return GetComponent<GameProgress>();
    }

	public int Victories
	{
		get { return _victories; }
		set
		{ 
			_victories = value;
			// Every set is saved right away.
			PlayerPrefsHelper.SetVictories(_victories);
		}
	}

    /// <summary>
    /// Ensures there is only one instance of the GameManager
    /// </summary>
    private void Awake()
    {
		// A duplicate brought in by reloading the menu destroys itself before touching any state.
		if (FindObjectsOfType<GameManager>().Length > 1)
		{
			Destroy(gameObject);
			return;
		}

		DontDestroyOnLoad(gameObject);
		_mission = _startingMission;
		_plane = _startingPlane;
		_currentInfo = GetComponent<MissionInfoManager>()._missionInfos[0];

		Victories = PlayerPrefsHelper.GetVictories();
    }

	/// <summary>
	/// Changes the scene to play hangar and free flight to mission 0
	/// </summary>
	public void PlayFreeFlight()
	{
		_mission = 0;
		_currentInfo = GetComponent<MissionInfoManager>()._missionInfos[0];
		PlayMission();
	}

    /// <summary>
    /// Changes the scene to the game scene
    /// </summary>
    public void PlayMission()
    {
		_didRestart = false;
        // Timescale is reset here because pause sets it to 0, and a paused game would otherwise
        // stay frozen.
        LoadingScreen.instance.Load(_gameSceneName);
		UnpauseGame();
    }

	/// <summary>
	/// Restarts the current mission, loading this scene
	/// </summary>
	public void RestartMission()
	{
		_didRestart=true;
		LoadingScreen.instance.Load(_gameSceneName);
		UnpauseGame();
	}

	/// <summary>
	/// Moves to the next mission
	/// </summary>
	public void NextMission()
	{
		MissionInfoManager manager = GetComponent<MissionInfoManager>();
		int currentMission = manager.GetMissionInfoIndex(_mission);
		// Every 10th index, and index 0, is taken as the last mission of a plane, so play goes
		// back to the hangar there.
		int planeSize = 10;

		if (currentMission % planeSize != 0)
		{

			// From index 3 this plays index 4, whose _id becomes the current mission.
			CurrentMissionInfo = manager._missionInfos[currentMission + 1];
			_mission = CurrentMissionInfo._id;
			PlayMission();
		}
		else
		{
			GoToHangar();
		}
	}


    /// <summary>
    /// Changes to the menu scene
    /// </summary>
    public void GoToHangar()
    {
		_didRestart = false;
        LoadingScreen.instance.Load(_menuSceneName);
		UnpauseGame();
    }

	public void PauseGame()
	{
		Time.timeScale = 0F;
	}

	public void UnpauseGame()
	{
		Time.timeScale = 1F;
	}
}
