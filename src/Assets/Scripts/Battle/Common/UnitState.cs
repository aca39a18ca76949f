/*
 * Base for a unit's states: OnInit caches an animator parameter hash, the Force methods toggle the
 * animator, and OnEnter, OnExit and OnUpdate hold the logic.
 */
using UnityEngine;

public abstract class UnitState : MonoBehaviour
{
	[SerializeField] protected UnitRefs Refs;
	protected int hashParam = -1;
	public abstract void OnInit();
	public abstract void ForceEnter();
	public abstract void ForceExit();
	public abstract void OnEnter();
	public abstract void OnExit();
	public abstract void OnUpdate();

	protected void Start()
	{
	}
}
