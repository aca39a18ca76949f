using UnityEngine;

public class FxGuiProgressGlow : FxSpriteAnim {

    public override void OnCreated() {
        mgr = FxGuiMetaMgr.Instance.GetPool(GetType());
    }
}
