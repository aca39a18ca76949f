// Stand-in for TextMesh Pro (Unity package): a UI text graphic keeping its text; colour and rectTransform come from Graphic.
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        string m_text = string.Empty;

        public virtual string text
        {
            get { return this.m_text; }
            set { this.m_text = value ?? string.Empty; }
        }

        // How many characters show; rolling text effects lower it.
        public int maxVisibleCharacters { get; set; } = 99999;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
