using UnityEngine;

// A fireball falling from above the screen; on landing it explodes, damaging the aliens within Radius.
public class SpellFireballFalling : SpellEffect {
	public float Speed = 20f;

	private Vector3 from;
	private Vector3 to;
	private float time;
	private float duration;
	private bool moving;

	public void Move(Vector3 from, Vector3 to)
	{
		this.from = from;
		this.to = to;
		transform.position = from;
		time = 0f;
		duration = Vector3.Distance(from, to) / Speed;
		moving = true;
	}

	public override void OnPooled()
	{
		base.OnPooled();
		moving = false;
	}

	private void Update()
	{
		if (!moving)
			return;
		time += Time.deltaTime;
		transform.position = Vector3.Lerp(from, to, duration > 0f ? time / duration : 1f);
		if (time >= duration) {
			moving = false;
			Explode();
		}
	}

	private void Explode()
	{
		foreach (Collider2D col in FindAliens()) {
			IDamagable dmgble = col.GetComponent<IDamagable>();
			if (dmgble != null)
				dmgble.ApplyDamage(damage, EDamageSource.Explosion);
		}
		FxMetaMgr.Instance.GetAndAddPool<FxExplosion>().Spawn(to);
		PoolMe();
	}
}
