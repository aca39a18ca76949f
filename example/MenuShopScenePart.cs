using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The MainMenu scene's gold screens: reward, reward ad, shop, defense, their confirmations and more gold.
/// </summary>
public static class MenuShopScenePart
{
    public static void Add(ScreenMgrMenu mgr, Transform canvas)
    {
        ScreenMenuRewardAd ad = MainMenuScene.Screen<ScreenMenuRewardAd>("ScrRewardAd", canvas, false, false, "Ad playing");
        ScreenMenuDefense defense = MainMenuScene.Screen<ScreenMenuDefense>("ScrDefense", canvas, true, true, "Defense");
        ScreenMenuMoreGoldInfo info = MainMenuScene.Screen<ScreenMenuMoreGoldInfo>("ScrMoreGoldInfo", canvas, false, false, "Gold comes from rewards and mines");
        Build.Button("Close", info.transform, info.Close);
        Transform gold = canvas.Find("Overlays/Gold");
        Build.Set(gold.gameObject.AddComponent<UiGoldLabel>(), "labelRef", gold.Find("Label").GetComponent<TMPro.TextMeshProUGUI>());
        Build.Set(mgr,
            "ScrReward", Reward(canvas),
            "ScrRewardAd", Build.Set(ad, "adRef", ad.gameObject.AddComponent<RewardAd>()),
            "ScrShop", Shop(canvas, mgr.ShopOverlay),
            "ScrDefense", Build.Set(defense,
                "ButtonUpgradeShield", Upgrade<UiButtonUpgradeSkill>("UpgradeShield", defense.transform, "Name", "Shield", "skillId", SkillsData.ESkill.ShieldHp),
                "ButtonUpgradeObstacles", Upgrade<UiButtonUpgradeSkill>("UpgradeObstacles", defense.transform, "Name", "Obstacles", "skillId", SkillsData.ESkill.ObstacleHp)),
            "ScrConfirmSpell", Confirm<ScreenMenuConfirmSpell, UiButtonUpgradeSpell>("ScrConfirmSpell", canvas, "ButtonUpgradeSpell", "LabelName", "LabelPrice"),
            "ScrConfirmAttack", Confirm<ScreenMenuConfirmAttack, UiButtonUpgradeAttack>("ScrConfirmAttack", canvas, "buttonUpgradeAttack", "labelName", "labelPrice"),
            "ScrConfirmSkill", Confirm<ScreenMenuConfirmSkill, UiButtonUpgradeSkill>("ScrConfirmSkill", canvas, "ButtonUpgradeSkill", "LabelName", "LabelPrice"),
            "ScrMoreGold", MainMenuScene.Screen<ScreenMenuMoreGold>("ScrMoreGold", canvas, true, true, "Not enough gold"),
            "ScrMoreGoldInfo", info);
    }

    private static ScreenMenuReward Reward(Transform canvas)
    {
        ScreenMenuReward reward = MainMenuScene.Screen<ScreenMenuReward>("ScrReward", canvas, false, true, "Reward");
        Transform t = reward.transform;
        GameObject close = t.Find("Back").gameObject;
        GameObject spell = Build.Go("Spell", t);
        return Build.Set(reward,
            "labelRewardGold", Build.Label("Gold", t),
            "chestRef", Build.Go("Chest", t),
            "iconSpellRef", Build.Go("Icon", spell.transform).AddComponent<Image>(),
            "spellRef", spell,
            "goldAnimRef", reward.gameObject.AddComponent<GoldAnim>(),
            "buttonRewardAd", Build.Button("RewardAd", t),
            "buttonClose", close.AddComponent<Image>(),
            "buttonCloseGlow", Build.Set(close.AddComponent<UiGlow>(), "Tweener", AnimationCurve.Linear(0f, 0f, 1f, 1f)));
    }

    /// <summary>
    /// The shop: a tab per spell (with its lock and a button buying a charge), the spell slot and its upgrades.
    /// </summary>
    private static ScreenMenuShop Shop(Transform canvas, Button overlay)
    {
        ScreenMenuShop shop = MainMenuScene.Screen<ScreenMenuShop>("ScrShop", canvas, true, true, "Shop");
        Transform t = shop.transform;
        ToggleGroup group = t.gameObject.AddComponent<ToggleGroup>();
        SpellShop spellShop = t.gameObject.AddComponent<SpellShop>();
        List<Toggle> tabs = new List<Toggle>();
        List<GameObject> locks = new List<GameObject>();
        for (int i = 0; i < SpellBook.Count; i++)
        {
            int spellId = i;
            tabs.Add(Build.Add<Toggle>("Tab" + i, t, "toggleGroup", group));
            locks.Add(Build.Go("Lock", tabs[i].transform));
            Build.Button("BuyCharge", tabs[i].transform, () => spellShop.BuySpell(spellId));
        }
        GameObject slot = Build.Go("Slot", t);
        return Build.Set(shop,
            "SlotRef", Build.Set(slot.AddComponent<UiShopSpellSlot>(), "iconRef", slot.AddComponent<Image>(), "labelName", Build.Label("Name", slot.transform)),
            "TabGroupRef", group,
            "ButtonUpgradeSpell", Upgrade<UiButtonUpgradeSpell>("UpgradeSpell", t),
            "ButtonUpgradeAttack", Upgrade<UiButtonUpgradeAttack>("UpgradeAttack", t),
            "Toggles", tabs,
            "ToggleLocks", locks,
            "ButtonShop", overlay);
    }

    private static T Confirm<T, TButton>(string name, Transform canvas, string button, string label, string price) where T : ScreenMenuBase where TButton : UiButtonUpgrade
    {
        T scr = MainMenuScene.Screen<T>(name, canvas, true, true, "Upgrade?");
        return Build.Set(scr, button, Upgrade<TButton>("Upgrade", scr.transform), label, Build.Label("Name", scr.transform), price, Build.Label("Price", scr.transform));
    }

    /// <summary>
    /// An upgrade button: its button, level and price labels.
    /// </summary>
    private static T Upgrade<T>(string name, Transform parent, params object[] fields) where T : UiButtonUpgrade
    {
        T upgrade = Build.Add<T>(name, parent, fields);
        Transform t = upgrade.transform;
        return Build.Set(upgrade, "buttonRef", Build.Button("Button", t), "labelLevel", Build.Label("Level", t), "labelPrice", Build.Label("Price", t));
    }
}
