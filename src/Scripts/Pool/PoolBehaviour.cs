/*
 * Component wrapper around a BehaviourPool. InitSelf builds the pool from the serialized prefab,
 * holder, size and grow step, then prefills it to MaxObjects. The other members forward to that
 * pool.
 */
using UnityEngine;

public class PoolBehaviour<TGlobal, TPoolable> : GlobalBehaviour<TGlobal> where TGlobal : MonoBehaviour, IGlobal where TPoolable : MonoBehaviour, IPoolable {
    public TPoolable Prefab;
	public Transform PoolHolder;
	public Transform ActiveHolder;
	public bool InitGlobal;
	public int MaxObjects = 10;
	public int Grow = 5;

	protected BehaviourPool<TPoolable> pool;

	public void Reserve(int count) {
		pool.Reserve(count);
    }

    public bool AnyFree {
		get { return pool.AnyFree; }
    }

    public int UsedCount {
		get { return pool.Used.Count; }
    }

    protected void Awake() {
		// Initializes itself as a global only when InitGlobal is set. MetaPool clears the flag and
		// calls ForceInitSelf instead.
		if (InitGlobal) InitInstance ();
    }

    public void Recycle(TPoolable poolable) {
		pool.Recycle(poolable);
    }

    public void ForceInitSelf() {
		InitSelf();
    }

    protected override void InitSelf() {
		base.InitSelf ();

		// With no prefab or holder, InitSelf logs and returns, leaving pool null, so the
		// forwarding members then throw NullReferenceException.
		if (Prefab == null) {
			Debug.LogError ("Prefab not set", this);
			return;
		}

		if (PoolHolder == null) {
			Debug.LogError ("Parent not set", this);
			return;
		}

		pool = new BehaviourPool<TPoolable>(Prefab, PoolHolder, MaxObjects);
		pool.Grow = Grow;
		pool.Reserve(MaxObjects);
    }
}
