using UnityEngine;

public class HpBarMgr : PoolBehaviour<HpBarMgr, HpBar>, IGlobal {

    public bool Inited { get; set; }

    public HpBar Spawn(Transform owner, float offset, int hp) {
        HpBar bar = pool.Get(false);
        bar.Set(owner, offset, hp);
        return bar;
    }
}
