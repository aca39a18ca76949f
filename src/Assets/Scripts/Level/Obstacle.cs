using UnityEngine;

/// A barrier or a dynamite on the playfield: aliens stop at it and break it; a dynamite blows up when it breaks.
public class Obstacle : Damagable
{
    [SerializeField]
    private SpriteRenderer SpriteRef;
    [SerializeField]
    private BoxCollider2D ColliderRef;
    [SerializeField]
    private Targetable TargetRef;
    [SerializeField]
    private float ExplosionRadius = 1.5f;
    [SerializeField]
    private float ExplosionDamage = 5f;
    [SerializeField]
    private LayerMask ExplosionMask = (1 << Layers.Enemy) | (1 << Layers.Boss) | (1 << Layers.Friendly);

    private Sprite spriteDestroyed;
    private bool isDynamite;

    public void Setup(Sprite normal, Sprite destroyed, bool dynamite, float hp)
    {
        SpriteRef.sprite = normal;
        spriteDestroyed = destroyed;
        isDynamite = dynamite;
        ColliderRef.enabled = true;
        gameObject.layer = Layers.Obstacle;
        TargetRef.ResetState();
        HealthMax = hp;
        GetHpBar();
    }

    public override void Die()
    {
        base.Die();
        SpriteRef.sprite = spriteDestroyed;
        ColliderRef.enabled = false;
        TargetRef.IsDead = true;
        if (isDynamite)
        {
            Explode();
        }
    }

    private void Explode()
    {
        GlobalBehaviour<FxMetaMgr>.Instance.GetAndAddPool<FxExplosion>().Spawn(transform.position);
        var hits = Physics2D.OverlapCircleAll(transform.position, ExplosionRadius, ExplosionMask);
        for (int i = 0; i < hits.Length; i++)
        {
            var damagable = hits[i].GetComponent<IDamagable>();
            if (damagable != null)
            {
                damagable.ApplyDamage(ExplosionDamage, EDamageSource.Explosion);
            }
        }
    }
}
