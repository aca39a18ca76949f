using UnityEngine;

/// <summary>
/// The fog of war over the map above the highest unlocked level.
/// </summary>
public class RescaleFog : MonoBehaviour
{
	[SerializeField]
	private RectTransform Rect;

	/// <summary>
	/// Puts the fog's bottom at a height of the map (0 bottom, 1 top); no fog once all levels are unlocked.
	/// </summary>
	public void Rescale(float y, int levelUnlocked)
	{
		bool show = levelUnlocked < LevelMgr.LevelMax;
		Rect.gameObject.SetActive(show);
		if (show)
		{
			Rect.anchorMin = new Vector2(Rect.anchorMin.x, y);
		}
	}
}
