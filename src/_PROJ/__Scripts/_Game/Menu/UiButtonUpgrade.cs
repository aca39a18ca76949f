using TMPro;
using UnityEngine;
using UnityEngine.UI;

public abstract class UiButtonUpgrade : MonoBehaviour
{
   public event GameEvent OnUpgradeClicked;

   [SerializeField] Button buttonRef;
   [SerializeField] TextMeshProUGUI labelLevel;
   [SerializeField] TextMeshProUGUI labelPrice;

   int levelShown = -1;

   protected abstract SkillsData.ESkill Skill { get; }

   public void Clicked()
   {
      if (OnUpgradeClicked != null)
      {
         OnUpgradeClicked();
      }
   }

   protected void Refresh()
   {
      ObservableI32 level = GetLevel();
      if (level == null)
      {
         return;
      }

      levelShown = level.Value;
      labelLevel.text = string.Format("Lv {0}", levelShown + 1);
      if (levelShown + 1 >= SpellBook.LvlMax)
      {
         labelPrice.text = "MAX";
      }
      else
      {
         var sData = GlobalBehaviour<ProfileLoader>.Instance.SkillDataRef;
         labelPrice.text = sData.GetCost(Skill, levelShown).ToString();
      }
   }

   void Awake()
   {
      buttonRef.onClick.AddListener(Clicked);
   }

   void Update()
   {
      ObservableI32 level = GetLevel();
      if (level != null && level.Value != levelShown)
      {
         Refresh();
      }
   }

   ObservableI32 GetLevel()
   {
      Profile profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
      return profile == null ? null : UiButtonUpgradeSkill.GetSkillLevel(profile, Skill);
   }
}
