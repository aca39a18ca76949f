using System.Collections.Generic;

/// A wave as it is played: its units in spawn order.
public class WaveDataGenerated
{
	public WaveData Stats;
	public List<WaveUnit> Units = new List<WaveUnit>();
	public int FriendlyNum;
	public float HealthSum;
	public System.Random RngBarrierPosition;
}

/// One unit of a generated wave.
public class WaveUnit
{
	public UnitStats Stats;
	public int Rail;
	public bool IsMiniBoss;
	public bool IsMegaBoss;
	public float BonusHp;
	public bool Modded;
	public bool Prespawned;
}
