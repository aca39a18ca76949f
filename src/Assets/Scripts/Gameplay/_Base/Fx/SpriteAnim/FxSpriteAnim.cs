using UnityEngine;

// A sprite animation played once: pools itself after its duration, or (duration 0)
// when its animator's state has played to the end.
public class FxSpriteAnim : Fx {

    [SerializeField]
    protected Animator animRef;
    [SerializeField]
    protected float duration;

    float time;

    public override void OnSpawned() {
        base.OnSpawned();
        time = 0f;
        if (animRef != null) {
            animRef.Play(animRef.GetCurrentAnimatorStateInfo(0).shortNameHash, 0, 0f);
        }
    }

    protected virtual void Update() {
        time += Time.deltaTime;
        bool ended = duration > 0f
            ? time >= duration
            : animRef == null || animRef.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f;
        if (ended) {
            PoolMe();
        }
    }
}
