using System.Collections;

/// <summary>
/// Waits the delay on the game clock, walks to the Shack and hides; NonIdleForever never ends.
/// </summary>
public class IdleWaitAndGoHomeAction : IWorkerAction {

    private float delay;
    private bool foreverNonIdle;

    public static IdleWaitAndGoHomeAction FromIdleDelay(float delay) {
        return new IdleWaitAndGoHomeAction { delay = delay };
    }

    public static IdleWaitAndGoHomeAction NonIdleForever(float delay) {
        return new IdleWaitAndGoHomeAction { delay = delay, foreverNonIdle = true };
    }

    public IEnumerator Perform(Worker worker) {
        yield return worker.StartCoroutine(Services.Clock.Wait(delay));
        yield return worker.StartCoroutine(worker.Walker.WalkTo(ObjectManager.Shack.vertex));
        worker.Hide();
        while (foreverNonIdle) {
            yield return null;
        }
    }
}
