using UnityEngine;

/// <summary>
/// The pool of one kind of StatusEffect.
/// </summary>
public class StatusEffectMgr : PoolBehaviour<StatusEffectMgr, StatusEffect>, IGlobal
{
    public bool Inited { get; set; }

    public StatusEffect Spawn(UnitRefs unit)
    {
        StatusEffect effect = pool.Get(true);
        effect.Apply(unit);
        return effect;
    }
}
