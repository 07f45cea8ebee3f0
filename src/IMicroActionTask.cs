/// <summary>
/// A small task handed to a bandit's fight.
/// </summary>
public interface IMicroActionTask {
}
