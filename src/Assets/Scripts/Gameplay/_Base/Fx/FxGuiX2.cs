using UnityEngine;

public class FxGuiX2 : FxSpriteAnim {

    public RectTransform Rect {
        get { return transform as RectTransform; }
    }

    public override void OnCreated() {
        mgr = FxGuiMetaMgr.Instance.GetPool(GetType());
    }
}
