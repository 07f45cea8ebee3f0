/// <summary>
/// Amounts of the four resources and of workers; an OUT container takes them, an IN one gives them.
/// </summary>
public class ResourceContainer {
    public int Food { get; set; }
    public int Wood { get; set; }
    public int Gold { get; set; }
    public int Mana { get; set; }
    public int Workers { get; set; }
    public RESOURCE_REFLOW_TYPE ResourceType { get; set; }
}
