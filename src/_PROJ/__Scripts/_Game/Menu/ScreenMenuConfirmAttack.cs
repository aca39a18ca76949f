using TMPro;

using UnityEngine;

/// <summary>
/// Confirms the upgrade of a mage's basic attack for gold.
/// </summary>
public class ScreenMenuConfirmAttack : ScreenMenuBase
{
    #region Fields

    /// <summary>
    /// The mage whose attack to upgrade. Set before the screen opens.
    /// </summary>
    public int SpellId = -1;

    [SerializeField]
    private UiButtonUpgradeAttack buttonUpgradeAttack = null;

    [SerializeField]
    private TextMeshProUGUI labelName = null;

    [SerializeField]
    private TextMeshProUGUI labelPrice = null;

    private Profile profile;

    #endregion Fields

    #region Methods

    /// <summary>
    /// Shows the attack to upgrade and its price.
    /// </summary>
    public override void OnOpen()
    {
        base.OnOpen();
        this.profile = GlobalBehaviour<ProfileLoader>.Instance.Active;

        this.buttonUpgradeAttack.SpellId = this.SpellId;
        this.buttonUpgradeAttack.OnUpgradeClicked += this.Buttons_OnUpgradeClicked;
        this.labelName.text = GlobalBehaviour<SpellLoader>.Instance.SpellBookRef.Spells[this.SpellId].NameVisible;
        this.labelPrice.text = this.GetAttackCost().ToString();
        this.WindowRef.OnBackClicked += this.Buttons_OnBackClicked;
    }

    /// <summary>
    /// Stops listening to the buttons.
    /// </summary>
    public override void OnClose()
    {
        this.WindowRef.OnBackClicked -= this.Buttons_OnBackClicked;
        this.buttonUpgradeAttack.OnUpgradeClicked -= this.Buttons_OnUpgradeClicked;
        this.profile = null;
        this.SpellId = -1;
        base.OnClose();
    }

    private int GetAttackCost()
    {
        int level = this.profile.BasicAttackLevels[this.SpellId].Value;
        SkillsData data = GlobalBehaviour<ProfileLoader>.Instance.SkillDataRef;
        return data.GetCost(SkillsData.GetAttackDamageId(this.SpellId), level);
    }

    private void Buttons_OnBackClicked()
    {
        GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
    }

    private void Buttons_OnUpgradeClicked()
    {
        int cost = this.GetAttackCost();
        if (this.profile.Gold.Value < cost)
        {
            Shop.NotEnoughGold();
            return;
        }

        ObservableI32 level = this.profile.BasicAttackLevels[this.SpellId];
        if (this.profile.SpellsUnlocked[this.SpellId].Value && level.Value + 1 < SpellBook.LvlMax)
        {
            level.Value++;
            this.profile.Gold.Value -= cost;
            this.profile.Save();
        }

        GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
    }

    #endregion Methods
}
