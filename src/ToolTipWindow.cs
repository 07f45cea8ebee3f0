/*
 * Writes a title, a player name and two time strings into the four labels in one call; all four
 * labels must be assigned first.
 */
using UnityEngine;

public class ToolTipWindow : MonoBehaviour {

    public UILabel titleLabel;
    public UILabel playerNameLabel;
    public UILabel playerTimeLabel;
    public UILabel developersTimeLabel;

    public void RefreshBestTimes(string title, string playerName, string playerTime, string developersTime) {
        titleLabel.text = title;
        playerNameLabel.text = playerName;
        playerTimeLabel.text = playerTime;
        developersTimeLabel.text = developersTime;
    }
}
