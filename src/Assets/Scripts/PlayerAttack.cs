using UnityEngine;

/// The mages' shooting: the current mage shoots what is marked.
public class PlayerAttack : GlobalBehaviour<PlayerAttack>, IGlobal
{
	// what swipes and pointers hit
	public LayerMask LayerShoot = 1 << Layers.Shoot;

	[SerializeField]
	int mageId;

	public event GameEvent<int> OnMageIdChanged;

	public bool Inited { get; set; }

	public int MageId
	{
		get { return mageId; }
		set
		{
			mageId = value;
			if (OnMageIdChanged != null) OnMageIdChanged(mageId);
		}
	}

	void Awake()
	{
		InitInstance();
	}

	// tell the heroes the current mage once they have all started
	void Update()
	{
		MageId = mageId;
		enabled = false;
	}

	public void Attack(Targetable target)
	{
		GlobalBehaviour<BulletMgr>.Instance.Spawn(target, mageId, target is UnitTarget);
	}
}
