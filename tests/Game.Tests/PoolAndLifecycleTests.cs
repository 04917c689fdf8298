/*
 * Tests the object pool and coroutine timing through the Frames test host. Each fact registers a
 * scene whose builder creates the components, loads it, then steps simulated time and checks which
 * objects are active. The constructor resets Frames first, so scenes and objects from an earlier
 * fact do not leak into the next.
 */
using UnityEngine;
using Xunit;

public class PoolAndLifecycleTests
{
    public PoolAndLifecycleTests()
    {
        // xUnit builds a new instance for every fact, so this reset runs before each one.
        Frames.Reset();
    }

    [Fact]
    public void PoolSpawnsReusesAndHides()
    {
        GameObject prefab = null;
        Pool pool = null;
        // The builder fills the captured locals, which stay null until LoadScene runs it.
        Frames.RegisterScene("PoolScene", () =>
        {
            prefab = new GameObject("Bullet");
            prefab.SetActive(false);
            pool = Frames.Create("ObjectPool", null, typeof(Pool)).GetComponent<Pool>();
            // Only one object is pre-spawned, but two are spawned below, so the pool has to grow
            // past that count.
            pool.targets.Add(new Pool.Target { Obj = prefab, preSpawnNum = 1 });
        });
        Frames.LoadScene("PoolScene");
        Frames.Advance();

        GameObject a = pool.SetSpawn(prefab, new Vector3(1, 2, 3));
        GameObject b = pool.SetSpawn(prefab, Vector3.zero);
        Assert.True(a.activeSelf && b.activeSelf);
        Assert.NotSame(a, b);
        Assert.Equal(new Vector3(1, 2, 3), a.transform.position);

        Pool.SetRecycleOrDestroy(a);
        Assert.False(a.activeSelf);
        // The recycled object is handed back, not a new one.
        Assert.Same(a, pool.SetSpawn(prefab, Vector3.one));

        pool.SetHideAll();
        Assert.False(a.activeSelf || b.activeSelf);
        // Unity carries out Destroy at the end of a frame, so after Advance, a != null (Unity's
        // equality) shows the object was kept.
        Frames.Advance();
        Assert.True(a != null, "a hidden pool object is kept, not destroyed");
    }

    [Fact]
    public void CoroutinesFollowTimeAndStopWithTheirObject()
    {
        DealyHideOrShow blink = null;
        GameObject control = null;
        Frames.RegisterScene("BlinkScene", () =>
        {
            blink = Frames.Create("Blink", null, typeof(DealyHideOrShow)).GetComponent<DealyHideOrShow>();
            control = blink.ControlObj;
            blink.showTm = 1f;
            blink.hideTm = 0.5f;
            blink.ShowNum = 3;
        });
        Frames.LoadScene("BlinkScene");
        Assert.NotNull(control);

        // Traced: at 0.9 s the control is still shown; at 1.1 s, past showTm 1, it is hidden; at
        // 1.6 s, past hideTm 0.5 more, it shows again.
        Frames.Run(0.9f);
        Assert.True(control.activeSelf);
        Frames.Run(0.2f);
        Assert.False(control.activeSelf);
        Frames.Run(0.5f);
        Assert.True(control.activeSelf);

        blink.gameObject.SetActive(false);
        // At that timing a hide would fall at about 2.6 s, inside these 3 s, so the control
        // staying active means the coroutine no longer runs.
        Frames.Run(3f);
        Assert.True(control.activeSelf, "a deactivated object's coroutines stop");
        Assert.Empty(Frames.Exceptions);
    }
}
