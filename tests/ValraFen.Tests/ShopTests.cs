using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ShopTests : EngineTest
{
    private readonly ScreenMgrMenu mgr;
    private readonly Profile profile;

    public ShopTests()
    {
        LevelMgr.LevelLastPlayed = -1;
        Host.RegisterScenes();
        SceneManager.LoadScene(Scenes.MainMenu);
        EngineLoop.Run(1f);
        this.mgr = ScreenMgrMenu.Instance;
        this.profile = ProfileLoader.Instance.Active;
        this.profile.SpellsUnlocked[0].Value = true;
        this.profile.LevelUnlocked.Value = 4;
        this.profile.StoryShown.Value = 4;
        this.profile.Gold.Value = 1000;
        Host.Click(Host.Find("Canvas/ScrTitle/Tap"));
    }

    private void Click(string path)
    {
        Host.Click(Host.Find("Canvas/" + path));
    }

    [Fact]
    public void FireUpgradeTakesItsCostElseMoreGoldShowsItsInfoOnce()
    {
        this.Click("Overlays/Shop");
        this.Click("ScrShop/UpgradeSpell/Button");
        this.Click("ScrConfirmSpell/Upgrade/Button");
        Assert.Equal(1, this.profile.SpellLevels[0].Value);
        Assert.Equal(950, this.profile.Gold.Value);
        Assert.True(this.mgr.IsOnTop(this.mgr.ScrShop));

        this.profile.Gold.Value = 99;
        for (int i = 0; i < 2; i++)
        {
            this.Click("ScrShop/UpgradeSpell/Button");
            this.Click("ScrConfirmSpell/Upgrade/Button");
            EngineLoop.Run(0.5f);
            Assert.True(this.mgr.IsOnTop(i == 0 ? this.mgr.ScrMoreGoldInfo : this.mgr.ScrMoreGold));
            if (i == 0)
            {
                this.Click("ScrMoreGoldInfo/Close");
            }
            this.Click("ScrMoreGold/Next");
            Assert.True(this.mgr.IsOnTop(this.mgr.ScrConfirmSpell));
            Host.Execute("back");
        }
        Assert.Equal(1, this.profile.SpellLevels[0].Value);
        Assert.Equal(99, this.profile.Gold.Value);
    }

    [Fact]
    public void ShieldUpgradeInDefenseTakesItsCost()
    {
        this.Click("Overlays/Defense");
        this.Click("ScrDefense/UpgradeShield/Button");
        this.Click("ScrConfirmSkill/Upgrade/Button");
        Assert.Equal(1, this.profile.ShieldLevel.Value);
        Assert.Equal(900, this.profile.Gold.Value);
    }

    [Fact]
    public void UpgradesChangeNothingAtLevelMaxOrWhenLocked()
    {
        this.profile.Gold.Value = 5000;
        this.profile.BasicAttackLevels[0].Value = SpellBook.LvlMax - 1;
        this.mgr.ScrConfirmAttack.SpellId = 0;
        this.mgr.Push(this.mgr.ScrConfirmAttack);
        this.Click("ScrConfirmAttack/Upgrade/Button");
        this.mgr.ScrConfirmSpell.SpellId = SpellBook.BlizzardId;
        this.mgr.Push(this.mgr.ScrConfirmSpell);
        this.Click("ScrConfirmSpell/Upgrade/Button");

        Assert.True(this.mgr.IsOnTop(this.mgr.ScrLevelSelect));
        Assert.Equal(SpellBook.LvlMax - 1, this.profile.BasicAttackLevels[0].Value);
        Assert.Equal(0, this.profile.SpellLevels[SpellBook.BlizzardId].Value);
        Assert.Equal(5000, this.profile.Gold.Value);
    }

    [Fact]
    public void ChargeCostsItsPriceElseOpensMoreGold()
    {
        this.Click("Overlays/Shop");
        this.profile.Gold.Value = 15;
        this.Click("ScrShop/Tab0/BuyCharge");
        this.Click("ScrShop/Tab0/BuyCharge");
        Assert.Equal(1, this.profile.SpellCharges[0].Value);
        Assert.Equal(5, this.profile.Gold.Value);
        Assert.True(this.mgr.IsOnTop(this.mgr.ScrMoreGold));
    }
}
