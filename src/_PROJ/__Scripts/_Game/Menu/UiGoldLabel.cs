using TMPro;
using UnityEngine;

public class UiGoldLabel : MonoBehaviour
{
   [SerializeField] TextMeshProUGUI labelRef;

   void Update()
   {
      Profile profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
      if (profile != null)
      {
         labelRef.text = string.Format("{0:#,0}", profile.Gold.Value);
      }
   }
}
