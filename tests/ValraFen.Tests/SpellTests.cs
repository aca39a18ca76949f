using UnityEngine;
using Xunit;

public class SpellTests : LevelTest
{
    private static void PlayWithSpell(int slot, int charges)
    {
        Profile profile = new Profile(0);
        profile.SpellsUnlocked[slot].Value = true;
        profile.SpellCharges[slot].Value = charges;
        profile.Save();
        Play(0);
    }

    private static UnitRefs Spawn(string stats, int rail, float x)
    {
        UnitRefs unit = UnitMgr.Instance.Spawn(new WaveUnit { Stats = Resources.Load<UnitStats>("Units/" + stats), Rail = rail });
        unit.tr.position = unit.tr.position.WithX(x);
        return unit;
    }

    [Fact]
    public void AFireballCastWithTheButtonDamagesTheAliensUnderItTakesAChargeAndCoolsTheHeroDown()
    {
        PlayWithSpell(SpellBook.FireballId, 3);
        UnitRefs brute = Spawn("Brute", 3, 0f);
        Hero hero = Host.Find("Hero0").GetComponent<Hero>();

        Host.Execute("click Canvas/Hud/Spell0");
        Host.Execute("touch down 0 0 -3.8");
        Host.Execute("touch up 0 0 -3.8");
        Assert.Equal(2, ProfileLoader.Instance.Active.SpellCharges[0].Value);
        Assert.True(hero.IsOnCooldown);
        Assert.False(PlayerSpells.Instance.IsCasting);

        EngineLoop.Run(1f);
        // FireballDamage at level 0 is 3, an explosion: the brute's endurance 0.3 takes off half of its share
        float hits = (6f - brute.DamagableRef.Health) / (3f * 0.85f);
        Assert.InRange(hits, 0.99f, 3.01f);
        Assert.Equal(Mathf.Round(hits), hits, 3);

        EngineLoop.Run(10f);
        Assert.False(hero.IsOnCooldown);
    }

    [Fact]
    public void ASlotIsLockedWithoutChargesOrWhileTheSpellIsLocked()
    {
        PlayWithSpell(SpellBook.FireballId, 0);
        PlayerSpells spells = PlayerSpells.Instance;
        ProfileLoader.Instance.Active.SpellCharges[SpellBook.BlizzardId].Value = 5;
        Assert.True(spells.IsLockedSlot(SpellBook.FireballId));
        Assert.True(spells.IsLockedSlot(SpellBook.BlizzardId));

        Host.Execute("click Canvas/Hud/Spell0");
        Assert.False(spells.IsCasting);
        Assert.False(spells.Cast(SpellBook.FireballId, Vector3.zero));
        Assert.Equal(0, ProfileLoader.Instance.Active.SpellCharges[0].Value);
        Assert.True(Host.Find("Hero0").GetComponent<Hero>().IsOnCooldown);
    }

    [Fact]
    public void ABlizzardCastWithTwoFingersSlowsTheAliensInItsArea()
    {
        PlayWithSpell(SpellBook.BlizzardId, 1);
        UnitRefs inside = Spawn("Alien", 3, -3f);
        UnitRefs outside = Spawn("Alien", 0, -3f);

        // one finger stays, the other comes closer: the blizzard lands between them
        Host.Execute("touch down 0 -3.5 -3.5");
        Host.Execute("touch down 1 -1 -3.5");
        Host.Execute("touch drag 1 -2.5 -3.5");
        Host.Execute("touch up 0 -3.5 -3.5");
        Host.Execute("touch up 1 -2.5 -3.5");
        EngineLoop.Run(0.5f);

        // BlizzardDamage 0.5 and BlizzardStat 0.3 at level 0: the aliens walk at 70% for 3 s
        Assert.Equal(2.5f, inside.DamagableRef.Health, 4);
        Assert.Equal(0.7f, inside.CtrlRef.TimescaleFreeze, 4);
        Assert.Equal(0.8f * 0.7f, inside.BodyRef.velocity.x, 3);
        Assert.Equal(0.8f, outside.BodyRef.velocity.x, 3);
        EngineLoop.Run(3f);
        Assert.Equal(1f, inside.CtrlRef.TimescaleFreeze);
    }

    [Fact]
    public void AChargeBoughtInTheHudFreesTheMageElseMoreGoldOpensAndContinues()
    {
        Profile saved = new Profile(0);
        saved.Gold.Value = 15;
        saved.SpellsUnlocked[SpellBook.FireballId].Value = true;
        saved.Save();
        Play(0);
        ScreenMgrGame mgr = ScreenMgrGame.Instance;
        Hero hero = Host.Find("Hero0").GetComponent<Hero>();
        Assert.True(hero.IsOnCooldown);

        Host.Click(Host.Find("Canvas/Hud/Buy0"));
        EngineLoop.Run(10f);
        Assert.False(hero.IsOnCooldown);

        Host.Click(Host.Find("Canvas/Hud/Buy0"));
        Assert.True(mgr.IsOnTop(mgr.ScrMoreGold));

        Host.Click(Host.Find("Canvas/ScrMoreGold/Next"));
        Assert.False(mgr.IsOpened(mgr.ScrMoreGold));
    }
}
