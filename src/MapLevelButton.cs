/*
 * Represents one level on the map. In Start it may register itself as MapManager's next and
 * selected button, enables its collider only if the level is unlocked, and hooks up a tooltip
 * refresher. A first tap on an unlocked button selects it, and a tap on the already-selected
 * button loads the level through MapManager. SimulateSelectLevel, posted by MapManager, triggers
 * the same tap logic on the button whose levelIndex matches.
 */
using System.Globalization;
using UnityEngine;

[RequireComponent(typeof(TBTap))]
public class MapLevelButton : MonoBehaviour 
{
    public string levelName;
    public int levelIndex = 1;
    public LightProbes lightProbes;

    void Start()
    {
        // Set the Next Level Button //			
        if (Player.Instance.NextLevelIndex == levelIndex || MapManager.Instance.SelectedMapLevelButton == null)
        {
            MapManager.Instance.NextMapLevelButton = this;
            MapManager.Instance.SelectedMapLevelButton = this;
        }

        ToolTipSimple toolTipSimple = GetComponent<ToolTipSimple>();

        if (toolTipSimple != null)
        {
            toolTipSimple.toolTipWindowRefresher = RefreshToolTipWindow;
        }

        // A disabled collider keeps locked buttons from receiving taps; UnlockAllCheat
        // re-evaluates it.
        collider.enabled = Player.Instance.IsLevelUnlocked(levelIndex);

        NotificationCenter.DefaultCenter.AddObserver(gameObject, "UnlockAllCheat");
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "SimulateSelectLevel");
    }

    void SimulateSelectLevel()
    {
        if (MapManager.Instance.SimulatedLevelToSelect == levelIndex)
        {
            OnTap();
        }
    }

    void UnlockAllCheat()
    {
        collider.enabled = Player.Instance.IsLevelUnlocked(levelIndex);
    }

    void OnTap()
    {
        // Locked levels and a disabled loading state are rejected before the selection can change.
        if (!Player.Instance.IsLevelUnlocked(levelIndex))
        {
            return;
        }

        if (!MapManager.Instance.IsLevelLoadingEnabled())
        {
            return;
        }

        if (MapManager.Instance.SelectedMapLevelButton != this)
        {
            MapManager.Instance.SelectedMapLevelButton = this;
        }
        else
        {
            LoadLevel();
        }
    }

    #region Public methods
    public void LoadLevel()
    {
        MapManager.Instance.LoadLevel(levelName, levelIndex, lightProbes);
    }
    #endregion

    private void RefreshToolTipWindow(Transform toolTipWindow)
    {
        // The invariant culture makes the value parse with '.' as the decimal separator on any
        // device locale; a non-numeric value makes float.Parse throw.
        float developerTime = float.Parse(DataProvider.Lvls.GetValue("developersTimeLvl" + levelIndex), CultureInfo.InvariantCulture);

        LevelResult res = Player.Instance.GetLevelResult(levelIndex);
        // Unfinished levels show "---" in place of the player's time.
        string myTime = res.Finished ? GameUtils.LvlTimeToString(res.TimeScore) : "---";
        string devTime = GameUtils.LvlTimeToString(developerTime);
        string levelIndexStr = Languages.Instance.GetLocalizedValue("tooltip_title_bestTimes") + " " + levelIndex;

        toolTipWindow.GetComponent<ToolTipWindow>().RefreshBestTimes(levelIndexStr, Player.Instance.Name, myTime, devTime);
    }
}
