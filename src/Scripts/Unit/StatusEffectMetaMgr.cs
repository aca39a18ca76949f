using UnityEngine;

/// <summary>
/// The pools of the status effects, one StatusEffectMgr per kind.
/// </summary>
public class StatusEffectMetaMgr : MetaPool<StatusEffectMetaMgr, StatusEffectMgr, StatusEffect>
{
    [SerializeField]
    private StatusStun stun;
    [SerializeField]
    private StatusHeal heal;
    [SerializeField]
    private StatusShooting shooting;

    protected override void InitSelf()
    {
        base.InitSelf();
        RegisterPrefab(stun, InitialNum, Grow);
        RegisterPrefab(heal, InitialNum, Grow);
        RegisterPrefab(shooting, InitialNum, Grow);
    }
}
