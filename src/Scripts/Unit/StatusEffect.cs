using UnityEngine;

/// <summary>
/// A pooled effect on a unit, kept in its UnitStatus and ticked by it every frame.
/// It ends after its duration (0 = until removed).
/// </summary>
public abstract class StatusEffect : MonoBehaviour, IPoolable
{
    [SerializeField]
    protected float duration = 1f;

    protected UnitRefs unit;
    protected float time;
    private StatusEffectMgr mgr;

    public virtual void OnCreated()
    {
        mgr = StatusEffectMetaMgr.Instance.GetPool(GetType());
    }

    public virtual void OnPooled()
    {
        unit = null;
    }

    public virtual void OnUnpooled()
    {
        time = 0f;
    }

    /// <summary>
    /// Puts the effect on the unit.
    /// </summary>
    public virtual void Apply(UnitRefs target)
    {
        unit = target;
        transform.SetParent(target.transform, false);
        transform.localPosition = Vector3.zero;
        target.StatusRef.Add(this);
    }

    /// <summary>
    /// One frame, clock being the unit's time scale.
    /// </summary>
    public virtual void Tick(float clock)
    {
        time += Time.deltaTime * clock;
        if (duration > 0f && time >= duration)
        {
            Remove();
        }
    }

    public virtual void Remove()
    {
        unit.StatusRef.Remove(this);
        mgr.Recycle(this);
    }
}
