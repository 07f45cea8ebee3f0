using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shortest paths from its vertex along neighbours, found by Dijkstra on first use and kept.
/// </summary>
public class DijkstraInfo : MonoBehaviour {

    public class DijkstraNode {
        public GraphVertex Vertex;
        public float Distance = float.MaxValue;
        /// <summary>The vertex before this one on the path from the start.</summary>
        public GraphVertex Previous;
    }

    private Dictionary<GraphVertex, DijkstraNode> nodes;

    /// <summary>
    /// An unreachable target gives a Distance of float.MaxValue.
    /// </summary>
    public DijkstraNode GetDijkstraNodeForVertex(GraphVertex target) {
        if (nodes == null) FindPaths();
        DijkstraNode node;
        return nodes.TryGetValue(target, out node) ? node : new DijkstraNode { Vertex = target };
    }

    private void FindPaths() {
        nodes = new Dictionary<GraphVertex, DijkstraNode>();
        List<DijkstraNode> open = new List<DijkstraNode>();
        DijkstraNode start = new DijkstraNode { Vertex = GetComponent<GraphVertex>(), Distance = 0f };
        nodes[start.Vertex] = start;
        open.Add(start);
        while (open.Count > 0) {
            DijkstraNode closest = open[0];
            foreach (DijkstraNode node in open) {
                if (node.Distance < closest.Distance) closest = node;
            }
            open.Remove(closest);
            foreach (GraphVertex neighbour in closest.Vertex.neighbours) {
                float distance = closest.Distance + Vector3.Distance(closest.Vertex.transform.position, neighbour.transform.position);
                DijkstraNode node;
                if (!nodes.TryGetValue(neighbour, out node)) {
                    node = new DijkstraNode { Vertex = neighbour };
                    nodes[neighbour] = node;
                    open.Add(node);
                }
                if (distance < node.Distance) {
                    node.Distance = distance;
                    node.Previous = closest.Vertex;
                }
            }
        }
    }
}
