using UnityEngine;

// A comic bubble over a unit's head; keeps its place relative to its owner.
public class FxGuiComicBubble : FxGui {

    Transform owner;
    Vector3 offset;

    public Transform Owner {
        set {
            owner = value;
            offset = transform.position - value.position;
        }
    }

    public override void OnPooled() {
        base.OnPooled();
        owner = null;
    }

    void LateUpdate() {
        if (owner != null) {
            transform.position = owner.position + offset;
        }
    }
}
