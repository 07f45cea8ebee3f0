/// <summary>
/// A bandit's theft of level time; a bandit, outside this code, runs it.
/// </summary>
public class GoAndStealBanditAction : IBanditAction {

    public float StealAmount { get; private set; }

    public static GoAndStealBanditAction FromStealAmount(float time) {
        return new GoAndStealBanditAction { StealAmount = time };
    }
}
