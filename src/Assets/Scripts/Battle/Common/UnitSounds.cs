/*
 * Maps unit states to MasterAudio sound names from the unit's stats and plays them by state.
 * InitSounds rebuilds the table only when StatsRef differs from the last one used, so a pooled
 * unit respawned with the same stats keeps its table.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class UnitSounds : MonoBehaviour
{
	[SerializeField] protected UnitRefs Refs;
	[EnumedArray(typeof(string), typeof(EUnitStates))]
	private string[] sounds = new string[(int)EUnitStates.COUNT];
	private UnitStats statsOld;

	public void InitSounds()
	{
		if (Refs.StatsRef != statsOld)
		{
			// Every entry is cleared first so states without a sound in the new stats play
			// nothing.
			for (var i = 0; i < (int)EUnitStates.COUNT; i++)
				sounds[i] = null;
			sounds[(int)EUnitStates.Spawning] = Refs.StatsRef.SndSpawned;
			sounds[(int)EUnitStates.Attacking] = Refs.StatsRef.SndAttack;
			sounds[(int)EUnitStates.Hit] = Refs.StatsRef.SndHit;
			sounds[(int)EUnitStates.Dead] = Refs.StatsRef.SndDead;
			statsOld = Refs.StatsRef;
		}
	}

	public void PlaySound(EUnitStates state)
	{
		// The spawn sound plays only for bosses.
		if (state == EUnitStates.Spawning && !Refs.IsBoss)
			return;
		var index = (int)state;
		// Null or empty names are skipped.
		if (!string.IsNullOrEmpty(sounds[index]))
			MasterAudio.PlaySound(sounds[index]);
	}
}
