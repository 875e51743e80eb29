// Stand-in for the iOS Native plug-in's GameKit saved games (iCloud): each saved game is a file in a folder of its own.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The one component of type T, found in the scene or made on a new GameObject kept across scenes.
/// </summary>
public class ISN_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
            }
            if (_instance == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<T>();
            }
            return _instance;
        }
    }
}

/// <summary>
/// Saved games in the cloud; every result comes back on a later frame, as the device's callbacks do.
/// </summary>
public class ISN_GameSaves : ISN_Singleton<ISN_GameSaves>
{
    /// <summary>
    /// The folder holding the saved games, apart from the app's data; null means persistentDataPath + "-icloud".
    /// </summary>
    public static string CloudFolder;

    public static event Action<GK_FetchResult> ActionSavesFetched;
    public static event Action<GK_SaveResult> ActionGameSaved;

    private readonly List<Action> _pending = new List<Action>();

    internal static string Folder
    {
        get { return CloudFolder ?? Application.persistentDataPath.TrimEnd('/', '\\') + "-icloud"; }
    }

    public void FetchSavedGames()
    {
        Later(() =>
        {
            GK_FetchResult result = new GK_FetchResult();
            if (Directory.Exists(Folder))
            {
                foreach (string path in Directory.GetFiles(Folder))
                {
                    result.SavedGames.Add(new GK_SavedGame(Path.GetFileName(path)));
                }
            }
            if (ActionSavesFetched != null)
            {
                ActionSavesFetched(result);
            }
        });
    }

    public void SaveGame(byte[] data, string name)
    {
        Later(() =>
        {
            GK_SaveResult result = new GK_SaveResult();
            try
            {
                Directory.CreateDirectory(Folder);
                File.WriteAllBytes(Path.Combine(Folder, name), data);
                result.IsSucceeded = true;
            }
            catch (Exception e)
            {
                Debug.LogError("iCloud save failed: " + e.Message);
            }
            if (ActionGameSaved != null)
            {
                ActionGameSaved(result);
            }
        });
    }

    internal void Later(Action action)
    {
        _pending.Add(action);
    }

    private void Update()
    {
        Action[] now = _pending.ToArray();
        _pending.Clear();
        foreach (Action action in now)
        {
            action();
        }
    }
}

public class GK_FetchResult
{
    public List<GK_SavedGame> SavedGames = new List<GK_SavedGame>();
}

public class GK_SaveResult
{
    public bool IsSucceeded;
}

public class GK_SaveDataLoaded
{
    public GK_SavedGame SavedGame;
}

/// <summary>
/// One saved game; its Data is null until LoadData has brought it.
/// </summary>
public class GK_SavedGame
{
    public string Name;
    public byte[] Data;

    public event Action<GK_SaveDataLoaded> ActionDataLoaded;

    public GK_SavedGame(string name)
    {
        Name = name;
    }

    public void LoadData()
    {
        ISN_Singleton<ISN_GameSaves>.Instance.Later(() =>
        {
            string path = Path.Combine(ISN_GameSaves.Folder, Name);
            Data = File.Exists(path) ? File.ReadAllBytes(path) : null;
            if (ActionDataLoaded != null)
            {
                ActionDataLoaded(new GK_SaveDataLoaded { SavedGame = this });
            }
        });
    }
}
