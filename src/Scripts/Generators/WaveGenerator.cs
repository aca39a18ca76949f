using System.Collections.Generic;

/// Turns a wave's sheet row into its units, the same for the same level and wave.
public class WaveGenerator
{
	UnitSequences sequences;

	public WaveGenerator(UnitSequences sequences)
	{
		this.sequences = sequences;
	}

	public WaveDataGenerated GenerateWave(LevelTheme theme, WaveData wave, int level, int waveIndex)
	{
		var rng = new System.Random(sequences.Seed + level * 1000 + waveIndex);
		var result = new WaveDataGenerated();
		result.Stats = wave;
		result.FriendlyNum = wave.FriendlyNum;
		result.RngBarrierPosition = new System.Random(rng.Next());

		// the wave walks on the first RailNum rails of one of the orders
		var order = sequences.RailOrders[rng.Next(sequences.RailOrders.Length)];
		int railNum = System.Math.Max(1, System.Math.Min(wave.RailNum, order.Length));

		var enemyWeights = new float[] { wave.EnemySlot0, wave.EnemySlot1, wave.EnemySlot2, wave.EnemySlot3 };
		var friendWeights = new float[] { wave.FriendSlot0, wave.FriendSlot1 };

		var units = new List<WaveUnit>();
		for (int i = 0; i < wave.EnemyNum; ++i)
		{
			units.Add(NewUnit(theme.StatsEnemy[Pick(rng, enemyWeights)], order[rng.Next(railNum)]));
		}
		for (int i = 0; i < wave.ModdedNum && i < units.Count; ++i)
		{
			units[i].Modded = true;
		}
		for (int i = wave.FriendlyPrespawnNum; i < wave.FriendlyNum; ++i)
		{
			units.Add(NewUnit(theme.StatsFriendly[Pick(rng, friendWeights)], order[rng.Next(railNum)]));
		}

		// shuffle
		for (int i = units.Count - 1; i > 0; --i)
		{
			int j = rng.Next(i + 1);
			var unit = units[i];
			units[i] = units[j];
			units[j] = unit;
		}

		for (int i = 0; i < wave.FriendlyPrespawnNum && i < wave.FriendlyNum; ++i)
		{
			var friend = NewUnit(theme.StatsFriendly[Pick(rng, friendWeights)], order[rng.Next(railNum)]);
			friend.Prespawned = true;
			result.Units.Add(friend);
		}
		result.Units.AddRange(units);

		if (!string.IsNullOrEmpty(wave.BossType))
		{
			var boss = NewUnit(theme.StatsBoss, order[rng.Next(railNum)]);
			boss.IsMegaBoss = wave.BossType.ToLowerInvariant().Contains("mega");
			boss.IsMiniBoss = !boss.IsMegaBoss;
			boss.BonusHp = boss.IsMegaBoss ? 2f * boss.Stats.Health : boss.Stats.Health;
			result.Units.Add(boss);
		}

		for (int i = 0; i < result.Units.Count; ++i)
		{
			var unit = result.Units[i];
			if (unit.Stats.Layer != Layers.Friendly)
				result.HealthSum += unit.Stats.Health + unit.BonusHp;
		}
		return result;
	}

	static WaveUnit NewUnit(UnitStats stats, int rail)
	{
		return new WaveUnit { Stats = stats, Rail = rail };
	}

	// an index drawn as likely as its weight
	static int Pick(System.Random rng, float[] weights)
	{
		float sum = 0f;
		for (int i = 0; i < weights.Length; ++i)
			sum += weights[i];
		double pick = rng.NextDouble() * sum;
		for (int i = 0; i < weights.Length; ++i)
		{
			pick -= weights[i];
			if (pick < 0 && weights[i] > 0)
				return i;
		}
		for (int i = weights.Length - 1; i > 0; --i)
		{
			if (weights[i] > 0)
				return i;
		}
		return 0;
	}
}
