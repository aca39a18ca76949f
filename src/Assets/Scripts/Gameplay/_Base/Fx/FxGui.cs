// A GUI effect: finds its pool in FxGuiMetaMgr instead of FxMetaMgr.
public class FxGui : FxSpriteAnim {

    public override void OnCreated() {
        mgr = FxGuiMetaMgr.Instance.GetPool(GetType());
    }
}
