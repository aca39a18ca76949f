using UnityEngine;

public class FxGuiX2 : FxGui {

    public RectTransform Rect {
        get { return transform as RectTransform; }
    }
}
