/*
 * Pools plain objects created with new T(). It follows the same used-list and free-stack flow and
 * lifecycle callbacks as BehaviourPool, but without GameObjects, parenting or activation. Get
 * grows the pool by Grow, which defaults to 10, when nothing is free.
 */
using System.Collections.Generic;

public class PlainPool<T> where T : IPoolable, new()
{
	private List<T> m_objectsUsed;
	private Stack<T> m_objectsFree;
	private int countOld;
	public int Grow = 10;

	public PlainPool(int capacity = 20)
	{
		this.m_objectsUsed = new List<T>(capacity);
		this.m_objectsFree = new Stack<T>(capacity);
	}

	public List<T> Used
	{
		get
		{
			return this.m_objectsUsed;
		}
	}

	public void Reserve(int count)
	{
		if (count > this.countOld)
		{
			int num = count - this.countOld;
			for (int i = 0; i < num; i++)
			{
				T t =  new T();
				t.OnCreated();
				t.OnPooled();
				this.m_objectsFree.Push(t);
			}
		}
		// A lower count is only recorded; nothing is released.
		this.countOld = count;
	}

	public void Recycle(T poolable)
	{
		this.m_objectsUsed.Remove(poolable);
		this.m_objectsFree.Push(poolable);
		poolable.OnPooled();
	}

	public T Get()
	{
		if (!this.AnyFree && this.Grow > 0)
		{
			this.Reserve(this.countOld + this.Grow);
		}
		T t = this.m_objectsFree.Pop();
		this.m_objectsUsed.Add(t);
		t.OnUnpooled();
		return t;
	}

	public bool AnyFree
	{
		get
		{
			return this.m_objectsFree.Count > 0;
		}
	}
}
