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
	/// The stars of the level being played, by the friendlies saved:
	/// tier 1 for any, tier 2 for two thirds, tier 3 for all.
	/// </summary>
	public static int GetStarsCurrent()
	{
		int saved = GlobalBehaviour<PlayerScore>.Instance.SurvivorsSaved;
		int total = GlobalBehaviour<LevelMgr>.Instance.FriendCount;
		if (saved <= 0)
		{
			return 0;
		}
		if (total <= 0)
		{
			return EncodeStars(true, true, true);
		}
		return EncodeStars(true, saved * 3 >= total * 2, saved >= total);
	}
}
