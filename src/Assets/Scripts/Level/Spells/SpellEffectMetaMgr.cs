using UnityEngine;

// The pools of the spell effects, one SpellEffectMgr per kind.
public class SpellEffectMetaMgr : MetaPool<SpellEffectMetaMgr, SpellEffectMgr, SpellEffect> {
	[SerializeField]
	private SpellBlizzard blizzard;
	[SerializeField]
	private SpellFireballFalling fireball;
	[SerializeField]
	private SpellFireballFallingSmall fireballSmall;

	protected override void InitSelf()
	{
		base.InitSelf();
		RegisterPrefab(blizzard, InitialNum, Grow);
		RegisterPrefab(fireball, InitialNum, Grow);
		RegisterPrefab(fireballSmall, InitialNum, Grow);
	}
}
