/*
 * Reduces incoming damage by the unit's endurance, keeps health at or below its maximum, and makes
 * death either an exploded fly-off or a normal controller death. ResetState must run before damage
 * arrives so the endurance factor matches the unit's boss tier. ApplyDamage records whether a
 * lethal explosion hit a non-boss, and Die later reads that flag to pick its path.
 */
using UnityEngine;

public class UnitDamagable : Damagable
{
	[SerializeField] private UnitRefs Refs;
	public float BonusHp;
	private float endurance;
	private bool hasEndurance;
	private bool exploded;
	private float explodedDmg;

	public UnitRefs Unit { get { return Refs; } }

	public void ResetState()
	{
		// Boss tiers ignore the stats value: mega bosses get 0.9 and mini bosses 0.5.
		if (Refs.IsMegaBoss)
			endurance = 0.9f;
		else if (Refs.IsMiniBoss)
			endurance = 0.5f;
		else
			endurance = Refs.StatsRef.Endurance;
		hasEndurance = endurance > 0;
		exploded = false;
	}

	public override void Die()
	{
		base.Die();
		Refs.CtrlRef.StopMoving();
		Refs.CtrlRef.StopAttacking();
		if (exploded)
			Refs.CtrlRef.FlyExploded(explodedDmg);
		else
			Refs.CtrlRef.Die();
	}

	public void Heal()
	{
		if (Mathf.Approximately(Health, HealthMax))
			return;
		// Healing is negative damage, e.g. Health 30 and HealthMax 100 give -70; a negative amount
		// skips endurance and the clamp below stops any overshoot.
		var dmg = Health - HealthMax;
		ApplyDamage(dmg, EDamageSource.Heal);

		GlobalBehaviour<StatusEffectMetaMgr>.Instance.GetAndAddPool<StatusHeal>().Spawn(Refs);
	}

	public override void ApplyDamage(float dmg, EDamageSource source, bool overTime = false)
	{
		// Check for enemy endurance
		if (hasEndurance && dmg > 0)
		{
			// Spells and explosions lose only half the endurance: with endurance 0.5 they deal 75%
			// and other sources deal 50%.
			if (source == EDamageSource.Spell || source == EDamageSource.Explosion)
				dmg *= 1f - endurance / 2f;
			else
				dmg *= 1f - endurance;
		}

		// Checked before the base call lowers Health, so only the hit that will kill is recorded.
		if (!Refs.IsBoss && source == EDamageSource.Explosion && Health - dmg <= 0)
		{
			exploded = true;
			explodedDmg = dmg;
		}

		base.ApplyDamage(dmg, source, overTime);

		if (Health > HealthMax)
			Health = HealthMax;
	}
	protected override void Hit(float dmg, bool overTime)
	{
		base.Hit(dmg, overTime);
		// Over-time and non-positive damage, and damage to a dead unit, play no hit reaction.
		if (!IsDead && !overTime && dmg > 0)
			Refs.CtrlRef.Hit();
	}
}
