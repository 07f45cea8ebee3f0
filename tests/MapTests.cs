/*
 * Tests for the level map drive a MapManager and its level buttons through simulated frames, taps,
 * moves and hovers, then check selection, unlocking, scene loading and what the labels and sprites
 * show. Each test first records results on the Player.Instance that the Scene constructor makes
 * fresh, then builds buttons with BuildMap. It lets Play run frames so the components start, and
 * only then sends messages. Tests that check loading swap Engine.SceneBuilder for a lambda that
 * records each requested scene name. Notifications are counted by a Heard listener.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MapTests : Scene {

    private MapManager map;

    /// <summary>
    /// Gives the MapManager the collider and arrow fields it reads, then adds one button per index,
    /// in argument order, so buttons[0] is the first index. Each button sits at x equal to its
    /// index and gets a Collider, so tests can check the arrow's x and whether a button's collider
    /// is enabled.
    /// </summary>
    private MapLevelButton[] BuildMap(params int[] indices) {
        map = Add<MapManager>();
        map.salonBuildingCollider = Add<Collider>();
        map.mapLevelArrow = New("Arrow");
        List<MapLevelButton> buttons = new List<MapLevelButton>();
        foreach (int index in indices) {
            MapLevelButton button = Add<MapLevelButton>("Level" + index);
            button.levelIndex = index;
            button.levelName = "Level" + index;
            button.transform.position = new Vector3(index, 0f, 0f);
            button.gameObject.AddComponent<Collider>();
            buttons.Add(button);
        }
        return buttons.ToArray();
    }

    /// <summary>
    /// The 95.7 second time is what the hover test expects to show as "1:35": 95 seconds is 1
    /// minute 35 seconds, and the fraction is dropped, as "0:05" for 5.9 shows.
    /// </summary>
    private static LevelResult Finished(LEVEL_STAR star) {
        return new LevelResult { Played = true, Finished = true, Star = star, TimeScore = 95.7f };
    }

    [Fact]
    public void TheNextLevelIsSelectedAndASecondTapOnItLoadsIt() {
        // Only level 1 is finished, so level 2 is expected to be the next and selected level, and
        // level 3 stays locked with its collider disabled.
        Player.Instance.SetLevelResult(1, Finished(LEVEL_STAR.GOLD));
        // Starting a different track first lets the test see that the map switched to "mapMusic".
        AudioController.PlayMusic("bookMusic");
        Heard heard = Listen("MapLevelButtonFired");
        MapLevelButton[] buttons = BuildMap(1, 2, 3);
        // These probes are expected to reach MapLoadingLevelInfo when this button's level loads.
        buttons[0].lightProbes = new LightProbes();
        MapLoadingLevelInfo info = Add<MapLoadingLevelInfo>();
        Play(1f);
        Assert.Same(buttons[1], map.SelectedMapLevelButton);
        Assert.Same(buttons[1], map.NextMapLevelButton);
        Assert.True(AudioController.IsPlaying("mapMusic"));
        // The next button stands at x = 2, and the arrow is expected 0.3 further along, at 2.3.
        Assert.Equal(2.3f, map.mapLevelArrow.transform.position.x, 3);
        Assert.False(buttons[2].collider.enabled);
        // A tap on the locked third level leaves the selection where it was.
        buttons[2].SendMessage("OnTap");
        Assert.Same(buttons[1], map.SelectedMapLevelButton);

        string loaded = null;
        Engine.SceneBuilder = scene => loaded = scene;
        // The first tap on an unselected button only selects it, and nothing fires yet.
        buttons[0].SendMessage("OnTap");
        Assert.Same(buttons[0], map.SelectedMapLevelButton);
        Assert.Equal(0, heard.Count("MapLevelButtonFired"));
        // The second tap fires once. The third tap adds no second fire, and level loading is then
        // reported disabled.
        buttons[0].SendMessage("OnTap");
        buttons[0].SendMessage("OnTap");
        Assert.Equal(1, heard.Count("MapLevelButtonFired"));
        Assert.False(map.IsLevelLoadingEnabled());
        // The scene load is seen only after one more frame. It goes to "LoadingLevel", and the
        // info carries the level name, its index and the tapped button's light probes.
        Play(0.1f);
        Assert.Equal("LoadingLevel", loaded);
        Assert.Same(info, MapLoadingLevelInfo.Instance);
        Assert.Equal("Level1", info.LevelToLoad);
        Assert.Equal(1, info.CurrentlyPlayingLevelIndex);
        Assert.Same(buttons[0].lightProbes, info.LightProbes);
    }

    /// <summary>
    /// Level 2 is locked at first, so moving right is refused. Once level 1 is finished, the same
    /// move is allowed without rebuilding the map.
    /// </summary>
    [Fact]
    public void MovingSelectsANeighbourOnlyWhenItMayBeSelected() {
        MapLevelButton[] buttons = BuildMap(1, 2);
        Play(0.1f);
        // Moving left from the first button, then right onto the locked one, both leave the first
        // button selected.
        map.SendMessage("MoveLeft");
        map.SendMessage("MoveRight");
        Assert.Same(buttons[0], map.SelectedMapLevelButton);
        Assert.False(buttons[1].collider.enabled);

        Player.Instance.SetLevelResult(1, Finished(LEVEL_STAR.SILVER));
        map.SendMessage("MoveRight");
        Assert.Same(buttons[1], map.SelectedMapLevelButton);
        // The cheat is posted with no sender, and after it the second button's collider is
        // enabled.
        Post("UnlockAllCheat");
        Assert.True(buttons[1].collider.enabled);
        map.SendMessage("MoveLeft");
        Assert.Same(buttons[0], map.SelectedMapLevelButton);
    }

    [Fact]
    public void TheMapsGuiCallsLoadTheirScenes() {
        AudioController.PlayMusic("mapMusic");
        Player.Instance.SalonTutorialSeen = true;
        BuildMap(1);
        Add<MapLoadingLevelInfo>();
        Play(0.1f);
        // Splitting into two parts means the log holds the text "Music: mapMusic" exactly once.
        Assert.Equal(2, log.ToString().Split("Music: mapMusic").Length);
        List<string> loaded = new List<string>();
        Engine.SceneBuilder = loaded.Add;
        // The first LoadShop turns the salon off. The second call records nothing, so "Salon"
        // appears only once in the expected list.
        map.LoadShop();
        Assert.False(map.SalonEnabled);
        map.LoadShop();
        map.LoadMaiMenu();
        map.LoadNextLevel();
        Play(0.1f);
        // The scenes are recorded in call order: shop, main menu, next level. The main-menu call
        // also marks the book as loaded from the map.
        Assert.Equal(new[] { "Salon", "Book", "LoadingLevel" }, loaded);
        Assert.True(BookInfo.Instance.LoadFromMap);
    }

    [Fact]
    public void HoveringALevelShowsItsBestTimes() {
        Player.Instance.Name = "Ann";
        Player.Instance.SetLevelResult(1, Finished(LEVEL_STAR.GOLD));
        ToolTipWindow window = Add<ToolTipWindow>();
        window.titleLabel = Add<UILabel>();
        window.playerNameLabel = Add<UILabel>();
        window.playerTimeLabel = Add<UILabel>();
        window.developersTimeLabel = Add<UILabel>();
        MapLevelButton[] buttons = BuildMap(1, 2);
        // Both buttons point their tooltips at the same window, so each hover overwrites the same
        // four labels.
        foreach (MapLevelButton button in buttons) button.gameObject.AddComponent<ToolTipSimple>().toolTipWindow = window.transform;
        Play(0.1f);
        buttons[0].SendMessage("OnHover", true);
        Assert.Equal("Best times, level 1", window.titleLabel.text);
        Assert.Equal("Ann", window.playerNameLabel.text);
        // 95.7 seconds from Finished shows as "1:35". The unplayed level 2 shows "---" instead.
        Assert.Equal("1:35", window.playerTimeLabel.text);
        Assert.Equal("3:00", window.developersTimeLabel.text);
        buttons[1].SendMessage("OnHover", true);
        Assert.Equal("---", window.playerTimeLabel.text);
    }

    [Fact]
    public void FlowersShowTheStarOfEachLevel() {
        Player.Instance.SetLevelResult(1, Finished(LEVEL_STAR.GOLD));
        Player.Instance.SetLevelResult(2, Finished(LEVEL_STAR.SILVER));
        MapLevelButton[] buttons = BuildMap(1, 2, 3, 4);
        UISprite[] flowers = new UISprite[4];
        for (int i = 0; i < 4; i++) {
            MapLevelButtonVisage visage = buttons[i].gameObject.AddComponent<MapLevelButtonVisage>();
            visage.flower = flowers[i] = Add<UISprite>();
            visage.goldSpriteName = "gold";
            visage.silverSpriteName = "silver";
            // Only the third button has flowerOnNonPlayedLvls off. Its unplayed level hides the
            // flower, while unplayed level 4 still shows one.
            visage.flowerOnNonPlayedLvls = i != 2;
        }
        Play(0.1f);
        Assert.Equal("gold", flowers[0].spriteName);
        Assert.Equal("silver", flowers[1].spriteName);
        Assert.False(flowers[2].enabled);
        Assert.Equal("silver", flowers[3].spriteName);
    }

    [Fact]
    public void TheChapterLabelFollowsTheSelectedLevelsChapter() {
        // The five indices give five selections whose chapters the label is expected to track.
        MapLevelButton[] buttons = BuildMap(10, 11, 12, 21, 31);
        UILabel label = Add<UILabel>();
        label.gameObject.AddComponent<MapChapterLabel>();
        Heard heard = Listen("ChapterChanged");
        Play(0.2f);
        // No ChapterChanged is counted for the first selection, since the later count reaches only
        // 3 after three further chapter changes.
        Assert.Equal("Chapter 1: The Meadow", label.text);
        map.SelectedMapLevelButton = buttons[1];
        Assert.Equal("Chapter 2: The Forest", label.text);
        map.SelectedMapLevelButton = buttons[2];
        // Moving from index 11 to 12 keeps the same chapter, so no second notification is posted.
        Assert.Equal(1, heard.Count("ChapterChanged"));
        map.SelectedMapLevelButton = buttons[3];
        Assert.Equal("Chapter 3: The Mountains", label.text);
        map.SelectedMapLevelButton = buttons[4];
        Assert.Equal("Chapter 4: The Castle", label.text);
        Assert.Equal(3, heard.Count("ChapterChanged"));
    }

    [Fact]
    public void TheCameraLooksUpAtTheSelectedLevel() {
        MapLevelButton[] buttons = BuildMap(1, 2);
        SmoothLookAtConstraint look = Add<SmoothLookAtConstraint>();
        look.gameObject.AddComponent<MapCameraRotation>();
        Play(0.1f);
        // MapCameraRotation is expected to aim the constraint's up target at the selected button's
        // transform and to follow each new selection.
        Assert.Same(buttons[0].transform, look.upTarget);
        map.SelectedMapLevelButton = buttons[1];
        Assert.Same(buttons[1].transform, look.upTarget);
    }

    [Fact]
    public void TheGuideFollowerSnapsOnceThenGlides() {
        Transform guide = New("Guide").transform;
        guide.position = new Vector3(10f, 0f, 0f);
        MapGuideFollower follower = Add<MapGuideFollower>();
        follower.guideToFollow = guide;
        Play(0.1f);
        // On the first frame the follower jumps straight onto the guide at x = 10.
        Assert.Equal(10f, follower.transform.position.x);
        guide.position = new Vector3(11f, 0f, 0f);
        Play(0.2f);
        // The guide then moves 1 unit, and after two 0.1 second frames the follower has covered
        // only 0.2 of that gap.
        Assert.Equal(10.2f, follower.transform.position.x, 3);
    }

    [Fact]
    public void TheHunterWaitsThenSpeedsUpAndStopsAtItsTarget() {
        Transform target = New("Target").transform;
        target.position = new Vector3(5f, 0f, 0f);
        MapHunter hunter = Add<MapHunter>();
        hunter.target = target;
        hunter.huntDelay = 1f;
        hunter.maxSpeed = 2f;
        hunter.acceleration = 0.5f;
        // Play(1f) runs ten frames, which is exactly the 1 second huntDelay, so the hunter has not
        // moved yet.
        Play(1f);
        Assert.Equal(0f, hunter.transform.position.x);
        Play(0.1f);
        float first = hunter.transform.position.x;
        Play(0.1f);
        // The second 0.1 second step covers more ground than the first, which shows that
        // acceleration is applied.
        Assert.True(hunter.transform.position.x - first > first);
        Play(20f);
        float end = hunter.transform.position.x;
        // After 20 seconds the hunter is within 0.1 of the target, and a further second moves it
        // no more.
        Assert.True(Mathf.Abs(5f - end) < 0.1f);
        Play(1f);
        Assert.Equal(end, hunter.transform.position.x);
    }

    [Fact]
    public void GearTriggersPostWhenStarMoneyUnlocksGear() {
        // With gear seen set to 1 and only level 1 finished, nothing is posted in the first three
        // frames.
        Player.Instance.GearSeen = 1;
        Player.Instance.SetLevelResult(1, Finished(LEVEL_STAR.GOLD));
        Add<MapNewGearTrigger>();
        Add<MapUnrewardedGearTrigger>();
        Heard heard = Listen("NewGearOnMap", "GearToRewardOnMap");
        Play(0.3f);
        Assert.Empty(heard.names);
        // Finishing level 2 is expected to post only GearToRewardOnMap, once.
        Player.Instance.SetLevelResult(2, Finished(LEVEL_STAR.SILVER));
        Play(0.1f);
        Assert.Equal(0, heard.Count("NewGearOnMap"));
        Assert.Equal(1, heard.Count("GearToRewardOnMap"));
    }

    [Fact]
    public void ALevelUnlocksWhenTheOneBeforeIsFinishedAndTimesShowAsMinutes() {
        Player player = Player.Instance;
        // Level 1 is always open, and level 2 opens once level 1 is finished, even with no star.
        Assert.True(player.IsLevelUnlocked(1));
        Assert.False(player.IsLevelUnlocked(2));
        player.SetLevelResult(1, Finished(LEVEL_STAR.NONE));
        player.SetLevelResult(3, Finished(LEVEL_STAR.GOLD));
        Assert.True(player.IsLevelUnlocked(2));
        // A gold result on level 3 does not unlock it while level 2 is unfinished, and the next
        // level stays 2.
        Assert.False(player.IsLevelUnlocked(3));
        Assert.Equal(2, player.NextLevelIndex);
        Assert.Equal(2, player.StarMoney);
        // Times are whole seconds shown as minutes and seconds: 5.9 truncates to "0:05", and 600
        // shows as "10:00".
        Assert.Equal("0:05", GameUtils.LvlTimeToString(5.9f));
        Assert.Equal("10:00", GameUtils.LvlTimeToString(600f));
    }
}
