using UnityEngine;

/// Drives a unit through its states (the animator's parameters) and its walk along its rail.
public class UnitController : MonoBehaviour
{
	[SerializeField] private UnitRefs Refs;
	[SerializeField] private UnitExploded ExplodedRef;
	// how far past the right edge a unit leaves the field
	[SerializeField] private float LeaveMargin = 0.5f;

	public float TimescaleBase = 1f;
	public float TimescaleFreeze = 1f;
	public float TimeScaleKnock = 1f;
	public float TimescaleEffective => TimescaleBase * TimescaleFreeze * TimeScaleKnock;

	private bool moving;
	private bool attacking;
	private bool dead;

	public void ResetState()
	{
		moving = false;
		attacking = false;
		dead = false;
		ExplodedRef.enabled = false;
		Refs.BodyRef.velocity = Vector2.zero;
	}

	public void StartMoving()
	{
		if (dead)
			return;
		moving = true;
		Refs.StateMachineRef.EnterState(EUnitStates.Walking);
	}

	public void StopMoving()
	{
		moving = false;
		Refs.StateMachineRef.ExitState(EUnitStates.Walking);
		Refs.BodyRef.velocity = Vector2.zero;
	}

	public void StopAttacking()
	{
		attacking = false;
		Refs.StateMachineRef.ExitState(EUnitStates.Attacking);
	}

	public void Hit()
	{
		Refs.StateMachineRef.EnterState(EUnitStates.Hit);
	}

	public void Die()
	{
		dead = true;
		ExplodedRef.enabled = false;
		Refs.StateMachineRef.EnterState(EUnitStates.Dead);
	}

	// dead while it flies (the flight stops its animator): pooled when the flight ends
	public void FlyExploded(float damage)
	{
		Die();
		Refs.AnimRef.Play(Refs.StateMachineRef.GetHash(EUnitStates.Dead));
		ExplodedRef.StartMoving(damage);
	}

	private void Update()
	{
		// the dead too: the Dead state stops its animation during a flight
		Refs.AnimRef.speed = TimescaleEffective;
		if (dead || !Refs.PoolableRef.OnBattlefield)
			return;

		Refs.MoveRef.SetVelocity();

		var stats = Refs.StatsRef;
		var collisions = Refs.CollisionsRef;
		if (moving && collisions.IsCollidingRight(stats.MaskStop))
			StopMoving();

		if (!moving && !attacking)
		{
			if (stats.Attacks && collisions.IsCollidingRight(stats.MaskAttack))
			{
				attacking = true;
				Refs.StateMachineRef.EnterState(EUnitStates.Attacking);
			}
			else if (!collisions.IsCollidingRight(stats.MaskStop))
			{
				StartMoving();
			}
		}

		// leaving the field on the right: a dwarf is saved, an alien past the fallen base loses the level
		if (Refs.tr.position.x > GlobalBehaviour<ScreenHelper>.Instance.EdgeRight + LeaveMargin)
		{
			if (Refs.IsFriendly)
				GlobalBehaviour<PlayerScore>.Instance.SurvivorSaved();
			else
				GlobalBehaviour<PlayerState>.Instance.LevelLost();
			Refs.PoolableRef.PoolMe();
		}
	}
}
