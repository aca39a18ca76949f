using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What a tutorial entry is shown with: the parts of the tutorial screen.
/// </summary>
public class TutorialContext : InfoContext
{
	public RectTransform RootRef;
	public TutorialSwipeRect FakeSpriteRef;
	public TextMeshProUGUI LabelRef;
	public TextMeshProUGUI LabelBottomRef;
	public TweenPositionCurve ArrowRef;
	public UiGlow SpellGlowRef;
	public Image SpellIconRef;
	public RectTransform ArrowShopRef;
	public RectTransform ArrowDefenseRef;

	public void SetText(string text)
	{
		LabelRef.text = text;
	}

	public void SetTextBottom(string text)
	{
		LabelBottomRef.text = text;
		LabelBottomRef.gameObject.SetActive(!string.IsNullOrEmpty(text));
	}
}
