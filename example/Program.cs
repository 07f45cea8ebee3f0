// The host's part, which Unity and the scene files play in the game: builds the scenes from the
// game's own classes, then plays the map and level 1 on the stand-in engine and prints the round.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Program {

    /// <summary>
    /// Cleared and refilled by each BuildMap, so index 0 is always the Level1 button of the map
    /// scene built most recently.
    /// </summary>
    private static readonly List<MapLevelButton> buttons = new List<MapLevelButton>();
    /// <summary>
    /// The berry bushes of level 1. Main checks each entry for null before using it, because a
    /// finished bush may be destroyed.
    /// </summary>
    private static readonly List<ResourceItem> items = new List<ResourceItem>();
    /// <summary>
    /// Stays null until the LoadingLevel scene is built, and the loading wait in Main relies on
    /// that.
    /// </summary>
    private static UISlider loadingBar;
    private static ToolTipWindow toolTip;

    public static void Main() {
        // A fresh temporary directory, so the player.txt read near the end of Main holds only what
        // this run saved.
        Application.persistentDataPath = Directory.CreateTempSubdirectory("example").FullName;
        // Must be set before the first LoadLevel call, so that the Map scene below is made by
        // BuildMap.
        Engine.SceneBuilder = Build;
        // These two objects are made outside Build, before any scene loads.
        Add<PlayerManager>("PlayerManager");
        Add<MapLoadingLevelInfo>("MapLoadingLevelInfo");
        Application.LoadLevel("Map");
        // Each frame is 0.1 s, so three frames give the map's objects 0.3 s to start up before the
        // selection is read.
        Play(3);
        Console.WriteLine("Selected: level " + MapManager.Instance.SelectedMapLevelButton.levelIndex);
        // The ToolTipSimple that BuildMap put on every button points at toolTip, whose labels are
        // printed next.
        buttons[0].SendMessage("OnHover", true);
        Console.WriteLine("Tooltip: " + toolTip.titleLabel.text + ", " + toolTip.playerNameLabel.text + " " + toolTip.playerTimeLabel.text + ", developers " + toolTip.developersTimeLabel.text);

        Console.WriteLine("Tap on level 1, then another");
        buttons[0].SendMessage("OnTap");
        buttons[0].SendMessage("OnTap");
        Console.WriteLine("Level loading enabled: " + MapManager.Instance.IsLevelLoadingEnabled());
        // The null check covers the frames before the LoadingLevel scene has made the bar. After
        // that, the loop runs one frame at a time until the bar reaches 1.
        while (loadingBar == null || loadingBar.sliderValue < 1f) {
            Play(1);
            if (loadingBar != null) Console.WriteLine("Loading bar: " + loadingBar.sliderValue.ToString("0.00"));
        }
        Play(1);

        NotificationCenter.DefaultCenter.PostNotification(null, "PlayLevelTapped");
        NotificationCenter.DefaultCenter.PostNotification(null, "TapToPlayTapped");
        int food = 0;
        // Every remaining bush is tapped again each frame. ResourceItem.OnTap asks LevelControl
        // only until one request succeeds, so repeated taps only retry the bushes that were
        // refused.
        while (!ObjectManager.LevelManager.LevelExiting) {
            foreach (ResourceItem item in items) {
                if (item != null) item.SendMessage("OnTap");
            }
            Play(1);
            // Food starts at 0 here, so a line is printed only when the food amount changes.
            if (ObjectManager.Resources.Food != food) {
                food = ObjectManager.Resources.Food;
                Console.WriteLine("Food: " + food + " at " + ObjectManager.GameClock.LvlElapsedTime.ToString("0.0") + " s");
            }
        }
        Console.WriteLine("Star won: " + ObjectManager.LevelManager.StarToReward);
        Console.WriteLine("Saved player:\n" + File.ReadAllText(Path.Combine(Application.persistentDataPath, "player.txt")).Trim());

        ObjectManager.LevelManager.LoadMap();
        while (Application.loadedLevelName != "Map") Play(1);
        Play(3);
        Console.WriteLine("Level 1 flower: " + buttons[0].GetComponent<MapLevelButtonVisage>().flower.spriteName);
        Console.WriteLine("Selected: level " + MapManager.Instance.SelectedMapLevelButton.levelIndex);
    }

    /// <summary>
    /// One frame per call to Engine.Frame, each of 0.1 s; for example, Play(3) advances 0.3 s.
    /// </summary>
    private static void Play(int frames) {
        for (int i = 0; i < frames; i++) Engine.Frame(0.1f);
    }

    /// <summary>
    /// Creates a new named GameObject and returns the T component added to it.
    /// </summary>
    private static T Add<T>(string name) where T : Component {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>
    /// A scene name that none of the cases match is printed and gets no objects.
    /// </summary>
    private static void Build(string scene) {
        Console.WriteLine("Scene: " + scene);
        switch (scene) {
            case "Map": BuildMap(); break;
            // Setting loadingBar here is what lets the loading loop in Main move past its null
            // check.
            case "LoadingLevel": loadingBar = Add<UISlider>("LoadingBar"); loadingBar.gameObject.AddComponent<LvlLoader>().progress = loadingBar; break;
            case "MasterLevel": BuildMasterLevel(); break;
            case "Level1": BuildLevel1(); break;
            case "LoadingMap": Add<LoadSceneManager>("Loading").progress = Add<UISlider>("LoadingMapBar"); break;
        }
    }

    private static void BuildMap() {
        MapManager map = Add<MapManager>("MapManager");
        map.salonBuildingCollider = Add<Collider>("Salon");
        map.mapLevelArrow = new GameObject("Arrow");
        toolTip = Add<ToolTipWindow>("ToolTip");
        toolTip.titleLabel = Add<UILabel>("Title");
        toolTip.playerNameLabel = Add<UILabel>("Name");
        toolTip.playerTimeLabel = Add<UILabel>("Time");
        toolTip.developersTimeLabel = Add<UILabel>("DevTime");
        buttons.Clear();
        for (int i = 1; i <= 3; i++) {
            MapLevelButton button = Add<MapLevelButton>("Level" + i);
            button.levelName = "Level" + i;
            button.levelIndex = i;
            // The buttons sit at x = 2, 4 and 6.
            button.transform.position = new Vector3(2f * i, 0f, 0f);
            button.gameObject.AddComponent<Collider>();
            button.gameObject.AddComponent<ToolTipSimple>().toolTipWindow = toolTip.transform;
            MapLevelButtonVisage visage = button.gameObject.AddComponent<MapLevelButtonVisage>();
            visage.flower = Add<UISprite>("Flower" + i);
            visage.goldSpriteName = "flowerGold";
            visage.silverSpriteName = "flowerSilver";
            visage.flowerOnNonPlayedLvls = false;
            buttons.Add(button);
        }
    }

    private static void BuildMasterLevel() {
        GameObject master = new GameObject("ObjectManager");
        ObjectManager objects = master.AddComponent<ObjectManager>();
        objects.levelControl = master.AddComponent<LevelControl>();
        objects.resources = master.AddComponent<ResourceManager>();
        objects.workers = master.AddComponent<WorkerManager>();
        objects.workers.workerRequestDispatcher = Add<RequestDispatcher>("WorkerDispatcher");
        objects.workers.workerRequestDispatcher.workerType = WORKER_TYPE.WORKER;
        // Only the worker dispatcher queues requests; the troll dispatcher keeps its default.
        objects.workers.workerRequestDispatcher.requestsQueuable = true;
        objects.workers.trollRequestDispatcher = Add<RequestDispatcher>("TrollDispatcher");
        objects.workers.trollRequestDispatcher.workerType = WORKER_TYPE.TROLL;
        objects.prefabManager = master.AddComponent<PrefabManager>();
        objects.prefabManager.worker = Add<Worker>("WorkerPrefab").transform;
        objects.prefabManager.troll = Add<Worker>("TrollPrefab").transform;
        // Both prefabs are added as plain Worker components, and only the troll prefab is then
        // switched to TROLL.
        objects.prefabManager.troll.GetComponent<Worker>().type = WORKER_TYPE.TROLL;
        master.AddComponent<ResourceConfigurator>();
        WorkerActionParam harvest = master.AddComponent<WorkerActionParam>();
        // HARVEST_EASY is the bushes' actionType, so each harvest takes 2 s of work.
        harvest.Type = WORKER_ACTION_TYPE.HARVEST_EASY;
        harvest.TimeToPerform = 2f;
        master.AddComponent<WorkerActionCreator>();
        Add<GameClock>("GameClock");
        Add<LevelManager>("LevelManager");
        Add<Wizard>("Wizard");
        // Its Start loads MapLoadingLevelInfo.Instance.LevelToLoad additively, and that is how
        // BuildLevel1 comes to run after this scene.
        Add<LvlContentLoader>("ContentLoader");
    }

    /// <summary>
    /// The graph is a home at (0,0) and a crossing at (4,0), with bushes at z = 3 and x = 4, 6, 8
    /// and 10, each linked to the crossing. For example, home to bush 0 is 4 + 3 = 7, and home to
    /// bush 3 is 4 + √45 ≈ 10.71.
    /// </summary>
    private static void BuildLevel1() {
        GameClockData clockData = Add<GameClockData>("GameClockData");
        clockData.goldTimeKey = "goldTimeLvl1";
        clockData.silverTimeKey = "silverTimeLvl1";
        clockData.developersTimeKey = "developersTimeLvl1";
        Add<GameAudioData>("GameAudioData");
        GraphVertex home = Vertex(0f, 0f);
        GraphVertex crossing = Vertex(4f, 0f);
        Link(home, crossing);
        Add<Shack>("Shack").vertex = home;
        // Shack.Start reads workerCount when it adds workers, so the count must be set before that
        // start-up runs.
        ObjectManager.Shack.workerCount = 2;
        Goal goal = Add<Goal>("FoodGoal");
        goal.transform.parent = Add<GoalManager>("GoalManager").transform;
        goal.resourceType = INGAME_RESOURCE_TYPE.FOOD;
        // Each of the four bushes gives 1 food, so the goal is met once three harvests have been
        // paid.
        goal.amount = 3;
        items.Clear();
        for (int i = 0; i < 4; i++) {
            GraphVertex bushVertex = Vertex(4f + 2f * i, 3f);
            Link(crossing, bushVertex);
            ResourceItem bush = Add<ResourceItem>("Berries" + i);
            bush.resourceType = RESOURCE_TYPE.COLLECTABLE_ITEM;
            bush.actionType = WORKER_ACTION_TYPE.HARVEST_EASY;
            // OUT takes one worker while the bush is worked, and the IN reward gives one food
            // back.
            bush.requirements = new ResourceContainer { Workers = 1, ResourceType = RESOURCE_REFLOW_TYPE.OUT };
            bush.reward = new ResourceContainer { Food = 1, ResourceType = RESOURCE_REFLOW_TYPE.IN };
            bush.vertex = bushVertex;
            items.Add(bush);
        }
    }

    private static GraphVertex Vertex(float x, float z) {
        // GraphVertex requires DijkstraInfo, so each vertex also gets the path table that
        // GraphWalker uses.
        GraphVertex vertex = Add<GraphVertex>("Vertex");
        vertex.transform.position = new Vector3(x, 0f, z);
        return vertex;
    }

    /// <summary>
    /// Links go both ways because paths are searched outward from a walker's target. One-way links
    /// could leave some starting vertices with no path.
    /// </summary>
    private static void Link(GraphVertex a, GraphVertex b) {
        a.neighbours.Add(b);
        b.neighbours.Add(a);
    }
}
