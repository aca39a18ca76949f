using UnityEngine;

/// <summary>
/// A pooled bullet spawner. On the first profile activation it caches each mage's damage and crit
/// rate from the profile's attack levels. Each Spawn places a pooled bullet at that mage's gun and
/// scales its damage by spell power 3. It decides a crit through a per-mage accumulator, aims the
/// bullet, raises OnShoot and counts the shot. Spawn needs that cache filled first.
/// </summary>
public class BulletMgr : PoolBehaviour<BulletMgr, Bullet>, IGlobal 
{
    public Transform[] GunRefs;

    private Profile profile;
    private SkillsData data;

    private float[] bulletDamages;
    private float[] bulletCritRates;
    private float[] bulletCritCounters;

    public event GameEvent OnShoot;

    public bool Inited { get; set; }

    #region override
    protected override void InitSelf()
    {
        base.InitSelf();
        
        GlobalBehaviour<ProfileLoader>.Instance.OnActiveChanged += Profile_OnActiveChanged;
    }

     void Profile_OnActiveChanged()
    {
        // The null check and the unsubscribe below keep the cached values from the first active
        // profile only.
        if (profile == null)
        {
            profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
            data = GlobalBehaviour<ProfileLoader>.Instance.SkillDataRef;

            bulletDamages = new float[SpellBook.Count];
            bulletCritRates = new float[SpellBook.Count];
            bulletCritCounters = new float[SpellBook.Count];

            for (int i = 0; i < SpellBook.Count; i++)
            {
                bulletDamages[i] = data.GetValue(SkillsData.GetAttackDamageId(i), profile.BasicAttackLevels[i].Value);
                bulletCritRates[i] = data.GetValue(SkillsData.GetAttackCritId(i), profile.BasicAttackLevels[i].Value);
                // Random starting counters stagger the crits between mages.
                bulletCritCounters[i] = Random.Range(0.0f, 0.9f);
            }
        }

        GlobalBehaviour<ProfileLoader>.Instance.OnActiveChanged -= Profile_OnActiveChanged;
    }
    #endregion

    public void StopAll()
    {
        for (int i = 0; i < pool.Used.Count; i++)
        {
            pool.Used[i].Stop();
        }
    }

    public Bullet Spawn(Targetable target, int mageId, bool blood)
    {
        var bullet = pool.Get(true);

        var spellsMgr = GlobalBehaviour<PlayerSpells>.Instance;

        var dmgByTerrainFactor = spellsMgr.SpellPowers[3];
        var isCrit = false;
        // Crits are deterministic after the start: the rate is added on each shot, and reaching 1
        // gives a crit and subtracts 1. For example, rate 0.25 from 0.5 gives 0.75, then 1.0
        // (crit, back to 0), so a crit lands every fourth shot after that.
        bulletCritCounters[mageId] += bulletCritRates[mageId];
        if (bulletCritCounters[mageId] >= 1)
        {
            bulletCritCounters[mageId]-= 1;
            isCrit = true;
        }
        bullet.transform.position = GunRefs[mageId].position;
        bullet.Damage = dmgByTerrainFactor * bulletDamages[mageId];
        // The crit damage is always three times the base damage, whether or not this shot is a
        // crit.
        bullet.CritDmg = bullet.Damage * 3;
        bullet.IsCritical = isCrit;
        bullet.MoveTo(target);
        bullet.MageId = mageId;
        bullet.SpawnBlood = blood;
        bullet.OnSpawned();

        if (OnShoot != null) OnShoot();

        GlobalBehaviour<PlayerScore>.Instance.BulletsShot++;

        return bullet;
    }
}
