/*
 * Casts the fireball spell. It reads the damage and the fireball count for the profile's level,
 * then a coroutine drops fireballs from above the screen toward the target. The first fireball
 * comes from a large pool and the rest from a small one. Both pools are fetched lazily and cached.
 */
using UnityEngine;
using System.Collections;

public class SpellCastFireball : SpellCastBase {
	private SpellEffectMgr poolEffect;
	private SpellEffectMgr poolEffectSmall;
	/// <summary>
	/// This single 0.1 s wait object is reused for every pause in the coroutine.
	/// </summary>
	private WaitForSeconds wait = new WaitForSeconds(0.1f);
	private Vector3 targetPos = Vector3.zero;

	public override void Cast (Vector3 pos, float power)
	{
		base.Cast(pos, power);

		// Stored in a field and read on each loop pass, so a new Cast while the coroutine runs
		// retargets the fireballs that have not yet spawned.
		this.targetPos = pos;
		int lvl = GlobalBehaviour<ProfileLoader>.Instance.Active.SpellLevels[SpellBook.FireballId].Value;
		var data = GlobalBehaviour<ProfileLoader>.Instance.SkillDataRef;
		float damage = data.GetValue(SkillsData.ESkill.FireballDamage, lvl);
		int num = (int)data.GetValue(SkillsData.ESkill.FireballStat, lvl);
		StartCoroutine(DelayedSpawn(damage, num));
	}

	private IEnumerator DelayedSpawn(float damage, int fireballNum)
	{
		int i = 0;
		while (i < fireballNum) {
			// The start x lies within ±5 units, from the x of a random point in the unit circle
			// times 5. The start y is 2 units above the top edge of the screen.
			var posStart = new Vector2() {
				x = UnityEngine.Random.insideUnitCircle.x * 5f,
				y = GlobalBehaviour<ScreenHelper>.Instance.EdgeTop + 2f
			};
			var posEnd = targetPos;

			if (this.poolEffect == null) {
				poolEffect = GlobalBehaviour<SpellEffectMetaMgr>.Instance.GetAndAddPool<SpellFireballFalling>();
            }

			if (this.poolEffectSmall == null) {
				poolEffectSmall = GlobalBehaviour<SpellEffectMetaMgr>.Instance.GetAndAddPool<SpellFireballFallingSmall>();
            }

			// The first fireball aims exactly at the target and gets an extra wait. Later ones
			// land within 1.6 units of it. With a count of 3, they spawn at 0 s, 0.2 s and 0.3 s.
			// A count of 0 spawns none.
			if (i == 0) {
                var falling = this.poolEffect.Spawn(posStart, damage, 0f) as SpellFireballFalling;
				falling.Move(posStart, posEnd);
				yield return wait;
			}
			else {
				posEnd += UnityEngine.Random.insideUnitSphere.WithZ(0f) * 1.6f;
				var falling = poolEffectSmall.Spawn(posStart, damage, 0f) as SpellFireballFallingSmall;
				falling.Move(posStart, posEnd);
            }

			yield return wait;

			++i;
		}

		yield return wait;
		yield break;
	}
}
