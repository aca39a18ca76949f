/*
 * Casts the blizzard spell. It reads the active profile's blizzard level, looks up the damage and
 * slow values for that level, and spawns a blizzard effect at the target position from a pool.
 */
using UnityEngine;
using DG.Tweening;

public class SpellCastBlizzard : SpellCastBase {
    private SpellEffectMgr poolEffect;

    public override void Cast (Vector3 pos, float power)
	{
        base.Cast(pos, power);

        int lvl = GlobalBehaviour<ProfileLoader>.Instance.Active.SpellLevels[SpellBook.BlizzardId].Value;
        SkillsData data = GlobalBehaviour<ProfileLoader>.Instance.SkillDataRef;
        float damage = data.GetValue(SkillsData.ESkill.BlizzardDamage, lvl);
        float slow = data.GetValue(SkillsData.ESkill.BlizzardStat, lvl);

        // The pool is fetched on the first cast and then cached. GetAndAddPool builds it if it
        // does not exist yet.
        if (poolEffect == null) {
            poolEffect = GlobalBehaviour<SpellEffectMetaMgr>.Instance.GetAndAddPool<SpellBlizzard>();
        }
        poolEffect.Spawn(pos, damage, slow);
    }
}
