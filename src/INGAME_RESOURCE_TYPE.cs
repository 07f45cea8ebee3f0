/// <summary>
/// The four in-level resources; a Goal counts one of them.
/// </summary>
public enum INGAME_RESOURCE_TYPE {
    FOOD,
    WOOD,
    GOLD,
    MANA
}
