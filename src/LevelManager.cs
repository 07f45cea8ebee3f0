/*
 * Drives a level's lifecycle through NotificationCenter. PlayLevelTapped starts the music and
 * marks the level as played in the saved player data. Timer notifications downgrade the star to
 * reward, and AllGoalsDone or running out of time stops the level. AllGoalsDone also saves the
 * improved result. LoadMap and LoadOutro stop and clean up the level, then load another scene
 * after a short delay.
 */
using UnityEngine;
using System.Collections;

public class LevelManager : MonoBehaviour {
    
    public static LevelManager instance;

    public int levelCount = 40;

    private bool bonusTypeLvl;
    public bool BonusTypeLvl {
        get { return bonusTypeLvl; }
        set { bonusTypeLvl = value; }
    }

    private bool levelExiting;
    public bool LevelExiting {
        get { return levelExiting; }
        private set { levelExiting = value; }
    }

    /// <summary>
    /// Starts at GOLD; LvlGoldElapsed lowers it to SILVER and LvlElapsed lowers it to NONE, and
    /// SetNewResults passes whatever value it holds when the goals finish.
    /// </summary>
    private LEVEL_STAR starToReward = LEVEL_STAR.GOLD;
    public LEVEL_STAR StarToReward {
        get { return starToReward; }
        private set { starToReward = value; }
    }

    private float developersTime;
    public float DevelopersTime {
        get { return developersTime; }
        set { developersTime = value; }
    }

    private bool levelStarted;
    public bool LevelStarted {
        get { return levelStarted; }
        private set { levelStarted = value; }
    }

    public bool useNearlyDoneTaskFeature = true;
    public float nearlyDoneTaskTime = 1f;
    /// <summary>
    /// The Music category volume, captured when the level starts; AllGoalsDone lowers music to 75%
    /// of it, and scene loading restores it.
    /// </summary>
    private float musicVol;

    private void Awake() {
        if (instance == null) {
            instance = this;
        }
        else {
            Debug.LogError("There can NOT be more LevelManagers in scene!");
        }
    }

    private void OnDestroy() {
        if (instance == this) instance = null;
    }

    private void OnEnable() {
        // Cleared on every enable; only StopLevel sets it back to true.
        LevelExiting = false;
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "PlayLevelTapped");
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "ContentLoaded");
        
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "AllGoalsDone");
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "LvlGoldElapsed");
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "LvlElapsed");
    
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "TapToPlayTapped");
    }

    private void OnDisable() {
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "PlayLevelTapped");
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "ContentLoaded");
        
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "AllGoalsDone");
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "LvlGoldElapsed");
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "LvlElapsed");
    
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "TapToPlayTapped");
    }

    private void PlayLevelTapped(NotificationCenter.Notification n) {
        if (ObjectManager.GameAudioData.useNightMusic) {
            AudioController.PlayMusic("ingameMusicNight");
        }
        else {
            AudioController.PlayMusic("ingameMusicDay");
        }
        AudioController.Play("forrest");
        musicVol = AudioController.GetCategoryVolume("Music");
        LevelStarted = true;

        // The level is recorded as played and the player is saved as soon as it starts, whether or
        // not it is later won.
        SetLevelPlayed();
    }

    private void TapToPlayTapped() {
        if (Services.Pause.IsPaused()) {
            Services.Pause.UnpauseGame();
        }
    }
    
    private void LvlGoldElapsed(NotificationCenter.Notification n) {
        StarToReward = LEVEL_STAR.SILVER;
    }
    
    private void LvlElapsed(NotificationCenter.Notification n) {
        StarToReward = LEVEL_STAR.NONE;
        // When Player.Instance.Relaxed is true, the level keeps running with no star left to earn;
        // otherwise it stops and TimeIsUp is posted.
        if (!Player.Instance.Relaxed) {
            StopLevel();
            NotificationCenter.DefaultCenter.PostNotification(gameObject, "TimeIsUp");
        }
    }

    private void AllGoalsDone(NotificationCenter.Notification n) {
        StopLevel();
        SetNewResults();
        AudioController.SetCategoryVolume("Music", musicVol * 0.75f);
        AudioController.Play("fireworks");
        AudioController.Play("woohoo");
    }

    public void LoadMapPrematurely() {
        LoadMap();
    }

    /// <summary>
    /// Disables new requests, flags the exit, pauses Services.Clock and clears every worker's
    /// queued actions. It is called on a win, on a timeout and before every scene load, so it can
    /// run more than once per level.
    /// </summary>
    private void StopLevel() {
        ObjectManager.LevelControl.RequestsDisabled = true;
        LevelExiting = true;
        Services.Clock.Pause = true;
        ObjectManager.Workers.ClearAllActionsOfAllWorkers();
    }

    private void SetLevelPlayed() {
        // Both result methods key the saved result by
        // MapLoadingLevelInfo.CurrentlyPlayingLevelIndex.
        LevelResult prev = Player.Instance.GetLevelResult(MapLoadingLevelInfo.Instance.CurrentlyPlayingLevelIndex);
        LevelResult after = LevelResult.MakeLevelResultPlayed(prev);
        Player.Instance.SetLevelResult(MapLoadingLevelInfo.Instance.CurrentlyPlayingLevelIndex, after);
        PlayerManager.Instance.SaveCurrentPlayer();
    }

    private void SetNewResults() {
        LevelResult prev = Player.Instance.GetLevelResult(MapLoadingLevelInfo.Instance.CurrentlyPlayingLevelIndex);
        // The star reflects whichever timer notifications arrived before AllGoalsDone;
        // ImproveLevelResult also receives GameClock.LvlElapsedTime.
        LevelResult after = LevelResult.ImproveLevelResult(prev, StarToReward, ObjectManager.GameClock.LvlElapsedTime);
        Player.Instance.SetLevelResult(MapLoadingLevelInfo.Instance.CurrentlyPlayingLevelIndex, after);
        PlayerManager.Instance.SaveCurrentPlayer();
    }

    public void LoadMap() {
        StartCoroutine(LoadSceneCoroutine("LoadingMap"));
    }
    public void LoadOutro() {
        StartCoroutine(LoadSceneCoroutine("Outro"));
    }
    IEnumerator LoadSceneCoroutine(string sceneName) {
        StopLevel();
        AudioController.SetCategoryVolume("Music", musicVol);
        // LevelExitting is posted before CleanUpLevel, so workers and spell effects are removed
        // only after it is sent; the scene loads after a 0.1-second wait that follows unpausing.
        NotificationCenter.DefaultCenter.PostNotification(gameObject, "LevelExitting");
        CleanUpLevel();
        
        if (Services.Pause.IsPaused()) {
            Services.Pause.UnpauseGame();
        }

        yield return new WaitForSeconds(0.1f);
        Services.Scene.StandardLoadScene(sceneName);
    }

    private void CleanUpLevel() {
        ObjectManager.Wizard.CancelAllSpellEffects();
        ObjectManager.Workers.RemoveAllWorkers();
        // Cleared here because BonusTypeLvlDesignator only ever sets it to true.
        BonusTypeLvl = false;
    }
}
