/*
 * Designer-edited tables, stored as a ScriptableObject asset, that tie level indices to spell
 * levels, boss levels, gold amounts and the level at which each gold mine opens. Every query scans
 * or indexes these arrays directly.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "MapData", menuName = "ValraFen/MapData")]
public class MapData : ScriptableObject
{
	[SerializeField]
	private int[] stageToFireball;
	[SerializeField]
	private int[] stageToLightning;
	[SerializeField]
	private int[] stageToBlizzard;
	[SerializeField]
	private int[] stageToBoss;

	[SerializeField]
	private int[] stageToGold;

	[SerializeField]
	private int[] MineUnlockedInLevel = new int[CollectGoldMgr.MineNum];

	public bool ContainsFireball(int lvl)
	{
		return Contains(stageToFireball, lvl);
	}

	public bool ContainsLightning(int lvl)
	{
		return Contains(stageToLightning, lvl);
	}

	public bool ContainsBlizzard(int lvl)
	{
		return Contains(stageToBlizzard, lvl);
	}

	public bool ContainsBoss(int lvl)
	{
		return Contains(stageToBoss, lvl);
	}

	public int GetLevelWorld(int lvl)
	{
		// Twenty levels per world: level 45 is in world 2.
		return lvl / 20;
	}

    public bool HigherThanFireball(int lvl)
	{
		return Higher(stageToFireball, lvl);
	}

	public bool HigherThanLightning(int lvl)
	{
		return Higher(stageToLightning, lvl);
	}

	public bool HigherThanBlizzard(int lvl)
	{
		return Higher(stageToBlizzard, lvl);
	}

	public bool IsMineUnlocked(int lvl, int mineId)
	{
		if (lvl < 0)
		{
			return false;
		}

		// Levels past the last one count as having every mine open, and this check runs before the
		// mine id is validated.
		if (lvl >= LevelMgr.LevelMax)
		{
			return true;
		}

		if (mineId < 0 || mineId >= CollectGoldMgr.MineNum)
		{
			return false;
		}

		// A mine with threshold 7 is open from level 7 onward.
		return lvl >= MineUnlockedInLevel[mineId];
	}

	private bool Contains(int[] array, int lvl)
	{
		for (int i = 0; i < array.Length; i++)
		{
			if (array[i] == lvl)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// True when any entry is at or above lvl: with the table {5}, level 3 gives true and level 6
	/// gives false.
	/// </summary>
	private bool Higher(int[] array, int lvl)
	{
		for (int i = 0; i < array.Length; i++)
		{
			if (array[i] >= lvl)
			{
				return true;
			}
		}

		return false;
	}

	public int GetGold(int lvl)
	{
		// Indexes the table directly, so lvl must be within stageToGold.
		return stageToGold[lvl];
	}
}
