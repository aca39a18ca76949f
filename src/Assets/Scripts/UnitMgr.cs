using UnityEngine;

/// The units' pool: spawns a wave's units on their rails and knows who is still on the field.
public class UnitMgr : PoolBehaviour<UnitMgr, UnitPoolable>, IGlobal
{
    public float SpeedFriendly = 1f;
    public float SpeedEnemy = 1f;
    // how much faster the dwarves run once the aliens are gone
    public float SpeedRunRun = 3f;

    [SerializeField]
    private EnergyBar BossBarRef;

    public bool Inited { get; set; }

    public UnitRefs Spawn(WaveUnit unit)
    {
        var poolable = pool.Get(false);
        var refs = poolable.Refs;
        refs.StatsRef = unit.Stats;
        refs.IsMiniBoss = unit.IsMiniBoss;
        refs.IsMegaBoss = unit.IsMegaBoss;
        refs.DamagableRef.BonusHp = unit.BonusHp;
        refs.RailRef.Rail = unit.Rail;

        var screen = GlobalBehaviour<ScreenHelper>.Instance;
        var rail = GlobalBehaviour<RailsMgr>.Instance.Rails[unit.Rail];
        float x = unit.Prespawned
            ? Random.Range(screen.EdgeLeft + 1f, screen.EdgeLeft + screen.PlayfieldWidth / 2f)
            : screen.EdgeLeft - 1f;
        refs.tr.position = new Vector3(x, rail.Position, 0f);
        refs.SpriteRef.sortingLayerID = rail.SortingLayer;
        refs.ShadowRef.SetSprite(GlobalBehaviour<LevelMgr>.Instance.Theme.Shadow);

        if (ActiveHolder != null)
        {
            poolable.transform.SetParent(ActiveHolder, false);
        }
        poolable.gameObject.SetActive(true);
        poolable.OnSpawned();

        if (unit.Modded && unit.Stats.StatusType != null && unit.Stats.StatusType.Type != null)
        {
            GlobalBehaviour<StatusEffectMetaMgr>.Instance.GetAndAddPool(unit.Stats.StatusType.Type).Spawn(refs);
        }
        return refs;
    }

    public bool EnemiesDead()
    {
        for (int i = 0; i < pool.Used.Count; i++)
        {
            var refs = pool.Used[i].Refs;
            if (refs.IsAlien && !refs.DamagableRef.IsDead)
            {
                return false;
            }
        }
        return true;
    }

    public UnitRefs GetFriendly()
    {
        for (int i = 0; i < pool.Used.Count; i++)
        {
            var refs = pool.Used[i].Refs;
            if (refs.IsFriendly && !refs.DamagableRef.IsDead)
            {
                return refs;
            }
        }
        return null;
    }

    public void RunFriendliesRun()
    {
        for (int i = 0; i < pool.Used.Count; i++)
        {
            var refs = pool.Used[i].Refs;
            if (refs.IsFriendly && !refs.DamagableRef.IsDead)
            {
                refs.MoveRef.SpeedMultiplier = SpeedRunRun;
                refs.MoveRef.SetVelocity();
            }
        }
    }

    public void BossHpVisible()
    {
        BossBarRef.gameObject.SetActive(true);
        BossBarRef.ValueF = 1f;
    }

    public void BossHpChanged(float hpPercent)
    {
        BossBarRef.ValueF = Mathf.Clamp01(hpPercent);
        if (hpPercent <= 0f)
        {
            BossBarRef.gameObject.SetActive(false);
        }
    }
}
