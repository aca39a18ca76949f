using UnityEngine;

// Blizzard: damages the aliens in its area and slows them (a StatusStun) by stat (0..1) for Duration.
public class SpellBlizzard : SpellEffect {
	public float Duration = 3f;

	private float time;

	public override void OnSpawned(float damage, float stat)
	{
		base.OnSpawned(damage, stat);
		time = 0f;
		StatusEffectMgr stuns = StatusEffectMetaMgr.Instance.GetAndAddPool<StatusStun>();
		foreach (Collider2D col in FindAliens()) {
			UnitRefs unit = col.GetComponent<UnitRefs>();
			if (unit == null)
				continue;
			unit.DamagableRef.ApplyDamage(damage, EDamageSource.Spell);
			if (!unit.DamagableRef.IsDead) {
				var stun = stuns.Spawn(unit) as StatusStun;
				stun.Set(1f - Mathf.Clamp01(stat), Duration);
			}
		}
	}

	private void Update()
	{
		time += Time.deltaTime;
		if (time >= Duration)
			PoolMe();
	}
}
