using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UiShopSpellSlot : MonoBehaviour
{
   [SerializeField] Image iconRef;
   [SerializeField] TextMeshProUGUI labelName;

   public void ChangeSpell(int spellId)
   {
      SpellStats spell = GlobalBehaviour<SpellLoader>.Instance.SpellBookRef.Spells[spellId];
      iconRef.sprite = spell.Icon;
      labelName.text = spell.NameVisible;
   }
}
