using UnityEngine;

/// <summary>
/// Moves its object toward a point at a speed per second of the given clock.
/// </summary>
public class PositionTweener : MonoBehaviour {

    private Vector3 to;
    private float speed;
    private Clock clock;

    public static void Begin(GameObject go, Vector3 from, Vector3 to, float speed, Clock clock) {
        PositionTweener tweener = go.GetComponent<PositionTweener>();
        if (tweener == null) tweener = go.AddComponent<PositionTweener>();
        go.transform.position = from;
        tweener.to = to;
        tweener.speed = speed;
        tweener.clock = clock;
    }

    private void Update() {
        transform.position = Vector3.MoveTowards(transform.position, to, speed * clock.tpf);
    }
}
