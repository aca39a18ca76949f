/*
 * Sets shield health from the active profile's shield level, and drives an energy bar through the
 * health-bar hook. Each hit is forwarded to Base as a remaining-health fraction. On death, Base's
 * boxes are disabled.
 */
using EnergyBarToolkit;
using UnityEngine;

public class BaseDamagable : Damagable
{
    [SerializeField]
    private Base BaseRef;
    [SerializeField]
    private EnergyBar BarHp;
    [SerializeField]
    private RepeatedRendererUGUI BarRenderRef;

    private void Awake()
    {
        HpBarOverride += HpChanged;
    }

    private void Start()
    {
        GlobalBehaviour<ProfileLoader>.Instance.OnActiveChanged += Profile_OnActiveChanged;
    }


    /// <summary>
    /// Unsubscribes at the end, so this setup runs only on the first profile activation. The bar
    /// repeats one segment per health point rounded up, so HealthMax 4.2 gives 5 segments.
    /// GetHpBar(null) then pushes the new maximum to the bar.
    /// </summary>
    void Profile_OnActiveChanged()
    {
        var profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
        var skillsData = GlobalBehaviour<ProfileLoader>.Instance.SkillDataRef;

        var baseLevel = profile.ShieldLevel.Value;
        HealthMax = skillsData.GetValue(SkillsData.ESkill.ShieldHp, baseLevel);
        BarRenderRef.repeatCount = Mathf.CeilToInt(HealthMax);
        GetHpBar(null);

        GlobalBehaviour<ProfileLoader>.Instance.OnActiveChanged -= Profile_OnActiveChanged;
    }

    void HpChanged(float hpPercent)
    {
        // The value is clamped because the bar accepts only 0 to 1.
        BarHp.ValueF = Mathf.Clamp01(hpPercent);
    }

    override public void ApplyDamage(float dmg, EDamageSource source, bool overTime = false)
    {
        base.ApplyDamage(dmg, source, overTime);
    }

    protected override void Hit(float dmg, bool overTime)
    {
        base.Hit(dmg, overTime);
        // This runs after base.Hit, so the fraction reflects the state that base.Hit leaves.
        BaseRef.Hit(Health / HealthMax);
    }

    public override void Die()
    {
        // The boxes are switched off before the base death logic runs.
        BaseRef.DisableBoxes();
        base.Die();
    }
}
