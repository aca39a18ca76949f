/*
 * Runs a unit through the object pool's lifecycle. OnCreated builds the state machine once per
 * instance. OnPooled clears per-life state such as statuses, rotations, time scales and boss
 * health-bar handlers. OnUnpooled leaves the Dead state and releases the health bar. OnSpawned
 * reconfigures every component from StatsRef and the boss flags, then starts the unit moving.
 */
using UnityEngine;

public class UnitPoolable : MonoBehaviour, IPoolable
{
	public UnitRefs Refs;
	public bool OnBattlefield;

	public void PoolMe()
	{
		// Unmark repeats until no marks remain, so a target marked several times is fully cleared
		// before recycling.
		if (Refs.TargetRef != null)
			while (Refs.TargetRef.IsMarked)
				Refs.TargetRef.Unmark();
		GlobalBehaviour<UnitMgr>.Instance.Recycle(this);
	}

	public void OnCreated()
	{
		Refs.StateMachineRef.InitStates();
	}
	public void OnPooled()
	{
		// Destroy all created status effects
		Refs.StatusRef.RemoveAll();
		Refs.StatusRef.Clear();

		Refs.tr.rotation = Quaternion.identity;
		Refs.ShadowRef.RenderTr.rotation = Quaternion.identity;

		Refs.TouchRef.ResetState();

		OnBattlefield = false;
		Refs.DeadRef.DontAutoPool = false;

		// All three time scales go back to 1 so the next spawn starts at normal speed.
		Refs.CtrlRef.TimescaleBase = 1f;
		Refs.CtrlRef.TimescaleFreeze = 1f;
		Refs.CtrlRef.TimeScaleKnock = 1f;

		if (Refs.IsBoss)
		{
			// Handlers are attached only for mega bosses but removed for any boss; removing a
			// handler that was never added does nothing in C#.
			Refs.DamagableRef.HpBarVisible -= GlobalBehaviour<UnitMgr>.Instance.BossHpVisible;
			Refs.DamagableRef.HpBarOverride -= GlobalBehaviour<UnitMgr>.Instance.BossHpChanged;
		}
	}
	public void OnUnpooled()
	{
		Refs.StateMachineRef.ExitState(EUnitStates.Dead);
		Refs.DamagableRef.PoolBar();
		OnBattlefield = true;
	}
	public void OnSpawned()
	{
		// Setup special componenets
		Refs.AnimRef.enabled = true;
		Refs.AnimRef.runtimeAnimatorController = Refs.StatsRef.AnimCtrl;
		gameObject.layer = Refs.StatsRef.Layer;
		// Bosses on the Enemy layer move to the Boss layer; IsAlien still counts them.
		if (Refs.IsBoss && gameObject.layer == Layers.Enemy)
			gameObject.layer = Layers.Boss;
		Refs.ColliderRef.enabled = true;
		// The tap collider follows IsAlien, which reads the layer set just above.
		Refs.ColliderTapRef.enabled = Refs.IsAlien;
		Refs.ColliderTapRef.offset = Refs.StatsRef.TapOffset;
		Refs.ColliderTapRef.radius = Refs.StatsRef.TapRadius;
		Refs.TargetRef.Offset = Refs.StatsRef.OffsetBullets;
		// HealthMax is set before the health bar is fetched and includes BonusHp.
		Refs.DamagableRef.HealthMax = Refs.StatsRef.Health + Refs.DamagableRef.BonusHp;
		Refs.HeadRef.localPosition = Refs.StatsRef.OffsetHp;

		if (Refs.IsMegaBoss)
		{
			Refs.DamagableRef.HpBarVisible += GlobalBehaviour<UnitMgr>.Instance.BossHpVisible;
			Refs.DamagableRef.HpBarOverride += GlobalBehaviour<UnitMgr>.Instance.BossHpChanged;
		}
		Refs.DamagableRef.GetHpBar(Refs.HeadRef);

		Refs.CtrlRef.ResetState();

		Refs.TargetRef.ResetState();

		Refs.SoundRef.InitSounds();
		Refs.AnimRef.speed = 1;

		Refs.SpriteRef.color = Color.white;
		Refs.SpriteRef.transform.localRotation = Quaternion.identity;

		// Init Parameters
		if (Refs.IsMiniBoss)
			transform.localScale = new Vector3(2, 2, 1);
		else if (Refs.IsMegaBoss)
			transform.localScale = new Vector3(3, 3, 1);
		else
			transform.localScale = Vector3.one;
		// Endurance is set last, after the boss flags and stats for this spawn are in place.
		Refs.DamagableRef.ResetState();

		Refs.CtrlRef.StartMoving();
		Refs.SoundRef.PlaySound(EUnitStates.Idle);
	}
}
