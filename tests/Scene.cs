/*
 * A test base class and a notification recorder. xUnit builds one Scene subclass per test and
 * disposes it afterwards. The constructor resets shared state: console output goes to log, a new
 * persistent data folder is used, the clock is unpaused, music volume is reset and a new Player is
 * made. Dispose removes workers, destroys every object made through New, clears the scene builder
 * and loads "Empty". Parallel runs are turned off because tests share static state such as
 * Player.Instance, Services and NotificationCenter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Records the notifications it observes.</summary>
public class Heard : MonoBehaviour {
    /// <summary>
    /// Handler names in arrival order, duplicates kept, so Count can tell how many times each
    /// notification came.
    /// </summary>
    public readonly List<string> names = new List<string>();
    public int Count(string name) { return names.FindAll(n => n == name).Count; }
    /// <summary>
    /// CallerMemberName fills in the calling handler's name, so each handler below records the
    /// notification it is named after.
    /// </summary>
    void Add([CallerMemberName] string name = null) { names.Add(name); }
    void LvlGoldElapsed() { Add(); }
    void LvlElapsed() { Add(); }
    void DayElapsed() { Add(); }
    void GameClockAbruptlyChanged() { Add(); }
    void GoalManagerInitialized() { Add(); }
    void AllGoalsDone() { Add(); }
    void GoalReengaged() { Add(); }
    void TimeIsUp() { Add(); }
    void LevelExitting() { Add(); }
    void MapLevelButtonFired() { Add(); }
    void ChapterChanged() { Add(); }
    void NewGearOnMap() { Add(); }
    void GearToRewardOnMap() { Add(); }
    void WorkerIdle() { Add(); }
    void WorkersAdded() { Add(); }
    void FoodAmountChanged() { Add(); }
}

/// <summary>Each test's objects on the stand-in engine, all gone after it.</summary>
public abstract class Scene : IDisposable {
    /// <summary>
    /// All console output goes here from the constructor on, so tests can search it for logged
    /// messages.
    /// </summary>
    protected readonly StringWriter log = new StringWriter();
    /// <summary>
    /// Every object made through New, destroyed in Dispose.
    /// </summary>
    private readonly List<GameObject> made = new List<GameObject>();
    /// <summary>
    /// The origin vertex that BuildLevel makes, where the shack stands and workers start.
    /// </summary>
    protected GraphVertex home;

    protected Scene() {
        Console.SetOut(log);
        // A new temporary folder per test keeps saved data from carrying over to later tests.
        Application.persistentDataPath = Directory.CreateTempSubdirectory("tests").FullName;
        Services.Clock.Pause = false;
        AudioController.SetCategoryVolume("Music", 1f);
        Player.Instance = new Player();
    }

    public void Dispose() {
        // Workers are removed first, and only when an ObjectManager was set up.
        if (ObjectManager.Initialized) ObjectManager.Workers.RemoveAllWorkers();
        foreach (GameObject go in made) UnityEngine.Object.Destroy(go);
        Engine.SceneBuilder = null;
        // Loading "Empty" and running one zero-length frame ends the test on an empty scene.
        Application.LoadLevel("Empty");
        Engine.Frame(0f);
    }

    protected GameObject New(string name) {
        GameObject go = new GameObject(name);
        made.Add(go);
        return go;
    }

    protected T Add<T>(string name = "Test") where T : Component {
        return New(name).AddComponent<T>();
    }

    protected Heard Listen(params string[] names) {
        Heard heard = Add<Heard>("Heard");
        foreach (string name in names) NotificationCenter.DefaultCenter.AddObserver(heard.gameObject, name);
        return heard;
    }

    protected static void Post(string name) {
        NotificationCenter.DefaultCenter.PostNotification(null, name);
    }

    protected static void Play(float seconds) {
        // Time advances only in whole 0.1 second frames, so seconds round up to a multiple of 0.1:
        // Play(0.25f) runs 3 frames, and Play(1f) runs 10. The 0.001 margin keeps float rounding
        // in t from adding one extra frame.
        for (float t = 0f; t < seconds - 0.001f; t += 0.1f) Engine.Frame(0.1f);
    }

    /// <summary>What MasterLevel and a level hold, with a Shack at home.</summary>
    protected ObjectManager BuildLevel(int workers, bool queueable = true) {
        // Wires the managers the way the level expects. The worker dispatcher queues only if
        // queueable is set, and the troll prefab's type is set to TROLL. A Shack on the home
        // vertex holds the requested worker count.
        ObjectManager objects = Add<ObjectManager>("Master");
        GameObject go = objects.gameObject;
        objects.levelControl = go.AddComponent<LevelControl>();
        objects.resources = go.AddComponent<ResourceManager>();
        go.AddComponent<ResourceConfigurator>();
        go.AddComponent<WorkerActionCreator>();
        objects.workers = go.AddComponent<WorkerManager>();
        objects.workers.workerRequestDispatcher = Add<RequestDispatcher>();
        objects.workers.workerRequestDispatcher.workerType = WORKER_TYPE.WORKER;
        objects.workers.workerRequestDispatcher.requestsQueuable = queueable;
        objects.workers.trollRequestDispatcher = Add<RequestDispatcher>();
        objects.workers.trollRequestDispatcher.workerType = WORKER_TYPE.TROLL;
        objects.prefabManager = go.AddComponent<PrefabManager>();
        objects.prefabManager.worker = Add<Worker>("Worker").transform;
        objects.prefabManager.troll = Add<Worker>("Troll").transform;
        objects.prefabManager.troll.GetComponent<Worker>().type = WORKER_TYPE.TROLL;
        home = Vertex(0f, 0f);
        Shack shack = Add<Shack>("Shack");
        shack.vertex = home;
        shack.workerCount = workers;
        return objects;
    }

    protected GraphVertex Vertex(float x, float z, params GraphVertex[] links) {
        GraphVertex vertex = Add<GraphVertex>("Vertex");
        vertex.transform.position = new Vector3(x, 0f, z);
        // Links go both ways, so each linked vertex also lists the new one.
        foreach (GraphVertex other in links) {
            vertex.neighbours.Add(other);
            other.neighbours.Add(vertex);
        }
        return vertex;
    }

    protected ResourceItem Item(GraphVertex vertex, int wood = 0, int food = 1) {
        ResourceItem item = Add<ResourceItem>("Item");
        item.actionType = WORKER_ACTION_TYPE.HARVEST_EASY;
        item.vertex = vertex;
        // By default an item is a HARVEST_EASY task that needs one worker, costs the given wood
        // and rewards the given food.
        item.requirements = new ResourceContainer { Wood = wood, Workers = 1, ResourceType = RESOURCE_REFLOW_TYPE.OUT };
        item.reward = new ResourceContainer { Food = food, ResourceType = RESOURCE_REFLOW_TYPE.IN };
        return item;
    }
}
