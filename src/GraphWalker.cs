using System.Collections;
using UnityEngine;

/// <summary>
/// Walks its object along the shortest path to a vertex at speed units per second of the game
/// clock, then stands on it.
/// </summary>
public class GraphWalker : MonoBehaviour {

    public float speed = 2f;

    private GraphVertex actualVertex;
    public GraphVertex ActualVertex {
        get { return actualVertex; }
        set { actualVertex = value; }
    }

    public IEnumerator WalkTo(GraphVertex target) {
        // Paths from the target: the vertex before ours on them is our next step toward it.
        DijkstraInfo paths = target.GetComponent<DijkstraInfo>();
        while (ActualVertex != target) {
            GraphVertex next = paths.GetDijkstraNodeForVertex(ActualVertex).Previous ?? target;
            while (Vector3.Distance(transform.position, next.transform.position) > 0f) {
                transform.position = Vector3.MoveTowards(transform.position, next.transform.position, speed * Services.Clock.tpf);
                yield return null;
            }
            ActualVertex = next;
        }
    }
}
