using UnityEngine;

/// A mage's bullet: flies on a bezier curve to its target and damages it on arrival.
public class Bullet : MonoBehaviour, IPoolable
{
	[SerializeField]
	BezierMovement MoveRef;
	[SerializeField]
	float Speed = 2f;

	public float Damage;
	public float CritDmg;
	public bool IsCritical;
	public int MageId;
	public bool SpawnBlood;

	Targetable target;
	bool stopped;

	Vector3 TargetPos { get { return target.transform.position + target.Offset; } }

	public void OnCreated()
	{
		MoveRef.OnEnded += Arrived;
	}

	public void OnPooled()
	{
		MoveRef.enabled = false;
		target = null;
	}

	public void OnUnpooled()
	{
		stopped = false;
	}

	public void MoveTo(Targetable target)
	{
		this.target = target;
		MoveRef.ResetState();
		MoveRef.StartMoving(transform.position, TargetPos, Speed);
	}

	public void OnSpawned()
	{
	}

	public void Stop()
	{
		MoveRef.enabled = false;
		stopped = true;
	}

	void Update()
	{
		if (stopped)
			PoolMe();
		else if (target != null && !target.IsDead)
			MoveRef.TargetChanged(TargetPos);
	}

	void Arrived()
	{
		var pos = transform.position;
		if (target != null && !target.IsDead)
		{
			// a fake target takes no damage
			var damagable = target.GetComponent<IDamagable>();
			if (damagable != null)
				damagable.ApplyDamage(IsCritical ? CritDmg : Damage, EDamageSource.Bullet);
			if (SpawnBlood)
				Fx<FxBlood>(pos);
			if (IsCritical)
				Fx<FxCrit>(pos);
		}
		Fx<FxBulletExplosion>(pos);
		PoolMe();
	}

	void Fx<T>(Vector3 pos) where T : Fx
	{
		GlobalBehaviour<FxMetaMgr>.Instance.GetAndAddPool<T>().Spawn(pos);
	}

	void PoolMe()
	{
		GlobalBehaviour<BulletMgr>.Instance.Recycle(this);
	}
}
