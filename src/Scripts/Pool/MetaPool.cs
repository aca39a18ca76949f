/*
 * Singleton registry of per-type pools. Subclasses register a prefab with an initial size and grow
 * step for each poolable type, and GetAndAddPool builds the pool on the first request. Each pool
 * is a new child GameObject whose TPool component is configured from that registration and
 * initialized directly. InitSelf creates both dictionaries, so nothing can be registered or looked
 * up before it runs. Keys are exact Types, so a subclass of a registered type needs its own
 * registration.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MetaPool<TMeta, TPool, TPoolable> : GlobalBehaviour<TMeta>, IGlobal where TMeta : MetaPool<TMeta, TPool, TPoolable> where TPool : PoolBehaviour<TPool, TPoolable>, IGlobal where TPoolable : MonoBehaviour, IPoolable
{
	/// <summary>
	/// Pools that have been built, keyed by poolable type.
	/// </summary>
	private Dictionary<Type, TPool> pools;
	[SerializeField]
	protected Transform ActiveHolder;
	[SerializeField]
	protected int InitialNum = 1;
	[SerializeField]
	protected int Grow = 1;
	/// <summary>
	/// Registrations keyed by type, filled by RegisterPrefab and read when a pool is first built.
	/// </summary>
	private Dictionary<Type, MetaPoolEntry<TPoolable>> poolSetups;

	public bool Inited
	{
		get;
		set;
	}

	protected void Awake()
	{
		this.InitInstance();
	}

	protected override void InitSelf()
	{
		base.InitSelf();
		this.pools = new Dictionary<Type, TPool>();
		this.poolSetups = new Dictionary<Type, MetaPoolEntry<TPoolable>>();
	}

	public bool PoolExists<T>()
	{
		return this.PoolExists(typeof(T));
	}

	public bool PoolExists(Type poolableType)
	{
		return this.pools.ContainsKey(poolableType);
	}

	private void AddPool<T>(TPoolable prefab, int initial, int grow) where T : TPoolable
	{
		this.AddPool(typeof(T), prefab, initial, grow);
	}

	public void AddPool(Type poolableType, TPoolable prefab, int initial, int grow)
	{
		// Adding a type twice only logs an error, and the existing pool is kept.
		if (this.pools.ContainsKey(poolableType))
		{
			UnityEngine.Debug.LogErrorFormat("MetaPool<{0}, {1}> already contains key {2}", new object[]
			{
				typeof(TPool).Name,
				typeof(TPoolable).Name,
				poolableType.Name
			});
		}
		else
		{
			string name = string.Format("Pool{0}", poolableType.Name);
			GameObject gameObject = new GameObject(name);
			gameObject.transform.SetParent(base.transform, false);
			TPool tPool = gameObject.AddComponent<TPool>();
			// With InitGlobal false, the pool's Awake skips InitInstance. ForceInitSelf below does
			// the setup once these fields are assigned, because InitSelf reads Prefab, PoolHolder,
			// MaxObjects and Grow.
			tPool.InitGlobal = false;
			tPool.PoolHolder = tPool.transform;
			// Active items go under the shared ActiveHolder if it is set, otherwise under the
			// pool's own object.
			tPool.ActiveHolder = this.ActiveHolder != null ? this.ActiveHolder : tPool.transform;
			tPool.Prefab = prefab;
			tPool.MaxObjects = initial;
			tPool.Grow = grow;
			this.pools.Add(poolableType, tPool);
			tPool.ForceInitSelf();
		}
	}

	private void RemovePool<T>() where T : TPoolable
	{
		this.RemovePool(typeof(T));
	}

	private void RemovePool(Type poolableType)
	{
		if (!this.pools.ContainsKey(poolableType))
		{
			UnityEngine.Debug.LogErrorFormat("MetaPool<{0}, {1}> does not contain key {2}", new object[]
			{
				typeof(TPool).Name,
				typeof(TPoolable).Name,
				poolableType.Name
			});
		}
		else
		{
			TPool pool = this.GetPool(poolableType);
			UnityEngine.Object.Destroy(pool);
			this.pools.Remove(poolableType);
		}
	}

	public TPool GetPool(Type poolableType)
	{
		if (!this.pools.ContainsKey(poolableType))
		{
			UnityEngine.Debug.LogErrorFormat("MetaPool<{0}, {1}> does not contain key {2}", new object[]
			{
				typeof(TPool).Name,
				typeof(TPoolable).Name,
				poolableType.Name
			});
			// For an unknown type, the error is logged and null is returned.
			return null;
		}
		return this.pools[poolableType];
	}

	public TPool GetAndAddPool<T>() where T : TPoolable
	{
		return this.GetAndAddPool(typeof(T));
	}

	public void Prealocate<T>() where T : TPoolable
	{
		this.Prealocate(typeof(T));
	}

	public void Prealocate(Type poolableType)
	{
		// Builds the pool ahead of its first use and discards the result.
		this.GetAndAddPool(poolableType);
	}

	public TPool GetAndAddPool(Type poolableType)
	{
		if (!this.PoolExists(poolableType))
		{
			// For an unregistered type, GetPrefab logs an error and returns null, so reading
			// prefab.Prefab throws NullReferenceException.
			MetaPoolEntry<TPoolable> prefab = this.GetPrefab(poolableType);
			this.AddPool(poolableType, prefab.Prefab, prefab.Initial, prefab.Grow);
		}
		return this.GetPool(poolableType);
	}

	protected MetaPoolEntry<TPoolable> GetPrefab(Type poolableType)
	{
		if (!this.poolSetups.ContainsKey(poolableType))
		{
			UnityEngine.Debug.LogErrorFormat("MetaPool<{0}>: Prefab not registered for type {1}", new object[]
			{
				typeof(TPoolable),
				poolableType
			});
			return null;
		}
		return this.poolSetups[poolableType];
	}

	protected void RegisterPrefab<T>(T Prefab, int initial, int grow) where T : TPoolable
	{
		// Dictionary.Add throws ArgumentException if the same type is registered twice.
		this.poolSetups.Add(typeof(T), new MetaPoolEntry<TPoolable>(Prefab, initial, grow));
	}
}
public class MetaPoolEntry<TPrefab> where TPrefab : MonoBehaviour, IPoolable
{
	public TPrefab Prefab;
	/// <summary>
	/// The -1 defaults are always overwritten by the only constructor.
	/// </summary>
	public int Initial = -1;
	public int Grow = -1;

	public MetaPoolEntry(TPrefab prefab, int init, int grow)
	{
		this.Prefab = prefab;
		this.Initial = init;
		this.Grow = grow;
	}
}
