using UnityEngine;

// The pools of the GUI effects; their Fx find their pool here (they override OnCreated).
public class FxGuiMetaMgr : MetaPool<FxGuiMetaMgr, FxMgr, Fx> {

    [SerializeField]
    FxGuiComicBubble comicBubble;
    [SerializeField]
    FxGuiProgressGlow progressGlow;
    [SerializeField]
    FxGuiStars stars;
    [SerializeField]
    FxGuiX2 x2;

    protected override void InitSelf() {
        base.InitSelf();
        RegisterPrefab(comicBubble, InitialNum, Grow);
        RegisterPrefab(progressGlow, InitialNum, Grow);
        RegisterPrefab(stars, InitialNum, Grow);
        RegisterPrefab(x2, InitialNum, Grow);
    }
}
