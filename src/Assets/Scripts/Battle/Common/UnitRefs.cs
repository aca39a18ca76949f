/*
 * Holds a unit's components and behaviours so each script reaches its siblings through one object,
 * and derives flags from position, boss flags and the GameObject layer. The layer-based flags
 * change as OnSpawned and the Dead state reassign the layer.
 */
using UnityEngine;

[SelectionBase]
public class UnitRefs : MonoBehaviour
{
	[MyReadOnly]
	///Assets - Components
	public UnitStats StatsRef;
	public Transform tr;
	public Animator AnimRef;
	public Rigidbody2D BodyRef;
	public BoxCollider2D ColliderRef;
	public CircleCollider2D ColliderTapRef;
	public SpriteRenderer SpriteRef;
	public RailedObject RailRef;
	public Transform HeadRef;
	///Scripts - Controllers
	public UnitController CtrlRef;
	public UnitStateMachine StateMachineRef;
	public UnitStateIdle IdleRef;
	public UnitStateWalking MoveRef;
	public UnitStateJumping JumpRef;
	public UnitStateDead DeadRef;
	public UnitStateHit HitRef;
	public UnitSounds SoundRef;
	public UnitCollisions CollisionsRef;
	public UnitPoolable PoolableRef;
	public UnitTarget TargetRef;
	public UnitDamagable DamagableRef;
	public UnitTouch TouchRef;
	public UnitStatus StatusRef;
	public UnitShadow ShadowRef;
	// Parameters
	public bool IsMiniBoss;
	public bool IsMegaBoss;
	/// <summary>
	/// OnScreenActive needs one more unit past the left edge: with EdgeLeft -8, x = -7.5 is on
	/// screen but not active.
	/// </summary>
	public bool OnScreen => tr.position.x >= GlobalBehaviour<ScreenHelper>.Instance.EdgeLeft;
	public bool OnScreenActive => tr.position.x >= GlobalBehaviour<ScreenHelper>.Instance.EdgeLeft + 1f;
	public bool IsBoss => IsMiniBoss || IsMegaBoss;
	public bool IsFriendly => gameObject.layer == Layers.Friendly;
	/// <summary>
	/// Bosses moved to the Boss layer still count as alien.
	/// </summary>
	public bool IsAlien => gameObject.layer == Layers.Enemy || gameObject.layer == Layers.Boss;
}
