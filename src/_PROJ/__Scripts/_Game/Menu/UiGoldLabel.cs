using TMPro;

using UnityEngine;

/// <summary>
/// The gold overlay: shows the active profile's gold.
/// </summary>
public class UiGoldLabel : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI labelRef = null;

    private void Update()
    {
        Profile profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
        if (profile != null)
        {
            this.labelRef.text = string.Format("{0:#,0}", profile.Gold.Value);
        }
    }
}
