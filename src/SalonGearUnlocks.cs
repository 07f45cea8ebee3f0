/// <summary>
/// The star money at which each piece of salon gear unlocks.
/// </summary>
public static class SalonGearUnlocks {

    private static readonly int[] unlockStarMoney = { 3, 8, 15, 25, 40, 60 };

    private static int UnlockedCount(int starMoney) {
        int count = 0;
        foreach (int price in unlockStarMoney) {
            if (starMoney >= price) count++;
        }
        return count;
    }

    public static bool IsAnyGearNew(Player player) {
        return UnlockedCount(player.StarMoney) > player.GearSeen;
    }

    public static bool IsAnyGearToReward(Player player) {
        return UnlockedCount(player.StarMoney) > player.GearRewarded;
    }
}
