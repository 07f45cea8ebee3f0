// Stand-in for FingerGestures' toolbox components: no input is read; the host sends a tap to an
// object as the message "OnTap", as TBTap would.
using UnityEngine;

public class TBTap : MonoBehaviour { }

public class TBInputManager : MonoBehaviour {
    public Camera raycastCamera;
}
