/// <summary>
/// A level's star, in order: a higher value is a better star.
/// </summary>
public enum LEVEL_STAR {
    NONE,
    SILVER,
    GOLD
}
