using UnityEngine;

public class FxMgr : PoolBehaviour<FxMgr, Fx>, IGlobal {

    public bool Inited { get; set; }

    public Fx Spawn(Vector3 pos) {
        Fx fx = pool.Get(true);
        fx.transform.position = pos;
        fx.OnSpawned();
        return fx;
    }
}
