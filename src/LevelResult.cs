/// <summary>
/// A level's best result; the two makers keep the previous one and return a new one.
/// </summary>
public class LevelResult {

    public bool Played { get; set; }
    public bool Finished { get; set; }
    public LEVEL_STAR Star { get; set; }
    public float TimeScore { get; set; }

    public static LevelResult MakeLevelResultPlayed(LevelResult prev) {
        return new LevelResult { Played = true, Finished = prev.Finished, Star = prev.Star, TimeScore = prev.TimeScore };
    }

    /// <summary>
    /// Finished, with the better star, and the lower time if the level was finished before.
    /// </summary>
    public static LevelResult ImproveLevelResult(LevelResult prev, LEVEL_STAR star, float time) {
        LevelResult result = MakeLevelResultPlayed(prev);
        result.Finished = true;
        if (star > prev.Star) result.Star = star;
        if (!prev.Finished || time < prev.TimeScore) result.TimeScore = time;
        return result;
    }
}
