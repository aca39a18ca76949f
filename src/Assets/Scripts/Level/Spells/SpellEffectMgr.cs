using UnityEngine;

// The pool of one kind of SpellEffect.
public class SpellEffectMgr : PoolBehaviour<SpellEffectMgr, SpellEffect>, IGlobal {
	public bool Inited { get; set; }

	public SpellEffect Spawn(Vector3 pos, float damage, float stat)
	{
		SpellEffect effect = pool.Get(true);
		effect.transform.position = pos;
		effect.OnSpawned(damage, stat);
		return effect;
	}
}
