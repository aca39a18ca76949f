using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The button of a gold mine on the map: shows its gold; a click collects it into the profile.
/// Paused (a tutorial), it shows a given amount and only reports the click.
/// </summary>
public class UiButtonCollectGold : MonoBehaviour
{
	public RectTransform Rect;
	[SerializeField]
	private Button ButtonRef;
	[SerializeField]
	private TextMeshProUGUI LabelGold;

	public event GameEvent OnClicked;

	private bool paused;

	/// <summary>
	/// The mine of the button, set by CollectGoldMgr.
	/// </summary>
	public GoldMine Mine { get; set; }

	private void Awake()
	{
		ButtonRef.onClick.AddListener(Clicked);
	}

	public void ChangePaused(bool paused, int gold)
	{
		this.paused = paused;
		LabelGold.text = gold.ToString();
	}

	private void Update()
	{
		if (!paused && Mine != null)
		{
			LabelGold.text = Mine.AccumulatedGold.ToString();
		}
	}

	public void Clicked()
	{
		if (!paused && Mine != null && Mine.AccumulatedGold > 0)
		{
			Profile profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
			profile.Gold.Value += Mine.Collect();
			profile.Save();
		}

		if (OnClicked != null)
		{
			OnClicked();
		}
	}
}
