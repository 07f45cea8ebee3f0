public static class GameUtils {

    /// <summary>
    /// Whole seconds as m:ss, e.g. 95.7 gives 1:35.
    /// </summary>
    public static string LvlTimeToString(float seconds) {
        int whole = (int)seconds;
        return (whole / 60) + ":" + (whole % 60).ToString("00");
    }
}
