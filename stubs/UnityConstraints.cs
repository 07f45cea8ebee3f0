// Stand-in for the UnityConstraints plug-in: only the fields the scripts use; nothing is constrained.
using UnityEngine;

public class TransformConstraint : MonoBehaviour { }

public class SmoothLookAtConstraint : MonoBehaviour {
    public Transform upTarget;
}
