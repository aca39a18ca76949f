/*
 * Level asset holding the ordered wave list that LevelMgr loads from Resources and generates waves
 * from.
 */
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using VoxelBusters.RuntimeSerialization;

[CreateAssetMenu(fileName = "Level", menuName = "ValraFen/Level")]
[RuntimeSerializable(null, true, false)]
public class LevelData : ScriptableObject
{
	public List<WaveData> Waves;
}
