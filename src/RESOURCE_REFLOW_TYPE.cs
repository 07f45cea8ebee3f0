/// <summary>
/// Whether a ResourceContainer gives its amounts (IN) or takes them (OUT).
/// </summary>
public enum RESOURCE_REFLOW_TYPE {
    IN,
    OUT
}
