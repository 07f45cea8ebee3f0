using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class LevelTests : Scene {

    [Fact]
    public void GameClockRunsBothTimersFromTapToPlay() {
        GameClock clock = Add<GameClock>();
        clock.DayTime = 1f;
        clock.LvlGoldTime = 2f;
        clock.AdditionalSilverTimePrecentage = 0.5f;
        Heard heard = Listen("LvlGoldElapsed", "LvlElapsed", "DayElapsed");
        Play(0.5f);
        // Before TapToPlayTapped the remaining time reads 0 and nothing is posted, so neither
        // timer runs until that tap.
        Assert.Equal(0f, clock.GetLvlRemainingTime());
        Assert.Empty(heard.names);

        Post("TapToPlayTapped");
        Play(2.5f);
        // The test expects a 3-second level, the 2-second gold time plus 50% of it; after 2.5
        // seconds 0.5 remain, gold has run out once and a 1-second day has passed twice.
        Assert.Equal(0.5f, clock.GetLvlRemainingTime(), 2);
        Assert.Equal(1, heard.Count("LvlGoldElapsed"));
        Assert.Equal(2, heard.Count("DayElapsed"));
        Assert.Equal(0, heard.Count("LvlElapsed"));
        // At 3.5 seconds the level time is over, so LvlElapsed comes once, a third day ends and
        // gold does not fire again.
        Play(1f);
        Assert.Equal(1, heard.Count("LvlGoldElapsed"));
        Assert.Equal(3, heard.Count("DayElapsed"));
        Assert.Equal(1, heard.Count("LvlElapsed"));
    }

    [Fact]
    public void AddLvlTimeClampsAndMovesElapsedTimeByTheChangeMade() {
        GameClock clock = Add<GameClock>();
        clock.LvlGoldTime = 120f;
        Heard heard = Listen("GameClockAbruptlyChanged");
        Play(0.1f);
        Post("TapToPlayTapped");
        Play(10f);
        float elapsed = clock.LvlElapsedTime;

        clock.AddLvlTime(20f);
        // About 10 of the 150 seconds the test expects for this level have run, so adding 20 can
        // only bring elapsed time down to 0: remaining is the full 150 and elapsed moves by 10,
        // not 20.
        Assert.Equal(150f, clock.GetLvlRemainingTime(), 2);
        Assert.Equal(elapsed - 10f, clock.LvlElapsedTime, 2);
        clock.RemoveLvlTime(200f);
        Assert.Equal(0f, clock.GetLvlRemainingTime());
        // Removing 200 pushes elapsed time from 0 only to the 150 limit, which is 140 past the
        // value read before the add.
        Assert.Equal(elapsed + 140f, clock.LvlElapsedTime, 2);
        // Each call posts GameClockAbruptlyChanged once, even when clamped.
        Assert.Equal(2, heard.Count("GameClockAbruptlyChanged"));
    }

    [Fact]
    public void TimerRoundsKeepTheRestAndAutoOffStops() {
        Timer timer = new Timer { Time = 2f, Active = true };
        int ups = 0;
        timer.TimeIsUpEvent += () => ups++;
        timer.Update(1.5f);
        // Changing Time keeps the 1.5 seconds already run, so 3 - 1.5 = 1.5 remains.
        timer.Time = 3f;
        Assert.Equal(1.5f, timer.RemainingTime);
        timer.Update(2f);
        Assert.Equal(1, ups);
        // The round ends at 3.5 of 3 seconds and the extra 0.5 starts the next one, leaving 2.5.
        Assert.Equal(2.5f, timer.RemainingTime);
        timer.AutoOff = true;
        timer.Update(3f);
        // The first update ends a round (0.5 + 3 ≥ 3) and AutoOff switches the timer off, so this
        // one adds nothing and ups stays at 2.
        timer.Update(3f);
        Assert.Equal(2, ups);
        Assert.False(timer.Active);
        Assert.Equal(0f, timer.RemainingTime);
    }

    [Fact]
    public void GameClockDataSetsTheLimitsFromLvls() {
        GameClock clock = Add<GameClock>();
        LevelManager levelManager = Add<LevelManager>();
        GameClockData data = Add<GameClockData>();
        data.goldTimeKey = "goldTimeLvl7";
        data.silverTimeKey = "silverTimeLvl7";
        data.developersTimeKey = "developersTimeLvl7";
        // Switches to a culture whose decimal separator is a comma; the values below must still
        // come out as expected under it.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Play(0.1f);
        Assert.Equal(150f, clock.LvlTime);
        Assert.Equal(180f, levelManager.DevelopersTime);
    }

    [Fact]
    public void GoalManagerReportsWhenAllGoalsAreDone() {
        ObjectManager objects = BuildLevel(0);
        GoalManager goals = Add<GoalManager>();
        Goal food = Add<Goal>();
        // The goals count for the GoalManager by being its children; food keeps the default
        // resource type, which the test treats as food.
        food.transform.parent = goals.transform;
        food.amount = 2;
        Goal wood = Add<Goal>();
        wood.transform.parent = goals.transform;
        wood.resourceType = INGAME_RESOURCE_TYPE.WOOD;
        wood.amount = 1;
        Heard heard = Listen("GoalManagerInitialized", "AllGoalsDone", "GoalReengaged");
        Play(0.1f);
        Assert.Equal(1, heard.Count("GoalManagerInitialized"));

        objects.resources.Food = 2;
        // No frame runs between setting a resource and checking, so notifications must be posted
        // during the assignment; food alone is not enough for AllGoalsDone.
        Assert.Equal(0, heard.Count("AllGoalsDone"));
        objects.resources.Wood = 1;
        Assert.Equal(1, heard.Count("AllGoalsDone"));
        // Falling below the food goal of 2 takes its accomplishment back and posts GoalReengaged.
        objects.resources.Food = 1;
        Assert.False(food.Accomplished);
        Assert.Equal(1, heard.Count("GoalReengaged"));
    }

    /// <summary>
    /// Shared setup: level 3 with a 1-second gold time, music chosen by night, and every component
    /// added before PlayLevelTapped is posted.
    /// </summary>
    private LevelManager StartLevel(bool night) {
        BuildLevel(1);
        Add<GameClock>().LvlGoldTime = 1f;
        Add<Wizard>();
        Add<GameAudioData>().useNightMusic = night;
        Add<PlayerManager>();
        Add<MapLoadingLevelInfo>().CurrentlyPlayingLevelIndex = 3;
        LevelManager levelManager = Add<LevelManager>();
        Play(0.1f);
        Post("PlayLevelTapped");
        return levelManager;
    }

    [Theory]
    [InlineData(true, "Music: ingameMusicNight")]
    [InlineData(false, "Music: ingameMusicDay")]
    public void PlayLevelTappedPlaysTheScenesMusicAndSavesTheLevelPlayed(bool night, string music) {
        StartLevel(night);
        // The chosen music must be logged with the forrest sound on the very next line.
        Assert.Contains(music + "\nSound: forrest", log.ToString());
        // Starting level 3 must already write it to player.txt in the stub's persistentDataPath,
        // the temp folder.
        Assert.Contains("3 True False NONE", File.ReadAllText(Path.Combine(Application.persistentDataPath, "player.txt")));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheStarDropsWithTimeAndTimeUpStopsTheLevelUnlessRelaxed(bool relaxed) {
        LevelManager levelManager = StartLevel(false);
        Player.Instance.Relaxed = relaxed;
        Heard heard = Listen("TimeIsUp");
        Post("TapToPlayTapped");
        Play(1f);
        // One second in, the 1-second gold time is spent, so silver is the best star left.
        Assert.Equal(LEVEL_STAR.SILVER, levelManager.StarToReward);
        Play(0.5f);
        // At 1.5 seconds the level time is over as well; only a player who is not relaxed gets
        // TimeIsUp, blocked requests and a paused game.
        Assert.Equal(LEVEL_STAR.NONE, levelManager.StarToReward);
        Assert.Equal(relaxed ? 0 : 1, heard.Count("TimeIsUp"));
        Assert.Equal(!relaxed, ObjectManager.LevelControl.RequestsDisabled);
        Assert.Equal(!relaxed, Services.Pause.IsPaused());
        Post("TapToPlayTapped");
        // TapToPlayTapped leaves the game unpaused in both cases.
        Assert.False(Services.Pause.IsPaused());
    }

    [Fact]
    public void AllGoalsDoneSavesTheBetterResultAndLoadMapLeavesTheLevel() {
        LevelManager levelManager = StartLevel(false);
        // A stored silver result of 100 seconds gives the finish below something to beat.
        Player.Instance.SetLevelResult(3, new LevelResult { Finished = true, Star = LEVEL_STAR.SILVER, TimeScore = 100f });
        Post("TapToPlayTapped");
        Play(0.5f);
        Post("AllGoalsDone");
        LevelResult result = Player.Instance.GetLevelResult(3);
        // Finishing about 0.5 seconds in, inside the gold time, earns gold, and that elapsed time,
        // under 100, replaces the stored score.
        Assert.Equal(LEVEL_STAR.GOLD, result.Star);
        Assert.Equal(ObjectManager.GameClock.LvlElapsedTime, result.TimeScore);
        // Music is expected at 0.75 after the goals are done; LoadMap puts it back to 1.
        Assert.Equal(0.75f, AudioController.GetCategoryVolume("Music"));

        Heard heard = Listen("LevelExitting");
        string loaded = null;
        // The builder only records the scene name, so LoadingMap is not built.
        Engine.SceneBuilder = scene => loaded = scene;
        levelManager.LoadMap();
        Assert.Equal(1, heard.Count("LevelExitting"));
        Assert.Equal(1f, AudioController.GetCategoryVolume("Music"));
        Assert.Equal(0, ObjectManager.Workers.GetWorkerCount(WORKER_TYPE.WORKER));
        Assert.False(Services.Pause.IsPaused());
        Play(0.2f);
        // The map scene is loaded only after some frames, not inside LoadMap.
        Assert.Equal("LoadingMap", loaded);
    }

    [Fact]
    public void LevelResultKeepsTheBetterStarAndTheLowerTimeOfAFinishedLevel() {
        LevelResult first = LevelResult.ImproveLevelResult(new LevelResult(), LEVEL_STAR.GOLD, 90f);
        // A worse star and a longer time leave both the star and the score of 90 in place.
        LevelResult worse = LevelResult.ImproveLevelResult(first, LEVEL_STAR.NONE, 120f);
        Assert.True(worse.Played && worse.Finished);
        Assert.Equal(LEVEL_STAR.GOLD, worse.Star);
        Assert.Equal(90f, worse.TimeScore);
    }

    [Fact]
    public void BonusTypeLvlDesignatorMarksTheLevelAndGoes() {
        LevelManager levelManager = Add<LevelManager>();
        BonusTypeLvlDesignator designator = Add<BonusTypeLvlDesignator>();
        Play(0.1f);
        Assert.True(levelManager.BonusTypeLvl);
        // Compared with == so that a destroyed designator counts as null under the stub's Unity
        // null rule; Assert.Null would see the live reference.
        Assert.True(designator == null);
    }

    [Fact]
    public void LoadSceneManagerFillsItsBarWhileItsSceneLoads() {
        LoadSceneManager manager = Add<LoadSceneManager>();
        manager.sceneToLoad = "Next";
        manager.progress = Add<UISlider>();
        string loaded = null;
        Engine.SceneBuilder = scene => loaded = scene;
        Play(0.2f);
        // The slider follows the stub's AsyncOperation progress, which grows 0.3 a frame; the
        // scene is built only on the frame after progress reaches 0.9.
        Assert.Equal(0.3f, manager.progress.sliderValue, 3);
        Play(0.1f);
        Assert.Null(loaded);
        Play(0.1f);
        Assert.Equal("Next", loaded);
    }

    [Fact]
    public void LvlLoaderFillsItsBarFromTheMasterLevelAndItsContent() {
        MapLoadingLevelInfo info = Add<MapLoadingLevelInfo>();
        info.LevelToLoad = "Level1";
        info.LightProbes = new LightProbes();
        LvlLoader loader = Add<LvlLoader>();
        loader.progress = Add<UISlider>();
        // Building MasterLevel adds an LvlContentLoader; any other scene name builds nothing.
        Engine.SceneBuilder = scene => { if (scene == "MasterLevel") Add<LvlContentLoader>(); };
        Play(0.3f);
        Assert.Equal(0.06f, loader.progress.sliderValue, 3);
        Play(0.3f);
        Assert.Equal(0.37f, loader.progress.sliderValue, 3);
        // By this reading the level info's light probes must already be in LightmapSettings.
        Assert.Same(info.LightProbes, LightmapSettings.lightProbes);
        Play(0.4f);
        Assert.Equal(1f, loader.progress.sliderValue);
    }

    [Fact]
    public void MMManagerPlaysTheBookMusicAndSurveyManagerQuitsAfterItsTime() {
        Add<MMManager>();
        Add<SurveyManager>().timeBeforeQuit = 1f;
        Play(0.5f);
        Assert.Contains("Music: bookMusic", log.ToString());
        Assert.False(Engine.QuitRequested);
        Play(0.6f);
        // 1.1 seconds have run in all, past the 1-second timeBeforeQuit, so Application.Quit has
        // raised the stub's flag.
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void FastHarvestSpellSpeedsUpHarvestsUntilItEndsOrIsCancelled() {
        WorkerActionParam harvest = Add<WorkerActionParam>();
        harvest.Type = WORKER_ACTION_TYPE.HARVEST_MEDIUM;
        harvest.TimeToPerform = 4f;
        WorkerActionParam mine = harvest.gameObject.AddComponent<WorkerActionParam>();
        mine.TimeToPerform = 4f;
        Wizard wizard = Add<Wizard>();
        FastHarvestSpell spell = Add<FastHarvestSpell>();
        spell.transform.parent = wizard.transform;
        spell.duration = 1f;
        Play(0.1f);
        // The toggle runs OnDisable and OnEnable again after Start; the check below that the time
        // is halved once, to 2, shows the parameter is not counted twice.
        harvest.enabled = false;
        harvest.enabled = true;
        spell.SendMessage("OnTap");
        // Only the HARVEST_MEDIUM parameter is sped up: 4 halves to 2, while the one of default
        // type on the same object keeps 4.
        Assert.Equal(2f, harvest.TimeToPerform);
        Assert.Equal(4f, mine.TimeToPerform);
        Play(1.1f);
        // 1.1 seconds outlast the 1-second duration, so the time is back to 4.
        Assert.Equal(4f, harvest.TimeToPerform);
        spell.SendMessage("OnTap");
        wizard.CancelAllSpellEffects();
        // CancelAllSpellEffects finds the spell because it is a child of the Wizard, and restores
        // the time at once.
        Assert.Equal(4f, harvest.TimeToPerform);
    }

    [Fact]
    public void TBInputManagerLoaderTakesTheIdentifiedCamera() {
        TBInputManagerLoader env = Add<TBInputManagerLoader>();
        TBInputManagerLoader gui = Add<TBInputManagerLoader>();
        gui.cameraId = CameraIdentification.CameraId.GUI;
        Camera envCamera = Add<Camera>();
        envCamera.gameObject.AddComponent<CameraIdentification>();
        Camera guiCamera = Add<Camera>();
        guiCamera.gameObject.AddComponent<CameraIdentification>().cameraId = CameraIdentification.CameraId.GUI;
        Play(0.1f);
        // This test adds no TBInputManager, yet each loader's object has one, and its
        // raycastCamera is the camera whose CameraIdentification matches the loader's cameraId,
        // the default one for env.
        Assert.Same(envCamera, env.GetComponent<TBInputManager>().raycastCamera);
        Assert.Same(guiCamera, gui.GetComponent<TBInputManager>().raycastCamera);
    }

    [Fact]
    public void PlayerManagerReadsBackWhatItSaved() {
        PlayerManager manager = Add<PlayerManager>();
        Player.Instance.Name = "Ann Lee";
        Player.Instance.Relaxed = true;
        Player.Instance.SetLevelResult(2, new LevelResult { Played = true, Finished = true, Star = LEVEL_STAR.GOLD, TimeScore = 95.5f });
        manager.SaveCurrentPlayer();
        Object.Destroy(manager.gameObject);

        // No Play follows this Add, so the saved player must be read back during Awake or
        // OnEnable, which the stub runs inside Add.
        Add<PlayerManager>();
        Player player = Player.Instance;
        Assert.Equal("Ann Lee", player.Name);
        Assert.True(player.Relaxed);
        Assert.Equal(LEVEL_STAR.GOLD, player.GetLevelResult(2).Star);
        Assert.Equal(95.5f, player.GetLevelResult(2).TimeScore);
    }
}
