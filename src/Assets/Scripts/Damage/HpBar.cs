using UnityEngine;

// One bar of up to 10 hp over its owner; hpMin/hpMax are the share of the owner's health it shows.
// Hidden until the owner is first hit (Damagable.SetHpEnabled); after the owner died it lingers, then pools itself.
public class HpBar : MonoBehaviour, IPoolable {

    public float hpMin;
    public float hpMax;

    [SerializeField]
    Transform fillRef;
    [SerializeField]
    float deadTime = 0.5f;

    Transform owner;
    Vector3 offset;
    bool dead;
    float deadTimer;

    public bool IsDead {
        get { return dead; }
    }

    float fill;

    public void OnCreated() {
    }

    public void OnPooled() {
        owner = null;
    }

    public void OnUnpooled() {
        dead = false;
        deadTimer = 0f;
    }

    public void Set(Transform owner, float offset, int hp) {
        this.owner = owner;
        this.offset = new Vector3(0f, offset);
        transform.localScale = new Vector3(hp / 10f, 1f, 1f);
        SetNew(1f);
        LateUpdate();
    }

    // hp: this bar's share, <= 0 empty, >= 1 full.
    public void SetNew(float hp) {
        fill = Mathf.Clamp01(hp);
        if (fillRef != null) {
            fillRef.localScale = new Vector3(fill, 1f, 1f);
        }
    }

    public void OwnerDied() {
        dead = true;
        if (!gameObject.activeSelf) {
            PoolMe();
        }
    }

    public void PoolMe() {
        HpBarMgr.Instance.Recycle(this);
    }

    void Update() {
        if (dead) {
            deadTimer += Time.deltaTime;
            if (deadTimer >= deadTime) {
                PoolMe();
            }
        }
    }

    void LateUpdate() {
        if (owner != null) {
            transform.position = owner.position + offset;
        }
    }
}
