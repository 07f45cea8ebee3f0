using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A point of the walking graph; edges go to its neighbours.
/// </summary>
[RequireComponent(typeof(DijkstraInfo))]
public class GraphVertex : MonoBehaviour {

    public List<GraphVertex> neighbours = new List<GraphVertex>();
}
