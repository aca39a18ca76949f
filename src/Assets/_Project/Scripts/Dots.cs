/*
 * Drives the level-select map. On Start it decorates each level dot from the MapData tables and
 * the active profile (spell or boss icon, size, reward chest), colours the stars, then places a
 * glow pair on the highest unlocked level and rescales the fog to it. OnEnable assigns each dot
 * its index and locked state and caches the unlocked level, which Update uses every four to six
 * seconds to bump a random earlier dot that holds a reward. The position helpers return local
 * pixels or fractions of the parent size, and -9999 marks that every level is unlocked.
 */
using System;
using UnityEngine;


public class Dots : MonoBehaviour
{
	[SerializeField]
	private LevelButton PrefabDot;
	[SerializeField]
	private UiGlow PrefabGlow;
	[SerializeField]
	private UiGlow PrefabGlowTop;

	[SerializeField]
	private LevelButton[] DotRefs;
	[SerializeField]
	private MapData MapDataRef;
	[SerializeField]
	private RectTransform parent;
	[SerializeField]
	private RescaleFog FogOfWarRef;
	/// <summary>
	/// Cached by OnEnable and OnDisable; Update only picks dots with indices below this value.
	/// </summary>
	private int levelUnlocked;

	private UiGlow glowInstance;

	private RectTransform glowRect;
	private UiGlow glowTopInstance;


	private RectTransform glowRectTop;
	/// <summary>
	/// Seconds gathered toward the next bump; timeMax is re-rolled after each bump.
	/// </summary>
	private float time;

	private float timeMax = 5;

	private void Start()
	{
		SetupDots();
		RefreshStars();
		RefreshGlow();
	}


	/// <summary>
	/// A dot gets at most one of the fireball, lightning, blizzard or boss icons, in that priority.
	/// Every boss level still gets the boss size from SetBoss(), which runs last and so overrides
	/// the size SetSpell chose. SetBoss() reads the dot's Level, which OnEnable assigns, and Unity
	/// runs OnEnable before Start.
	/// </summary>
	private void SetupDots()
	{
		Profile p = GlobalBehaviour<ProfileLoader>.Instance.Active;
		for (int i = 0; i < DotRefs.Length; i++)
		{
			LevelButton dot = DotRefs[i];

			if (MapDataRef.ContainsFireball(i))
			{
				dot.SetSpell((int)SpellType.Fireball);
			}
			else if (MapDataRef.ContainsLightning(i))
			{
				dot.SetSpell((int)SpellType.Lightning);
			}
			else if (MapDataRef.ContainsBlizzard(i))
			{
				dot.SetSpell((int)SpellType.Blizzard);
			}
			else if (MapDataRef.ContainsBoss(i))
			{
				dot.SetBoss(MapDataRef.GetLevelWorld(i));
			}
			if (MapDataRef.ContainsBoss(i))
			{
				dot.SetBoss();
			}

			// The dot stores its own level index as the reward id; -1 hides the chest.
			LevelReward reward = p.GetReward(i);
			if (reward != null)
			{
				DotRefs[i].SetReward(i);
			} else
			{
				DotRefs[i].SetReward(-1);
			}
		}
	}

	public void RefreshGlow()
	{
		// Both glows are created once and then reused. The base glow is the first sibling so it
		// draws behind the dots, and the top glow is the last sibling so it draws over them.
		if (glowInstance == null)
		{
			glowInstance = Instantiate(PrefabGlow.gameObject).GetComponent<UiGlow>();
			glowInstance.transform.SetParent(transform);
			glowInstance.transform.SetAsFirstSibling();
			glowInstance.transform.localPosition = glowInstance.transform.localPosition.WithZ(0);
			glowRect = glowInstance.GetComponent<RectTransform>();

			glowTopInstance = Instantiate(PrefabGlowTop.gameObject).GetComponent<UiGlow>();
			glowTopInstance.transform.SetParent(transform);
			glowTopInstance.transform.SetAsLastSibling();
			glowTopInstance.transform.localPosition = glowTopInstance.transform.localPosition.WithZ(0);
			glowRectTop = glowTopInstance.GetComponent<RectTransform>();
		}

		glowRect.anchorMin = Vector2.zero;
		glowRect.anchorMax = Vector2.zero;
		// When every level is unlocked, the -9999 position and the zero scale from GetDotScale
		// move the glow off-screen and shrink it away.
		glowRect.anchoredPosition = GetDotUnlockedPx();
		glowRect.localScale = GetDotScale();

		glowRectTop.anchorMin = glowRect.anchorMin;
		glowRectTop.anchorMax = glowRect.anchorMax;
		glowRectTop.anchoredPosition = glowRect.anchoredPosition;

		glowRectTop.localScale = glowRect.localScale;

		Profile profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
		int levelUnlocked = profile.LevelUnlocked.Value;

		// The fog gets the glow's height as a fraction of the parent height: y 600 in a 2000 px
		// tall parent gives 0.3.
		FogOfWarRef.Rescale((glowRect.anchoredPosition.y/parent.rect.height), levelUnlocked);

	}

	public void RefreshStars()
	{
		Profile profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
		for (int i = 0; i < DotRefs.Length; i++)
		{
			// Levels up to and including the unlocked one show their stored stars; later levels
			// pass -1, which hides the stars.
			DotRefs[i].SetStars((i <= profile.LevelUnlocked.Value) ? profile.Stars[i].Value : -1);
		}
	}


	void OnEnable()
	{
		if (!GlobalBehaviour<ProfileLoader>.HasInstance)
		{
			return;
		}

		levelUnlocked = GlobalBehaviour<ProfileLoader>.Instance.Active.LevelUnlocked.Value;
		for (int i = 0; i < DotRefs.Length; i++)
		{
			bool unlocked = i <= levelUnlocked;
			// Level indices follow DotRefs order, so the first entry is level 0.
			DotRefs[i].Level = i;
			DotRefs[i].Unlocked = unlocked;
		}
	}

	void OnDisable()
	{
		if (!GlobalBehaviour<ProfileLoader>.HasInstance)
		{
			return;
		}

		levelUnlocked = GlobalBehaviour<ProfileLoader>.Instance.Active.LevelUnlocked.Value;
	}

	public LevelButton GetDot(int lvl)
	{
		return DotRefs[lvl];
	}

	public Vector3 GetDotPosPx(int lvl)
	{
		// Out-of-range levels return a far off-screen sentinel instead of indexing DotRefs.
		if (lvl >= LevelMgr.LevelMax)
		{
			return new Vector3(-9999, -9999, -9999);
		}

		return DotRefs[lvl].Rect.localPosition;
	}

	public Vector3 GetDotScale()
	{
		Profile profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
		int levelUnlocked = profile.LevelUnlocked.Value;

		if (levelUnlocked >= LevelMgr.LevelMax)
		{
			return new Vector3(0, 0, 0);
		}

		float scaleDot = DotRefs[levelUnlocked].Rect.sizeDelta.x;
		float scaleDotPrefab = PrefabDot.Rect.sizeDelta.x;

		// Moves 80% of the way from 1 toward the dot's size relative to the prefab: a 96 px dot
		// over a 72 px prefab gives 1 + 0.8 × 0.333 ≈ 1.27.
		float scaleUnlocked = Mathf.Lerp(1, scaleDot / scaleDotPrefab, 0.8f);
		Vector3 scale = new Vector3(scaleUnlocked, scaleUnlocked, 1);

		return scale;
	}

	public Vector3 GetDotUnlockedPx()
	{
		Profile profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
		int levelUnlocked = profile.LevelUnlocked.Value;

		if (levelUnlocked >= LevelMgr.LevelMax)
		{
			return new Vector3(-9999, -9999, -9999);
		}

		Vector3 posUnlocked = GetDotPosPx(levelUnlocked);
		return posUnlocked;
	}

	public Vector3 GetDotUnlocked()
	{
		Vector3 posUnlocked = GetDotUnlockedPx();
		// Divides by the parent size to get a fraction, so the -9999 sentinel becomes a large
		// negative fraction.
		posUnlocked.x = posUnlocked.x / parent.sizeDelta.x;
		posUnlocked.y = posUnlocked.y / parent.sizeDelta.y;
		return posUnlocked;
	}

	private void Update()
	{
		time += Time.deltaTime;
		if (time >= timeMax)
		{
			// Subtracting instead of resetting keeps the overshoot, so the spacing between bumps
			// holds across frames.
			time -= timeMax;
			timeMax = UnityEngine.Random.Range(4f, 6f);

			// Makes up to ten random picks and skips those without a reward, so no bump happens
			// when none of the picks lands on a reward dot.
			int tryCount = 10;

			while (tryCount > 0)
			{
				tryCount--;
				// Integer Random.Range excludes its maximum, so the currently unlocked level is
				// never picked.
				int id = UnityEngine.Random.Range(0, levelUnlocked);
				var dot = DotRefs[id];

				if (!dot.HasReward)
				{
					continue;
				}

				dot.Bump();

				break;
			}
		}
	}
}
