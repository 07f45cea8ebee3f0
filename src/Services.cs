/*
 * Static holders the game reaches from anywhere: two clocks, a worker creator and the two action
 * services. Each action service is null until it is registered, and a later registration replaces
 * the earlier one. Pause reads and clears only the game Clock, so GuiTime keeps ticking while the
 * game is paused. Scene loading goes straight to Application.LoadLevel.
 */
using UnityEngine;

/// <summary>
/// Game-wide services: the game and GUI clocks, pause, scene loading, worker creation and the
/// registered action services.
/// </summary>
public static class Services {

    public static readonly Clock Clock = new Clock();
    public static readonly Clock GuiTime = new Clock();
    public static readonly WorkerCreator WorkerCreator = new WorkerCreator();

    private static IWorkerActionService workerActions;
    private static IBanditActionService banditActions;

    public static IWorkerActionService WorkerActions {
        get { return workerActions; }
    }

    public static IBanditActionService BanditActions {
        get { return banditActions; }
    }

    public static void RegisterWorkerActions(IWorkerActionService service) {
        workerActions = service;
    }

    public static void RegisterBanditActions(IBanditActionService service) {
        banditActions = service;
    }

    public static class Pause {
        public static bool IsPaused() {
            return Clock.Pause;
        }

        public static void UnpauseGame() {
            Clock.Pause = false;
        }
    }

    public static class Scene {
        public static void StandardLoadScene(string sceneName) {
            Application.LoadLevel(sceneName);
        }
    }
}
