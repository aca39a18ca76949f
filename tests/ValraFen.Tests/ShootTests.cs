using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShootTests : LevelTest
{
    private static UnitRefs Alien(float x)
    {
        UnitRefs alien = UnitMgr.Instance.Spawn(new WaveUnit { Stats = Resources.Load<UnitStats>("Units/Brute"), Rail = 3 });
        alien.tr.position = alien.tr.position.WithX(x);
        return alien;
    }

    private static void Swipe(params float[] xy)
    {
        string At(int i) => string.Format(CultureInfo.InvariantCulture, "0 {0} {1}", xy[i], xy[i + 1]);
        Host.Execute("touch down " + At(0));
        for (int i = 2; i < xy.Length; i += 2)
        {
            Host.Execute("touch drag " + At(i));
        }
        Host.Execute("touch up " + At(xy.Length - 2));
    }

    [Fact]
    public void AnAlienThrownByAnExplosionIsDeadInItsFlightAndNotShot()
    {
        Play(0);
        UnitRefs alien = Alien(0f);
        alien.DamagableRef.ApplyDamage(50f, EDamageSource.Explosion);
        EngineLoop.Step();
        Assert.Equal(EUnitStates.Dead, alien.StateMachineRef.StateCurrent);
        float x = alien.TouchRef.transform.position.x;
        Swipe(x, 4f, x, -4.6f);
        EngineLoop.Run(1f);
        Assert.Equal(0, PlayerScore.Instance.BulletsShot);
    }

    // The first shot at a crit rate under 0.1 never crits (the counter starts under 0.9).
    [Fact]
    public void ASwipeShootsEachAlienOnceByTheProfilesAttackDamage()
    {
        Profile profile = new Profile(0);
        profile.BasicAttackLevels[0].Value = 2;
        profile.Save();
        Play(0);
        UnitRefs alien = Alien(0f);
        float hp = alien.DamagableRef.Health;

        // back and forth across it in one gesture, then across empty ground
        Swipe(0.1f, -1f, 0.1f, -4.6f, 0.2f, -1f);
        Swipe(4f, 0f, 4f, -0.5f);
        EngineLoop.Run(1f);
        Assert.Equal(1, PlayerScore.Instance.BulletsShot);
        float damage = 1.4f * (1f - alien.StatsRef.Endurance);
        Assert.Equal(hp - damage, alien.DamagableRef.Health, 4);

        Swipe(0.7f, -1f, 0.7f, -4.6f);
        EngineLoop.Run(1f);
        Assert.Equal(2, PlayerScore.Instance.BulletsShot);
        Assert.True(alien.DamagableRef.Health < hp - damage);
    }

    [Fact]
    public void CritsComeAtTheCountersRate()
    {
        Profile profile = new Profile(0);
        profile.BasicAttackLevels[0].Value = 9;
        profile.Save();
        Play(0);
        FakeTarget target = FakeTargetMgr.Instance.Spawn(Vector3.zero);
        Bullet[] shots = Enumerable.Range(0, 10).Select(i => BulletMgr.Instance.Spawn(target, 0, false)).ToArray();
        Assert.Equal(3, shots.Count(b => b.IsCritical));
        Assert.All(shots, b => Assert.Equal(b.IsCritical ? 10.5f : 3.5f, b.IsCritical ? b.CritDmg : b.Damage));

        FxMgr crits = FxMetaMgr.Instance.GetAndAddPool<FxCrit>();
        int most = 0;
        for (int i = 0; i < 90; i++)
        {
            EngineLoop.Step();
            most = Mathf.Max(most, crits.UsedCount);
        }
        Assert.Equal(3, most);
        Assert.Equal(0, crits.UsedCount);
    }

    [Fact]
    public void AShotFakeTargetPassesTheSwipeToWhatLiesUnderIt()
    {
        Play(0);
        UnitRefs alien = Alien(0f);
        float hp = alien.DamagableRef.Health;
        FakeTargetShootMgr.Instance.Spawn(alien.TouchRef.transform.position + (Vector3)alien.ColliderTapRef.offset);
        EngineLoop.Run(2f);
        Assert.Equal(2, PlayerScore.Instance.BulletsShot);
        Assert.True(alien.DamagableRef.Health < hp);
        Assert.Equal(0, FakeTargetShootMgr.Instance.UsedCount);
    }
}
