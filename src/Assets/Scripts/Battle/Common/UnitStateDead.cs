/*
 * Dead state: on entry it stops the unit, plays the death sound, pushes the unit back in depth and
 * onto the dead sorting and physics layers, and marks its target dead. OnUpdate returns the unit
 * to the pool when the death animation ends, unless DontAutoPool holds it, as a flight does.
 */
using UnityEngine;

public class UnitStateDead : UnitState
{
	[SortingLayersPopup]
	[SerializeField] private int SpriteLayerDead = -1;
	public bool DontAutoPool;
	public override void OnInit()
	{
		hashParam = Animator.StringToHash("Dead");
	}
	public override void ForceEnter()
	{
		Refs.AnimRef.SetBool(hashParam, true);
	}
	public override void ForceExit()
	{
		Refs.AnimRef.SetBool(hashParam, false);
		// ForceExit also runs OnExit so the target and pooling flags are reset when the state is
		// left by force.
		OnExit();
	}
	public override void OnEnter()
	{
		Refs.CtrlRef.StopMoving();
		Refs.SoundRef.PlaySound(EUnitStates.Dead);


		Refs.CtrlRef.TimescaleBase = 1;
		// Depth 1 places the corpse behind units that stay at z = 0.
		transform.position = transform.position.WithZ(1);
		Refs.SpriteRef.sortingLayerID = SpriteLayerDead;
		gameObject.layer = Layers.Dead;

		Refs.TargetRef.IsDead = true;
	}
	public override void OnExit()
	{
		Refs.TargetRef.IsDead = false;
		DontAutoPool = false;
	}
	public override void OnUpdate()
	{
		// While pooling is blocked the animator is frozen; otherwise normalizedTime reaching 1
		// means the base layer's animation has played through once.
		if (DontAutoPool)
			Refs.AnimRef.speed = 0f;
		else if (Refs.AnimRef.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
			Refs.PoolableRef.PoolMe();
	}
}
