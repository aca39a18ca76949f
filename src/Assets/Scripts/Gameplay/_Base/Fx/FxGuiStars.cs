using UnityEngine;

public class FxGuiStars : FxSpriteAnim {

    public override void OnCreated() {
        mgr = FxGuiMetaMgr.Instance.GetPool(GetType());
    }
}
