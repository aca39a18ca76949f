using UnityEngine;

/// <summary>
/// Slows (timescale 0: stops) the unit for a while, through its TimescaleFreeze.
/// Its duration runs in plain time, whatever the unit's own time scale.
/// </summary>
public class StatusStun : StatusEffect, IUnitMod
{
    [SerializeField]
    private float timescale;
    private float durationDefault;

    public override void OnCreated()
    {
        base.OnCreated();
        durationDefault = duration;
    }

    public override void OnUnpooled()
    {
        base.OnUnpooled();
        duration = durationDefault;
    }

    public override void Apply(UnitRefs target)
    {
        base.Apply(target);
        target.CtrlRef.TimescaleFreeze = timescale;
    }

    public void Set(float timescaleNew, float durationNew)
    {
        duration = durationNew;
        unit.CtrlRef.TimescaleFreeze = timescaleNew;
    }

    public override void Tick(float clock)
    {
        base.Tick(1f);
    }

    public override void Remove()
    {
        UnitRefs target = unit;
        base.Remove();
        if (!target.StatusRef.IsStunned)
        {
            target.CtrlRef.TimescaleFreeze = 1f;
        }
    }
}
