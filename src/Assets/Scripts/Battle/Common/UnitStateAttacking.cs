/*
 * Attacking state: raises the Attack animator flag unless a shooting status is active, and fixes
 * the damage when the state is entered. Attack damages whatever is colliding on the unit's right,
 * returns the unit to moving once nothing blocks it, and plays the attack sound.
 */
using UnityEngine;

public class UnitStateAttacking : UnitState
{
	private float damageEffective;
	public override void OnInit()
	{
		hashParam = Animator.StringToHash("Attack");
	}
	public override void ForceEnter()
	{
		if (Refs.StatusRef.Contains<StatusShooting>())
			return;

		Refs.AnimRef.SetBool(hashParam, true);
	}
	public override void ForceExit()
	{
		Refs.AnimRef.SetBool(hashParam, false);
	}
	public override void OnEnter()
	{
		// Boss tiers multiply stats damage, so 10 becomes 20 for a mini boss and 30 for a mega
		// boss.
		damageEffective = Refs.StatsRef.Damage;
		if (Refs.IsMiniBoss)
			damageEffective *= 2;
		if (Refs.IsMegaBoss)
			damageEffective *= 3;
	}
	public override void OnExit()
	{
	}
	public override void OnUpdate()
	{
	}
	public void Attack()
	{
		if (Refs.CollisionsRef.IsCollidingRight((int)Refs.StatsRef.MaskAttack))
		{
			var go = Refs.CollisionsRef.GetHit();
			var dmgble = go.GetComponent<IDamagable>();
			// A missing damagable logs an error and returns early, skipping the resume check and
			// the sound.
			if (dmgble == null)
			{
				Debug.LogError("Damagable not attached", go);
				return;
			}

			dmgble.ApplyDamage(damageEffective, EDamageSource.UnitAttack);
		}

		// Collision is checked again after the hit, because the target may no longer be there; the
		// unit then resumes walking.
		if (!Refs.CollisionsRef.IsCollidingRight((int)Refs.StatsRef.MaskAttack))
		{
			Refs.CtrlRef.StopAttacking();
			Refs.CtrlRef.StartMoving();
		}

		Refs.SoundRef.PlaySound(EUnitStates.Attacking);
	}
}
