using System;
using UnityEngine;

/// <summary>
/// On NGUI's OnHover(true), hands its tooltip window to toolTipWindowRefresher to be filled.
/// </summary>
public class ToolTipSimple : MonoBehaviour {

    public Transform toolTipWindow;
    public Action<Transform> toolTipWindowRefresher;

    private void OnHover(bool isOver) {
        if (isOver && toolTipWindowRefresher != null) {
            toolTipWindowRefresher(toolTipWindow);
        }
    }
}
