/// <summary>
/// What a bandit does; bandits run these outside this code.
/// </summary>
public interface IBanditAction {
}
