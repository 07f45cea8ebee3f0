/*
 * Collects the Goal components under its object at Start. On each GoalAccoplished notification it
 * checks whether all of them are accomplished and, if so, posts AllGoalsDone, which LevelManager
 * uses to end the level. Initialized and the GoalManagerInitialized notification tell other code
 * when Goals has been filled.
 */
using UnityEngine;

public class GoalManager : MonoBehaviour {

	private static GoalManager instance;

    public static GoalManager Instance {
        get{ return GoalManager.instance; }
    }

	private bool initialized;
	private Goal[] goals;

    public bool Initialized {
        get { return initialized; }
        private set { initialized = value; }
    }
    public Goal[] Goals {
        get { return goals; }
    }

	private void Awake() {
		if (instance == null) {
			instance = this;
            Initialized = false;
		}
		else {
			Debug.LogError("There can NOT be more than one GoalManager in the scene!");
		}
	}

	private void OnDestroy() {
		if (instance == this) instance = null;
	}

	private void Start () {
		// Goals is null until this runs, so readers should check Initialized first.
		goals = GetComponentsInChildren<Goal>();
        // More than three goals still load; only an error is logged.
        if(goals.Length > 3) Debug.LogError("Max number of goals per level is 3. You have: " + goals.Length + ". GUI displaying goals is probably not prepared for more goals.");
		
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "GoalAccoplished");
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "GoalReengaged");
        Initialized = true;
        NotificationCenter.DefaultCenter.PostNotification(NotificationCenter.Notification.Create(gameObject, "GoalManagerInitialized"));
    }

    private void OnDisable() {
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "GoalAccoplished");
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "GoalReengaged");
	}

	private void GoalAccoplished(NotificationCenter.Notification n) {
		// Each notification rechecks every goal, so AllGoalsDone can be posted more than once.
		if(AreAllGoalsAccomplished()) SendAllGoalsDone();
	}

    private void GoalReengaged(NotificationCenter.Notification n) {
        
    }

    /// <summary>
    /// An empty goal array counts as all accomplished, since the loop never returns false.
    /// </summary>
    private bool AreAllGoalsAccomplished() {
        foreach (Goal goal in goals) {
            if (!goal.Accomplished) return false;
        }
        return true;
    }

    public void SendAllGoalsDone() {
        NotificationCenter.DefaultCenter.PostNotification(gameObject, "AllGoalsDone");
    }
}
