/*
 * Plays one scripted session from start to end. It prepares the data folder and the scene
 * builders, then loads the first scene. After that it acts as the player, invoking button
 * listeners and sending trigger messages to mission objects, and prints what each screen shows.
 * Each Click and Fly runs one frame afterwards, so the components react before the next lookup
 * reads the scene.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The start: does Unity's part for one session, as a player would play it. The first argument is
/// the data folder (PlayerPrefs, the save file and the iCloud stand-in's folder), kept between runs.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // With no argument the folder is a fixed name under the system temp path, so runs without
        // arguments share one folder.
        string data = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "flying-game-example");
        Host.Reset(Path.Combine(data, "app"));
        // Set before anything saves, since ISN_GameSaves.Folder falls back to persistentDataPath
        // plus "-icloud" only while this is null.
        ISN_GameSaves.CloudFolder = Path.Combine(data, "icloud");
        // Must come before LoadScene, which refers to the builders by name.
        Scenes.Register();

        Say("The Splash scene loads.");
        Host.LoadScene("Splash");
        Host.Run(0.5f);

        MissionButton mission = Object.FindObjectsOfType<MissionButton>()[0];
        Say("Hangar: " + mission._title.text + ", prize " + mission._money.text + ", stars " + Stars(mission) + ". Open it.");
        Click(mission.gameObject);
        Say("Info screen: " + Object.FindObjectOfType<MissionInfoScreen>()._description.text + " Play.");
        Click(GameObject.Find("Play button"));
        Host.Run(0.5f);

        Say("Game: " + Object.FindObjectOfType<ObjectiveLabel>().GetComponent<Text>().text);
        Collider plane = GameObject.FindWithTag("Player").GetComponent<Collider>();
        Fly(plane, Object.FindObjectOfType<MissionWaypoint>());
        // The star is picked up by handing the plane's collider straight to its trigger handler,
        // with no physics contact involved.
        GameObject.Find("Star").SendMessage("OnTriggerEnter", plane);
        Fly(plane, Object.FindObjectOfType<MissionWaypoint>());
        LandWaypoint runway = Object.FindObjectOfType<LandWaypoint>();
        Fly(plane, runway);
        Say("Touch down and slow down on the runway.");
        // A low velocity of 3 along z is set before the stay message, so the runway sees a plane
        // that has touched down and slowed.
        plane.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 3f);
        runway.gameObject.SendMessage("OnTriggerStay", plane);
        // Six seconds of frames let the win screen come up and count its prize before its text is
        // read.
        Host.Run(6f);

        // The win and lose screens are both MissionInfoScreens, so the one built as "WinScreen" is
        // picked by name.
        MissionInfoScreen win = Object.FindObjectsOfType<MissionInfoScreen>().First(s => s.name == "WinScreen");
        Say("Win screen: " + win._title.text + ", prize counted to " + win._totalPrize.text + ". Back to the hangar.");
        Click(GameObject.Find("Hangar button"));
        Host.Run(0.5f);

        // Looked up again because the earlier button belonged to the hangar that was built before
        // the game scene.
        mission = Object.FindObjectsOfType<MissionButton>()[0];
        GameManager manager = Object.FindObjectOfType<GameManager>();
        Say("Hangar: " + mission._title.text + ", stars " + Stars(mission) + ".");
        Say("Gold " + Gold.Format(manager.GetComponent<Gold>().Amount) + ", victories " + manager.Victories
            + ", launch " + PlayerPrefsHelper.GetExecutionCount() + ".");
        // Unity saves PlayerPrefs when the application quits.
        PlayerPrefs.Save();
    }

    private static void Fly(Collider plane, MissionWaypoint waypoint)
    {
        Say("Fly through " + waypoint.name + " at " + waypoint.transform.position + ".");
        waypoint.gameObject.SendMessage("OnTriggerEnter", plane);
        Host.RunFrame();
    }

    private static void Click(GameObject button)
    {
        button.GetComponent<Button>().onClick.Invoke();
        Host.RunFrame();
    }

    private static string Stars(MissionButton button)
    {
        // Counts the hidden "off" markers, so a button with only the first one hidden gives "1/3".
        return new[] { button._star1off, button._star2off, button._star3off }.Count(off => !off.activeSelf) + "/3";
    }

    private static void Say(string line)
    {
        Console.WriteLine("> " + line);
    }
}
