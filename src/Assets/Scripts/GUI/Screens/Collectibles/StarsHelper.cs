/// <summary>
/// Stars of a level: a bitmask of 3 tiers, -1 for a locked level.
/// </summary>
public static class StarsHelper
{
	const int Tier1 = 1;
	const int Tier2 = 2;
	const int Tier3 = 4;

	public static int EncodeStars(bool tier1, bool tier2, bool tier3)
	{
		return (tier1 ? Tier1 : 0) | (tier2 ? Tier2 : 0) | (tier3 ? Tier3 : 0);
	}

	public static bool GetStarTier1(int stars) { return stars >= 0 && (stars & Tier1) != 0; }
	public static bool GetStarTier2(int stars) { return stars >= 0 && (stars & Tier2) != 0; }
	public static bool GetStarTier3(int stars) { return stars >= 0 && (stars & Tier3) != 0; }

	/// <summary>
	/// The stars of the level being played: tier 1 for completing it, tier 2 for saving every dwarf,
	/// tier 3 for shooting no more bullets than the level's health sum.
	/// </summary>
	public static int GetStarsCurrent()
	{
		PlayerScore score = GlobalBehaviour<PlayerScore>.Instance;
		LevelMgr level = GlobalBehaviour<LevelMgr>.Instance;
		return EncodeStars(true, score.SurvivorsSaved >= level.FriendCount, score.BulletsShot <= level.HealthSum);
	}
}
