using System.Collections;

/// <summary>
/// Walks to the Shack, hands the reward to the resources and hides.
/// </summary>
public class GoHomeAndRewardAction : IWorkerAction {

    private ResourceContainer reward;

    public static GoHomeAndRewardAction FromReward(ResourceContainer reward) {
        return new GoHomeAndRewardAction { reward = reward };
    }

    public IEnumerator Perform(Worker worker) {
        yield return worker.StartCoroutine(worker.Walker.WalkTo(ObjectManager.Shack.vertex));
        ObjectManager.Resources.ApplyResourceContainer(reward);
        worker.Hide();
    }
}
