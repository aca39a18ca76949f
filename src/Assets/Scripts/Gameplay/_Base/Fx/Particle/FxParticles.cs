using UnityEngine;

// A particle burst: pools itself once its duration has passed.
public class FxParticles : Fx {

    [SerializeField]
    protected float duration = 1f;

    float time;

    public override void OnSpawned() {
        base.OnSpawned();
        time = 0f;
    }

    void Update() {
        time += Time.deltaTime;
        if (time >= duration) {
            PoolMe();
        }
    }
}
