/*
 * Listens for the four resource-amount notifications while enabled and re-checks the goal on each
 * one. It never checks when it is enabled, so the goal state only changes after some amount
 * changes. accomplished starts false. Because of that, the first notification with enough of
 * resourceType posts GoalAccoplished, and after that a post goes out only when the result flips.
 */
using UnityEngine;

/// <summary>
/// A resource goal: accomplished while the amount of its type is at least amount. Posts
/// GoalAccoplished or GoalReengaged when that flips.
/// </summary>
public class Goal : MonoBehaviour {

    public INGAME_RESOURCE_TYPE resourceType;
    public int amount;

    /// <summary>
    /// Each name here has a handler method of the same name below, so a name added here needs a
    /// matching method.
    /// </summary>
    private static readonly string[] amountChanges = { "FoodAmountChanged", "WoodAmountChanged", "GoldAmountChanged", "ManaAmountChanged" };

    private bool accomplished;
    public bool Accomplished {
        get { return accomplished; }
    }

    private void OnEnable() {
        foreach (string name in amountChanges) NotificationCenter.DefaultCenter.AddObserver(gameObject, name);
    }

    private void OnDisable() {
        foreach (string name in amountChanges) NotificationCenter.DefaultCenter.RemoveObserver(gameObject, name);
    }

    private void FoodAmountChanged() { Refresh(); }
    private void WoodAmountChanged() { Refresh(); }
    private void GoldAmountChanged() { Refresh(); }
    private void ManaAmountChanged() { Refresh(); }

    private void Refresh() {
        // For example, with amount 3: food at 2 leaves the goal unmet, and food at 3 flips it and
        // posts GoalAccoplished.
        bool now = ObjectManager.Resources.GetResource(resourceType) >= amount;
        if (now == accomplished) return;
        accomplished = now;
        NotificationCenter.DefaultCenter.PostNotification(gameObject, now ? "GoalAccoplished" : "GoalReengaged");
    }
}
