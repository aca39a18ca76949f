using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class UnitTests : LevelTest
{
    private static UnitRefs Spawn(string stats, int rail, float x, bool miniBoss = false)
    {
        UnitStats unit = Resources.Load<UnitStats>("Units/" + stats);
        UnitRefs refs = UnitMgr.Instance.Spawn(new WaveUnit { Stats = unit, Rail = rail, IsMiniBoss = miniBoss, BonusHp = miniBoss ? unit.Health : 0f });
        refs.tr.position = refs.tr.position.WithX(x);
        return refs;
    }

    private static void RunUntil(System.Func<bool> done)
    {
        for (float end = Time.time + 20f; !done() && Time.time < end;)
        {
            EngineLoop.Step();
        }
    }

    [Fact]
    public void AnAlienOnAFreeRailDamagesTheBaseByItsStatsAndPastTheFallenBaseTheLevelIsLost()
    {
        Play(0);
        BaseDamagable hp = Object.FindObjectOfType<BaseDamagable>();
        Assert.Equal(5f, hp.HealthMax);
        Assert.Equal(1f, Host.Find("Canvas/Hud/BaseBar").GetComponent<EnergyBar>().ValueF);
        UnitRefs brute = Spawn("Brute", 3, 6f);

        RunUntil(() => hp.Health < hp.HealthMax);
        Assert.Equal(EUnitStates.Attacking, brute.StateMachineRef.StateCurrent);
        Assert.Equal(hp.HealthMax - brute.StatsRef.Damage, hp.Health);

        ScreenMgrGame screens = ScreenMgrGame.Instance;
        RunUntil(() => screens.IsOnTop(screens.ScrCompleted));
        Assert.True(hp.IsDead);
        Assert.False(((ScreenCompleted)screens.ScrCompleted).IsWon());
        Assert.False(PlayerState.Instance.InputAllowed);
    }

    [Fact]
    public void EnduranceSoftensHitsAndExplosionsThrowOnlyCommonAliens()
    {
        Play(0);
        UnitDamagable brute = Spawn("Brute", 2, 0f).DamagableRef;
        brute.ApplyDamage(1f, EDamageSource.Bullet);
        Assert.Equal(6f - 0.7f, brute.Health, 4);
        brute.ApplyDamage(1f, EDamageSource.Spell);
        Assert.Equal(6f - 0.7f - 0.85f, brute.Health, 4);
        brute.Heal();
        Assert.Equal(6f, brute.Health);

        UnitRefs boss = Spawn("Boss", 1, 0f, miniBoss: true);
        Assert.Equal(6f, boss.DamagableRef.HealthMax);
        boss.DamagableRef.ApplyDamage(2f, EDamageSource.Bullet);
        Assert.Equal(5f, boss.DamagableRef.Health);
        boss.DamagableRef.ApplyDamage(50f, EDamageSource.Explosion);
        Assert.False(boss.CtrlRef.GetComponent<UnitExploded>().enabled);

        brute.ApplyDamage(50f, EDamageSource.Explosion);
        Assert.True(brute.GetComponent<UnitExploded>().enabled);
        RunUntil(() => !brute.gameObject.activeSelf);
        Assert.False(brute.gameObject.activeSelf);
    }

    [Fact]
    public void ADwarfReachingSafetyIsSavedAndAnEndlessRunGoesOnToTheNextLevel()
    {
        Play(0);
        PlayerState.Instance.Endless = true;
        UnitRefs dwarf = Spawn("Dwarf", 0, 8f);
        RunUntil(() => PlayerScore.Instance.SurvivorsSaved > 0);
        Assert.Equal(1, PlayerScore.Instance.SurvivorsSaved);
        Assert.False(dwarf.gameObject.activeSelf);
        Assert.Equal("1/2", Host.Find("Canvas/Hud/Survivors/Label").GetComponent<TMPro.TMP_Text>().text);

        Level.WaveEnded();
        Level.Level = 1;
        Assert.Equal((1, 4), (PlayerScore.Instance.SurvivorsSaved, Level.FriendCount));
        Level.WaveEnded();
        Assert.NotNull(Host.Find("Canvas/Hud/Progress/Separators/Separator(Clone)").GetComponent<UnityEngine.UI.Image>().sprite);
    }

    [Fact]
    public void WavesSpawnTheirUnitsInOrderUntilTheProgressIsFull()
    {
        Play(0);
        LevelTheme theme = Level.Theme;
        var expected = new List<string>();
        UnitSequences sequences = ScriptableObject.CreateInstance<UnitSequences>();
        sequences.Create();
        for (int wave = 0; wave < Level.WavesCount; wave++)
        {
            expected.AddRange(new WaveGenerator(sequences).GenerateWave(theme, Level.LevelRef.Waves[wave], 0, wave)
                .Units.Select(u => u.Stats.name + u.Rail));
        }
        var spawned = new List<string>();
        var progress = new List<float>();
        Transform units = Host.Find("Units").transform;
        SequenceSpawner.Instance.OnProgress += p =>
        {
            progress.Add(p);
            UnitRefs last = units.GetChild(units.childCount - 1).GetComponent<UnitRefs>();
            spawned.Add(last.StatsRef.name + last.RailRef.Rail);
        };

        Level.Level = 0;
        RunUntil(() => progress.Count > 0 && progress.Last() >= 1f);
        Assert.Equal(expected, spawned);
        Assert.Equal(Enumerable.Range(1, 7).Select(i => i / 7f), progress);
    }
}
