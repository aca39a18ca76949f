using System;
using VoxelBusters.RuntimeSerialization;

/// One wave of a level, one row of the level-design sheet; the defaults are a plain wave.
[Serializable]
[RuntimeSerializable]
public class WaveData
{
	public int Level;
	public int Wave;
	public int RailNum = 4;
	public int EnemyNum = 3;
	public int FriendlyNum = 1;
	public int FriendlyPrespawnNum;
	public float EnemySlot0 = 1;
	public float EnemySlot1;
	public float EnemySlot2;
	public float EnemySlot3;
	public float FriendSlot0 = 1;
	public float FriendSlot1;
	public int BarrierNum = 1;
	public float BarrierSpawnLeft = 0.5f;
	public float BarrierChance;
	public float Barrier0;
	public float Barrier1;
	public string BossType;
	public float NextWaveWait = 3;
	public float NextSpawnWait = 2;
	public int ArrowsLvl = 1;
	public string Theme = "Forest";
	public int ModdedNum;
	public int DynamitesNum;
}
