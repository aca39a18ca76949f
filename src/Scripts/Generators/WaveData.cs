using System;
using VoxelBusters.RuntimeSerialization;

/// One wave of a level, one row of the level-design sheet.
[Serializable]
[RuntimeSerializable]
public class WaveData
{
	public int Level;
	public int Wave;
	public int RailNum;
	public int EnemyNum;
	public int FriendlyNum;
	public int FriendlyPrespawnNum;
	public float EnemySlot0;
	public float EnemySlot1;
	public float EnemySlot2;
	public float EnemySlot3;
	public float FriendSlot0;
	public float FriendSlot1;
	public int BarrierNum;
	public float BarrierSpawnLeft;
	public float BarrierChance;
	public float Barrier0;
	public float Barrier1;
	public string BossType;
	public float NextWaveWait;
	public float NextSpawnWait;
	public int ArrowsLvl;
	public string Theme;
	public int ModdedNum;
	public int DynamitesNum;
}
