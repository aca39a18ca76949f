// Stand-in for DOTween's shortcut extensions and its Sprite, UI and TextMesh Pro modules (Demigiant, Unity asset): the DO... calls the game makes.
using TMPro;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.localPosition.x;
                return e =>
                {
                    var p = target.localPosition;
                    p.x = Snap(from + (endValue - from) * e, snapping);
                    target.localPosition = p;
                };
            });
        }

        // Rotates to the world euler angles along the shortest way on each axis.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                var from = target.eulerAngles;
                var delta = new Vector3(Mathf.DeltaAngle(from.x, endValue.x), Mathf.DeltaAngle(from.y, endValue.y), Mathf.DeltaAngle(from.z, endValue.z));
                return e => target.eulerAngles = from + delta * e;
            });
        }

        internal static float Snap(float v, bool snapping)
        {
            return snapping ? Mathf.Round(v) : v;
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.anchoredPosition.x;
                return e =>
                {
                    var p = target.anchoredPosition;
                    p.x = ShortcutExtensions.Snap(from + (endValue - from) * e, snapping);
                    target.anchoredPosition = p;
                };
            });
        }
    }

    public static class DOTweenModuleSprite
    {
        // Blendable: adds its change (taken when called) to the current colour, so several colour tweens can run at once.
        public static Tweener DOBlendableColor(this SpriteRenderer target, Color endValue, float duration)
        {
            var change = endValue - target.color;
            return new Tweener(target, duration, () =>
            {
                var applied = new Color(0f, 0f, 0f, 0f);
                return e =>
                {
                    var now = change * e;
                    target.color = target.color + (now - applied);
                    applied = now;
                };
            });
        }
    }

    public static class ShortcutExtensionsTMPText
    {
        public static Tweener DOFade(this TMP_Text target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.color.a;
                return e =>
                {
                    var c = target.color;
                    c.a = from + (endValue - from) * e;
                    target.color = c;
                };
            });
        }
    }
}
