using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using WelbeVel.iCloud;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine world with a data folder of its own, the example's scenes
/// registered, and the scripts' static state as at a new launch.
/// </summary>
public abstract class World : IDisposable
{
    protected readonly string Data = Path.Combine(Path.GetTempPath(), "flying-tests", Guid.NewGuid().ToString("N"));

    protected World()
    {
        Launch();
    }

    /// <summary>A new launch of the app on the same data.</summary>
    protected void Launch()
    {
        Host.Reset(Path.Combine(Data, "app"));
        foreach (Type type in new[] { typeof(GameManager), typeof(PopupActivator), typeof(VideoPopup), typeof(ConditionWaypoints),
            typeof(DropCargoCondition), typeof(iCloudGameSaving), typeof(ISN_GameSaves), typeof(GoogleAnalyticsV4) })
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral))
            {
                field.SetValue(null, field.FieldType.IsValueType ? System.Activator.CreateInstance(field.FieldType) : null);
            }
        }
        ISN_GameSaves.CloudFolder = Path.Combine(Data, "icloud");
        Scenes.Register();
    }

    public void Dispose()
    {
        Directory.Delete(Data, true);
    }

    protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    protected static GameObject Named(string name) { return GameObject.Find(name); }

    protected static void Click(Component button) { Click(button.gameObject); }

    protected static void Click(GameObject button) { button.GetComponent<Button>().onClick.Invoke(); }

    protected static GameManager Manager { get { return Find<GameManager>(); } }

    /// <summary>Loads the menu, as the Splash scene does, and runs its first frame.</summary>
    protected static void Menu()
    {
        Host.LoadScene("Menu");
        Host.RunFrame();
    }

    /// <summary>From the hangar, opens the mission's info and plays it: the Game scene runs its first frames.</summary>
    protected static void Play(int mission)
    {
        Menu();
        Click(UnityEngine.Object.FindObjectsOfType<MissionButton>()[mission - 1]);
        Click(Named("Play button"));
        Host.Run(0.2f);
    }

    /// <summary>A scene built by the test, loaded at once as Unity loads a scene.</summary>
    protected static void Scene(Action build)
    {
        Host.AddScene("Test", build);
        Host.LoadScene("Test");
    }
}
