using TMPro;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button to upgrade a skill: shows the skill's level and upgrade price, and reports clicks.
/// </summary>
public abstract class UiButtonUpgrade : MonoBehaviour
{
    #region Fields

    /// <summary>
    /// Fired when the button is clicked.
    /// </summary>
    public event GameEvent OnUpgradeClicked;

    [SerializeField]
    private Button buttonRef = null;

    [SerializeField]
    private TextMeshProUGUI labelLevel = null;

    [SerializeField]
    private TextMeshProUGUI labelPrice = null;

    private int levelShown = -1;

    #endregion Fields

    #region Properties

    /// <summary>
    /// Gets the skill the button upgrades.
    /// </summary>
    protected abstract SkillsData.ESkill Skill { get; }

    #endregion Properties

    #region Methods

    /// <summary>
    /// Raises <see cref="OnUpgradeClicked"/>.
    /// </summary>
    public void Clicked()
    {
        if (this.OnUpgradeClicked != null)
        {
            this.OnUpgradeClicked();
        }
    }

    /// <summary>
    /// Shows the skill's level and price.
    /// </summary>
    protected void Refresh()
    {
        ObservableI32 level = this.GetLevel();
        if (level == null)
        {
            return;
        }

        this.levelShown = level.Value;
        this.labelLevel.text = string.Format("Lv {0}", this.levelShown + 1);
        if (this.levelShown + 1 >= SpellBook.LvlMax)
        {
            this.labelPrice.text = "MAX";
        }
        else
        {
            SkillsData data = GlobalBehaviour<ProfileLoader>.Instance.SkillDataRef;
            this.labelPrice.text = data.GetCost(this.Skill, this.levelShown).ToString();
        }
    }

    private void Awake()
    {
        this.buttonRef.onClick.AddListener(this.Clicked);
    }

    private void Update()
    {
        ObservableI32 level = this.GetLevel();
        if (level != null && level.Value != this.levelShown)
        {
            this.Refresh();
        }
    }

    private ObservableI32 GetLevel()
    {
        Profile profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
        return profile == null ? null : UiButtonUpgradeSkill.GetSkillLevel(profile, this.Skill);
    }

    #endregion Methods
}
