using TMPro;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shop's slot that shows the selected spell.
/// </summary>
public class UiShopSpellSlot : MonoBehaviour
{
    [SerializeField]
    private Image iconRef = null;

    [SerializeField]
    private TextMeshProUGUI labelName = null;

    /// <summary>
    /// Shows a spell.
    /// </summary>
    public void ChangeSpell(int spellId)
    {
        SpellStats spell = GlobalBehaviour<SpellLoader>.Instance.SpellBookRef.Spells[spellId];
        this.iconRef.sprite = spell.Icon;
        this.labelName.text = spell.NameVisible;
    }
}
