using UnityEngine;
using Xunit;

public class PoolTests : EngineTest
{
    private static GameObject Prefab<T>(Transform holder) where T : Component
    {
        GameObject prefab = new GameObject(typeof(T).Name);
        prefab.transform.SetParent(holder);
        prefab.AddComponent<T>();
        return prefab;
    }

    private static Transform PrefabHolder()
    {
        GameObject holder = new GameObject("Prefabs");
        holder.SetActive(false);
        return holder.transform;
    }

    [Fact]
    public void PoolHandsOutClonesAndTakesThemBack()
    {
        FakeTarget prefab = Prefab<FakeTarget>(PrefabHolder()).GetComponent<FakeTarget>();
        GameObject go = new GameObject("FakeTargetMgr");
        go.SetActive(false);
        FakeTargetMgr mgr = go.AddComponent<FakeTargetMgr>();
        mgr.Prefab = prefab;
        mgr.PoolHolder = go.transform;
        mgr.InitGlobal = true;
        mgr.MaxObjects = 1;
        mgr.Grow = 1;
        go.SetActive(true);

        FakeTarget first = FakeTargetMgr.Instance.Spawn(new Vector3(1, 2, 0));
        first.IsDead = true;
        FakeTarget second = FakeTargetMgr.Instance.Spawn(Vector3.zero);

        Assert.NotSame(prefab, first);
        Assert.NotSame(first, second);
        Assert.True(first.gameObject.activeInHierarchy);
        Assert.Equal(new Vector3(1, 2, 0), first.transform.position);
        Assert.Equal(2, mgr.UsedCount);

        mgr.Pool(first);
        Assert.False(first.gameObject.activeSelf);
        Assert.False(first.IsDead);
        Assert.Same(first, mgr.Spawn(Vector3.one));
        Assert.False(prefab.gameObject.activeInHierarchy);
    }
}
