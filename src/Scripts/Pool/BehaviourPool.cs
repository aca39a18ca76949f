/*
 * Pools instances of a prefab component. Reserve instantiates inactive copies under the holder
 * onto a free stack. Get pops one into the used list, optionally activates it and reparents it.
 * Recycle and RecycleAll deactivate items and return them to the free stack. Items receive
 * OnCreated once, OnPooled on every return and OnUnpooled on every Get. The constructor reserves
 * nothing, so the count starts at zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BehaviourPool<T> where T : MonoBehaviour, IPoolable {
	public T PrefabRef;
	public Transform PooledRef;
	public Transform ActiveRef;
	public int Grow;

	private List<T> m_objectsUsed;
	private Stack<T> m_objectsFree;
	/// <summary>
	/// The target total from the last Reserve call, not a live count of objects.
	/// </summary>
	private int countOld;

	public BehaviourPool(
		T prefab,
		Transform holder,
		int capacity = 20)
	{
        PrefabRef = prefab;
		PooledRef = holder;
		m_objectsUsed = new List<T>(capacity);
		m_objectsFree = new Stack<T>(capacity);
	}

	public List<T> Used {
		get { return m_objectsUsed; }
	}

	public void Reserve(int count) {
		if (count > countOld) {
			int amount = count - countOld;
			for (int i = 0; i < amount; i++) {
				GameObject newChunk = GameObject.Instantiate(PrefabRef.gameObject);
				newChunk.transform.SetParent(PooledRef, false);
				newChunk.SetActive(false);
				T comp = newChunk.GetComponent (typeof (T)) as T;
				comp.OnCreated();
				comp.OnPooled();
				m_objectsFree.Push(comp);
			}
		}
		else if (count < countOld) {
			int amount = m_objectsFree.Count - count;
			for (int i = 0; i < amount; i++) {
				GameObject.Destroy(m_objectsFree.Pop().gameObject);
			}
		}
		countOld = count;
	}

	public void RecycleAll() {
		for (int i = 0; i < m_objectsUsed.Count; i++) {
			T item = m_objectsUsed[i];
			m_objectsFree.Push(item);
			item.gameObject.SetActive(false);
			item.OnPooled();

			if (PooledRef != null) {
				if (item.transform.parent != PooledRef) {
					item.transform.SetParent(PooledRef, false);
				}
			}
		}
		m_objectsUsed.Clear();
	}

	public void Recycle(T poolable) {
		// Remove is a linear search that does nothing when the item is absent, while the push
		// always happens.
		m_objectsUsed.Remove(poolable);
		m_objectsFree.Push(poolable);

		if (PooledRef != null) {
			if (poolable.transform.parent != PooledRef) {
				poolable.transform.SetParent(PooledRef, false);
			}
		}

		poolable.gameObject.SetActive(false);
		poolable.OnPooled();
	}

	public T Get(bool activate) {
		// An empty pool grows by Grow: countOld 20 with Grow 5 reserves 25, creating 5 new items.
		// With Grow 0 and nothing free, Pop throws InvalidOperationException.
		if (!AnyFree && Grow > 0) {
            Reserve(countOld + Grow);
        }

		T item = m_objectsFree.Pop();
		m_objectsUsed.Add(item);

		if (activate) {
            item.gameObject.SetActive(true);
        }

		if (ActiveRef != null) {
			item.transform.SetParent(ActiveRef, false);
		}

		item.OnUnpooled();
		return item;
	}

	public bool AnyFree {
		get { return m_objectsFree.Count > 0; }
	}
}
