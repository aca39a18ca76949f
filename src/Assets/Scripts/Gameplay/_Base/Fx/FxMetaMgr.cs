using UnityEngine;

// The pools of the gameplay effects, one FxMgr per Fx type.
public class FxMetaMgr : MetaPool<FxMetaMgr, FxMgr, Fx> {

    [SerializeField]
    FxBlood blood;
    [SerializeField]
    FxCrit crit;
    [SerializeField]
    FxBulletExplosion bulletExplosion;
    [SerializeField]
    FxExplosion explosion;
    [SerializeField]
    FxAlienRay alienRay;

    protected override void InitSelf() {
        base.InitSelf();
        RegisterPrefab(blood, InitialNum, Grow);
        RegisterPrefab(crit, InitialNum, Grow);
        RegisterPrefab(bulletExplosion, InitialNum, Grow);
        RegisterPrefab(explosion, InitialNum, Grow);
        RegisterPrefab(alienRay, InitialNum, Grow);
    }
}
