/*
 * Builds each scene's objects in code. Register maps a scene name to a builder method, and Make
 * and MakeButton create the GameObjects and components the builders wire together. Menu builds the
 * game manager with gold, progress and mission infos, plus the hangar UI. Game builds the plane,
 * the shared win and lose screens, and one mission object per id. Many objects are created
 * inactive, so other components can show them later. Some are activated only after their fields
 * are set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using WelbeVel.LoadingScreen;

/// <summary>
/// The scenes Unity would load from scene files, as code that builds their objects and wires the
/// game's components as the scene files wire them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Arrays built from this hold PlaneMissions + 1 entries, because index 0 is free flight: 10
    /// missions give 11 entries.
    /// </summary>
    public const int PlaneMissions = 10;

    public static void Register()
    {
        Host.AddScene("Splash", Splash);
        Host.AddScene("Menu", Menu);
        Host.AddScene("Game", Game);
    }

    /// <summary>A new object with the component, under the parent; inactive objects wait to be shown.</summary>
    public static T Make<T>(string name, Component parent = null, bool active = true) where T : Component
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        // The active state is set before the component is added. On an inactive object, the
        // component's Awake therefore waits until the object is shown.
        go.SetActive(active);
        // A Transform cannot be added because every GameObject already has one, so Make<Transform>
        // returns the existing one. The result is an empty object used as a parent or marker.
        return typeof(T) == typeof(Transform) ? (T)(Component)go.transform : go.AddComponent<T>();
    }

    public static Button MakeButton(string label, Component parent, Action onClick)
    {
        // The object is named after the label, e.g. "Play button", which is how Program finds
        // buttons with GameObject.Find.
        Button button = Make<Button>(label + " button", parent);
        Make<Text>(label, button).text = label;
        button.onClick.AddListener(() => onClick());
        return button;
    }

    public static void Splash()
    {
        // The whole Splash scene is this one object carrying three components.
        new GameObject("Splash", typeof(LoadMenu), typeof(ExecutionCounter), typeof(NeverSleep));
    }

    public static void Menu()
    {
        // Created first so that its Awake sets GoogleAnalyticsV4.instance; AnalyticEvents sends
        // nothing while that is null.
        Make<GoogleAnalyticsV4>("GAv4");
        GameManager manager = Make<GameManager>("GameManager");
        Gold gold = manager.gameObject.AddComponent<Gold>();
        GameProgress progress = manager.gameObject.AddComponent<GameProgress>();
        progress._gold = gold;
        // Holds one unlock flag, matching the single plane given to PlaneSelector below.
        progress._isPlaneUnlocked = new bool[1];
        MissionInfoManager infos = manager.gameObject.AddComponent<MissionInfoManager>();
        // Ids 0 to 10 give 11 infos, with id 0 being free flight, all parented to the manager.
        infos._missionInfos = Enumerable.Range(0, PlaneMissions + 1).Select(i => Info(i, manager)).ToArray();

        LoadingScreen loading = Make<LoadingScreen>("LoadingScreen");
        // The loading screen's child starts hidden; LoadingScreen.Load shows it and hides it again
        // two frames later.
        loading.screen = Make<Transform>("Loading", loading, false).gameObject;

        Transform hangar = Make<Transform>("Hangar");
        MissionInfoScreen infoScreen = InfoScreen("MissionInfoScreen", hangar);
        PlayMissionButton play = infoScreen.gameObject.AddComponent<PlayMissionButton>();
        MakeButton("Play", infoScreen, play.PlayMission);
        // Kept inactive until its manager references and buttons are set, then activated, so its
        // startup code sees them filled in.
        MissionButtonsArea area = Make<MissionButtonsArea>("Missions", hangar, false);
        area._gameManager = manager;
        area._missionInfoManager = infos;
        // Builds ten buttons for missions 1 to 10, all opening the same info screen; the range
        // value itself is not used.
        area._buttons = Enumerable.Range(1, PlaneMissions).Select(i => MissionButton(area, infoScreen)).ToArray();
        area.gameObject.SetActive(true);

        Make<GoldLabel>("Gold", hangar).gameObject.AddComponent<Text>();
        Make<PlaneSelector>("Planes", hangar)._planes = new[] { Make<Transform>("Plane 0", hangar, false).gameObject };
        // The FreeFlight component is created by the inner call, and its OnClick becomes the
        // button's action.
        MakeButton("Free flight", hangar, Make<FreeFlightButton>("FreeFlight", hangar).OnClick);

        PopupActivator popups = Make<PopupActivator>("Popups", hangar);
        popups._rateUsScreen = Make<Transform>("RateUs", hangar, false).gameObject;
        // The Rate button and its RateUsButton both sit under the hidden rate-us screen, so they
        // appear only with it.
        MakeButton("Rate", popups._rateUsScreen.transform, Make<RateUsButton>("RateUsButton", popups._rateUsScreen.transform).RateGame);
        popups._videoPopup = Make<Transform>("VideoPopup", hangar, false).gameObject;
    }

    private static MissionInfo Info(int id, GameManager manager)
    {
        MissionInfo info = Make<MissionInfo>("Info " + id, manager);
        info._id = id;
        info._image = new Sprite();
        info._title = id == 0 ? "Free flight" : "Mission " + id;
        string[] descriptions = { "Fly where you like.", "Fly through the rings and land on the runway.", "Put out both fires with water.",
            "Drop the cargo on the drop zone.", "Pass the gate, then fly the rings and land within a minute." };
        // Ids 0 to 4 have their own text, and any higher id reuses entry 1. For example, id 7 gets
        // "Fly through the rings and land on the runway."
        info._description = descriptions[id < descriptions.Length ? id : 1];
        info._objective1 = "Finish the mission";
        info._objective2 = "Pick up the star";
        info._objective3 = "Finish without a restart";
        // Prizes grow with the id: mission 3 pays 300, 600 and 900, and free flight pays 0 for
        // each objective.
        info._objective1Prize = 100 * id;
        info._objective2Prize = 200 * id;
        info._objective3Prize = 300 * id;
        return info;
    }

    private static MissionButton MissionButton(MissionButtonsArea area, MissionInfoScreen infoScreen)
    {
        MissionButton button = Make<MissionButton>("MissionButton", area);
        button._image = button.gameObject.AddComponent<Image>();
        button._title = Make<Text>("Title", button);
        button._money = Make<Text>("Money", button);
        button._star1off = Make<Transform>("Star 1 off", button).gameObject;
        button._star2off = Make<Transform>("Star 2 off", button).gameObject;
        button._star3off = Make<Transform>("Star 3 off", button).gameObject;
        button._missionInfoScreen = infoScreen;
        // Clicking the button shows the shared info screen for this mission button.
        button.gameObject.AddComponent<Button>().onClick.AddListener(button.ShowMissionInfoScreen);
        return button;
    }

    /// <summary>The info, win and lose screens share one layout; each starts hidden.</summary>
    public static MissionInfoScreen InfoScreen(string name, Component parent)
    {
        MissionInfoScreen screen = Make<MissionInfoScreen>(name, parent, false);
        screen._image = screen.gameObject.AddComponent<Image>();
        // The names are made in this order, so the indexes below must follow the same order.
        Text[] texts = new[] { "Title", "Description", "Objective 1", "Objective 2", "Objective 3", "Prize 1", "Prize 2", "Prize 3", "Total" }
            .Select(n => Make<Text>(n, screen)).ToArray();
        screen._title = texts[0];
        screen._description = texts[1];
        screen._objective1 = texts[2];
        screen._objective2 = texts[3];
        screen._objective3 = texts[4];
        screen._objective1Prize = texts[5];
        screen._objective2Prize = texts[6];
        screen._objective3Prize = texts[7];
        screen._totalPrize = texts[8];
        screen._star1Empty = Make<Transform>("Star 1 empty", screen).gameObject;
        screen._star2Empty = Make<Transform>("Star 2 empty", screen).gameObject;
        screen._star3Empty = Make<Transform>("Star 3 empty", screen).gameObject;
        screen.audioSource = screen.gameObject.AddComponent<AudioSource>();
        screen.cointSound = new AudioClip();
        return screen;
    }

    public static void Game()
    {
        // The analytics tracker is made again here, since Game builds its scene without the menu's
        // objects.
        Make<GoogleAnalyticsV4>("GAv4");
        Make<AudioSource>("NotificationWaypoint");
        Make<AudioSource>("NotificationStar");
        // Achievements counts persist in PlayerPrefs, so "Crash test" becomes ready on the third
        // death counted across launches.
        Make<Achievements>("AchievementManager")._goals = new[]
        {
            new Achievements.Goal { _title = "First flight", _counter = Achievements.Counter.LevelComplete, _count = 1 },
            new Achievements.Goal { _title = "Crash test", _counter = Achievements.Counter.Death, _count = 3 },
        };

        Aircraft plane = Make<Aircraft>("Player");
        // Tagged "Player" so Program can find it with FindWithTag.
        plane.gameObject.tag = "Player";
        plane.gameObject.AddComponent<Rigidbody>();
        plane.gameObject.AddComponent<Collider>();
        // The sound manager sits on a "Visual models" child of the plane rather than on the plane
        // itself.
        SoundManager sound = Make<SoundManager>("Sound", Make<Transform>("Visual models", plane));
        sound._engineSound = Make<AudioSource>("Engine sound", sound);
        sound._crashSound = Make<AudioSource>("Crash sound", sound);

        ScreenFader fader = Make<ScreenFader>("ScreenFaderLoadingScreen");
        fader.Fader = fader.gameObject.AddComponent<Image>();
        Make<ObjectiveLabel>("Objective").gameObject.AddComponent<Text>();

        Transform ui = Make<Transform>("UI");
        MissionInfoScreen win = InfoScreen("WinScreen", ui);
        MakeButton("Next", win, win.gameObject.AddComponent<PlayMissionButton>().NextMission);
        MakeButton("Hangar", win, win.gameObject.AddComponent<GoToHangarButton>().GoToHangar);
        MissionInfoScreen lose = InfoScreen("LoseScreen", ui);
        MakeButton("Restart", lose, lose.gameObject.AddComponent<PlayMissionButton>().RestartMission);
        MakeButton("Hangar", lose, lose.gameObject.AddComponent<GoToHangarButton>().GoToHangar);

        MissionManager missions = Make<MissionManager>("MissionManager");
        // Index 0 is free flight; each mission object starts inactive, as MissionObject makes it.
        missions._missions = new GameObject[PlaneMissions + 1];
        // Free flight gets no win or lose conditions.
        missions._missions[0] = MissionObject("Free flight", plane, win, lose).gameObject;
        for (int id = 1; id <= PlaneMissions; id++)
        {
            Mission mission = MissionObject("Mission " + id, plane, win, lose);
            // Every numbered mission can be lost by crashing, with a ground CrashTrigger under it.
            ConditionCrash crash = mission.gameObject.AddComponent<ConditionCrash>();
            crash.Type = MissionCondition.ConditionType.LOSE;
            crash._aircraft = plane;
            Make<CrashTrigger>("Ground", mission).gameObject.AddComponent<Collider>();
            // The id picks the layout: 2 is the firefight, 3 the cargo drop, 4 timed waypoints,
            // and every other id untimed waypoints.
            if (id == 2)
            {
                Firefight(mission, plane, ui);
            }
            else if (id == 3)
            {
                CargoDrop(mission);
            }
            else
            {
                Waypoints(mission, id == 4, ui);
            }
            missions._missions[id] = mission.gameObject;
        }
    }

    private static Mission MissionObject(string name, Aircraft plane, MissionInfoScreen win, MissionInfoScreen lose)
    {
        // Has no parent and starts inactive, so nothing in it runs until the mission is shown.
        Mission mission = Make<Mission>(name, null, false);
        mission._player = plane.gameObject;
        mission._spawnPoint = Make<Transform>("Spawn", mission);
        // Every mission spawns the plane at the same point, 20 up and 300 back.
        mission._spawnPoint.position = new Vector3(0f, 20f, -300f);
        mission._winScreen = win;
        mission._loseScreen = lose;
        return mission;
    }

    /// <summary>Rings, a star and a runway to land on; the timed one starts its clock at a gate.</summary>
    private static void Waypoints(Mission mission, bool timed, Transform ui)
    {
        ConditionWaypoints waypoints = mission.gameObject.AddComponent<ConditionWaypoints>();
        waypoints.Type = MissionCondition.ConditionType.WIN;
        // The list order is the flying order: two rings, then the runway as a LandWaypoint.
        waypoints.Waypoints = new List<MissionWaypoint>
        {
            Waypoint<MissionWaypoint>("Ring 1", mission, new Vector3(0f, 50f, 400f)),
            Waypoint<MissionWaypoint>("Ring 2", mission, new Vector3(200f, 60f, 800f)),
            Waypoint<LandWaypoint>("Runway", mission, new Vector3(200f, 0f, 1400f)),
        };
        Make<Star>("Star", mission).gameObject.AddComponent<Collider>();
        Make<StarParticles>("Star particles", mission);
        // Only the timed layout adds a lose condition on time, started by a gate and shown on a
        // hidden timer label under the UI.
        if (timed)
        {
            TimeCondition time = mission.gameObject.AddComponent<TimeCondition>();
            time.Type = MissionCondition.ConditionType.LOSE;
            time._startTrigger = Make<TimerStarter>("Start gate", mission);
            time._label = Make<TimerLabel>("Timer", ui, false);
            time._label.gameObject.AddComponent<Text>();
        }
    }

    /// <summary>Water dropped from the plane puts out two fires, with three charges.</summary>
    private static void Firefight(Mission mission, Aircraft plane, Transform ui)
    {
        // The prefab holder is inactive, so the water template under it stays hidden and does
        // nothing.
        Transform prefabs = Make<Transform>("Prefabs", null, false);
        WaterGun gun = plane.gameObject.AddComponent<WaterGun>();
        gun._water = Make<Water>("Water", prefabs).gameObject;
        gun._water.AddComponent<Rigidbody>();
        // The template's collider is disabled, so the template itself never touches anything.
        gun._water.AddComponent<Collider>().enabled = false;
        WaterDropButton drop = Make<WaterDropButton>("Water drop", ui, false);
        // Both listeners run on one click, in the order added: the gun drops water, then the
        // button's own handler runs.
        drop.GetComponent<Button>().onClick.AddListener(gun.DropWater);
        drop.GetComponent<Button>().onClick.AddListener(drop.OnClick);
        mission.gameObject.AddComponent<FirefightMissionSetup>()._waterDropButton = drop.gameObject;
        // There are three charges; WaterIndicator.SpendCharge hides the first one still showing,
        // one per delivery.
        mission.gameObject.AddComponent<WaterIndicator>()._charges = new[] { "Charge 1", "Charge 2", "Charge 3" }
            .Select(n => Make<Transform>(n, mission).gameObject).ToArray();
        // Both fires must be reached, so the target is 2.
        DropCargo(mission, 2, Make<CargoTrigger>("Fire 1", mission), Make<CargoTrigger>("Fire 2", mission));
    }

    /// <summary>A crate picked up on the way, and cargo that appears after a second, for the drop zone.</summary>
    private static void CargoDrop(Mission mission)
    {
        Make<CargoDissapear>("Crate", mission);
        // The cargo starts hidden, and DropCargoMissionSetup is given it to show.
        Cargo cargo = Make<Cargo>("Cargo", mission, false);
        cargo.gameObject.AddComponent<Collider>();
        mission.gameObject.AddComponent<DropCargoMissionSetup>()._cargo = cargo.gameObject;
        // A single drop zone, so the target is 1.
        DropCargo(mission, 1, Make<CargoTriggerOnce>("Drop zone", mission));
    }

    private static void DropCargo(Mission mission, int target, params CargoTrigger[] triggers)
    {
        DropCargoCondition condition = mission.gameObject.AddComponent<DropCargoCondition>();
        condition.Type = MissionCondition.ConditionType.WIN;
        condition._targetAmount = target;
        condition._triggers = triggers;
        for (int i = 0; i < triggers.Length; i++)
        {
            // Trigger IDs start at 1. Positions step 300 along x: the first is at (0, 0, 1000),
            // the second at (300, 0, 1000).
            triggers[i].ID = i + 1;
            triggers[i].transform.position = new Vector3(300f * i, 0f, 1000f);
        }
    }

    private static T Waypoint<T>(string name, Mission mission, Vector3 position) where T : MissionWaypoint
    {
        // Waypoints start inactive, at the given world position.
        T waypoint = Make<T>(name, mission, false);
        waypoint.transform.position = position;
        return waypoint;
    }
}
