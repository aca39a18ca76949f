using System.Collections.Generic;
using UnityEngine;

// A pooled spell effect in the level, spawned with its damage and stat by its SpellEffectMgr.
public abstract class SpellEffect : MonoBehaviour, IPoolable {
	public float Radius = 1.5f;

	protected float damage;
	private SpellEffectMgr mgr;

	public virtual void OnCreated()
	{
		mgr = SpellEffectMetaMgr.Instance.GetPool(GetType());
	}

	public virtual void OnPooled()
	{
	}

	public virtual void OnUnpooled()
	{
	}

	public virtual void OnSpawned(float damage, float stat)
	{
		this.damage = damage;
	}

	public void PoolMe()
	{
		mgr.Recycle(this);
	}

	// The aliens' colliders within Radius of the effect, one per alien.
	protected List<Collider2D> FindAliens()
	{
		var found = new List<Collider2D>();
		int mask = (1 << Layers.Enemy) | (1 << Layers.Boss);
		foreach (Collider2D col in Physics2D.OverlapCircleAll(transform.position, Radius, mask)) {
			if (!found.Exists(other => other.gameObject == col.gameObject))
				found.Add(col);
		}
		return found;
	}
}
