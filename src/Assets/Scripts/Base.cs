/*
 * Places one collider box per rail at the screen's right edge and points each box's damage
 * redirect at one shared damage receiver. When the base is hit, it flashes the bubble sprite and
 * fades the sprite's alpha to the remaining health fraction. It can also switch off every box at
 * once.
 */
using UnityEngine;
using DG.Tweening;

public class Base : MonoBehaviour
{
    [SerializeField]
    private Color HitColor = Color.red;
    [SerializeField]
    private BoxCollider2D[] Boxes;
    [SerializeField]
    private DamagableRedirect[] BoxesDamagable;
    [SerializeField]
    private BaseDamagable DamagableRef;
    [SerializeField]
    private SpriteRenderer BubbleRef;
    [SerializeField]
    private UiGlow BarGlowRef;
    [SerializeField]
    private GameObject hitGlowRef;

    private float hpCur = 1f;
    private Tweener tweenHit;
    private Tweener tweenHp;

    private void Start()
    {
        var left = GlobalBehaviour<ScreenHelper>.Instance.EdgeRight;
        for (int i = 0; i < Boxes.Length; i++)
        {
            BoxesDamagable[i].TargetRef = DamagableRef;
            Boxes[i].transform.position = new Vector3(left, GlobalBehaviour<RailsMgr>.Instance.Rails[i].Position, 0);
            // Each box's height is set to the rail height, so box i covers exactly rail i.
            Boxes[i].transform.localScale = Boxes[i].transform.localScale.WithY(GlobalBehaviour<RailsMgr>.Instance.RailH);
        }
    }

    public void Hit(float hp)
    {
        // Passing true completes the running flash so its colour change ends cleanly before the
        // new one starts. The health fade is killed where it stands, and the new fade continues
        // from that point.
        if (tweenHit != null) tweenHit.Kill(true);
        if (tweenHp != null) tweenHp.Kill(false);

        hpCur = hp;

        tweenHit = BubbleRef.DOBlendableColor(HitColor, 0.1f).SetLoops(2, LoopType.Yoyo).OnComplete(() => { tweenHit = null; });
        // Both tweens are blendable and run together on the sprite colour, so the flash is layered
        // over the fade. For example, hp 0.4 fades the sprite toward white at alpha 0.4.
        tweenHp = BubbleRef.DOBlendableColor(Color.white.WithAlpha(hpCur), 0.3f).SetEase(Ease.InOutCubic).OnComplete(() => { tweenHp = null; });

        BarGlowRef.enabled = true;
        hitGlowRef.SetActive(true);
    }

    public void DisableBoxes()
    {
        for (int i = 0; i < Boxes.Length; i++)
        {
            Boxes[i].enabled = false;
        }
    }
}
