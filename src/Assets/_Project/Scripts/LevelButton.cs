/*
 * A single level dot on the map. It tracks its level index and locked state, swaps its back and
 * frame sprites, and shows a spell icon, a boss icon with glow, a reward chest and three star
 * tiers, sizing itself by kind. Whether it holds a reward is read from the chest image being
 * active. A click on an unlocked dot either hands the reward to the reward screen and clears it,
 * or asks the level-select screen to load its level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;


public class LevelButton : MonoBehaviour
{
	public RectTransform Rect;
	[SerializeField]
	private ScreenLevelSelect ScreenRef;

	[FormerlySerializedAs("ImageStarCompleted"), SerializeField]
	private Image ImageStarTier1;
	[FormerlySerializedAs("ImageStarDwarf"), SerializeField]
	private Image ImageStarTier2;
	[FormerlySerializedAs("ImageStarBullets"), SerializeField]
	private Image ImageStarTier3;
	[SerializeField]
	private Sprite BackOff;
	[SerializeField]
	private Sprite BackOn;
	[SerializeField]
	private Sprite FrameOff;
	[SerializeField]
	private Sprite FrameOn;
	[SerializeField]
	private Sprite FrameBoss;
	[SerializeField]
	private Sprite[] SpellIcons;
	[SerializeField]
	private Sprite[] RewardIcons;
	[SerializeField]
	private Sprite[] BossIcons;
	[SerializeField]
	private Sprite[] BossGlows;
	[SerializeField]
	private Image ImageBack;
	[SerializeField]
	private Image ImageFrame;
	[SerializeField]
	private Image ImageIcon;
	[SerializeField]
	private Image ImageReward;
	[SerializeField]
	private Image ImageBoss;
	[SerializeField]
	private Image ImageBossGlow;
	[SerializeField]
	private Button ButtonRef;
	[SerializeField]
	private TweenBump BumpRef;
	[SerializeField]
	private UiConsumeDragEvents[] consumeDragRef;

	private bool unlocked = false;

	public int Level = -1;
	[SerializeField]
	private Color StarOn = Color.green;
	[SerializeField]
	private Color StarOff = Color.red;

	/// <summary>
	/// Id passed to the reward screen on click; -1 when there is none.
	/// </summary>
	private int rewardId = -1;
	/// <summary>
	/// Index into RewardIcons; every reward shows this icon, whatever its id.
	/// </summary>
	public static readonly int RewardGold = 0;

	public event GameEvent OnClicked;

	public bool Interactable
	{
		get
		{
			return ButtonRef.interactable;
		}
		set
		{
			ButtonRef.interactable = value;
		}
	}

	public bool Unlocked
	{
		get
		{
			return unlocked;
		}
		set
		{
			unlocked = value;
			ButtonRef.interactable = unlocked;
			if (unlocked)
			{
				for (int i = 0; i < consumeDragRef.Length; i++)
				{
					consumeDragRef[i].enabled = true;
				}
				ImageBack.sprite = BackOn;
				ImageFrame.sprite = FrameOn;
			}
			else
			{
				for (int i = 0; i < consumeDragRef.Length; i++)
				{
					consumeDragRef[i].enabled = false;
				}
				ImageBack.sprite = BackOff;
				ImageFrame.sprite = FrameOff;
			}

			// Spell and boss dots keep the off back even when unlocked, and unlocked boss dots use
			// the boss frame. SetSpell and SetBoss(int) apply the same overrides, so the result is
			// the same whichever runs first.
			if (ImageIcon.gameObject.activeSelf)
			{
				ImageBack.sprite = BackOff;
			}

			if (ImageBossGlow.gameObject.activeSelf)
			{
				ImageBack.sprite = BackOff;
				if (unlocked)
				{
					ImageFrame.sprite = FrameBoss;
				}
			}
		}
	}

	public void SetBoss()
	{
		// The boss dot on the last level is 150 px; other boss dots are 96 px.
		if (Level == LevelMgr.LevelMax - 1)
		{
			Rect.sizeDelta = new Vector2(150, 150);
		} else
		{
			Rect.sizeDelta = new Vector2(96, 96);
		}
	}

	public void SetSpell(int spellId)
	{
		// A negative id turns the dot back into a plain 72 px dot with no icon.
		if (spellId < 0)
		{
			Rect.sizeDelta = new Vector2(72, 72);
			if (ImageIcon.gameObject.activeSelf)
			{
				ImageIcon.gameObject.SetActive(false);
			}
			return;
		}

		ImageBack.sprite = BackOff;

		Rect.sizeDelta = new Vector2(96, 96);
		if (!ImageIcon.gameObject.activeSelf)
		{
			ImageIcon.gameObject.SetActive(true);
		}

		ImageIcon.sprite = SpellIcons[spellId];
	}

	public void SetReward(int rewardIdNew)
	{
		// The id is stored even when negative, but HasReward follows the chest image, not this
		// field.
		rewardId = rewardIdNew;
		if (rewardId < 0)
		{
			if (HasReward)
			{
				ImageReward.gameObject.SetActive(false);
			}
			return;
		}

		if (!HasReward)
		{
			ImageReward.gameObject.SetActive(true);
		}

		ImageReward.sprite = RewardIcons[RewardGold];
	}

	public void SetBoss(int bossId)
	{
		// A negative id resets the dot to a plain 72 px dot without the boss glow.
		if (bossId < 0)
		{
			Rect.sizeDelta = new Vector2(72, 72);
			if (ImageBossGlow.gameObject.activeSelf)
			{
				ImageBossGlow.gameObject.SetActive(false);
			}
			return;
		}

		ImageBack.sprite = BackOff;
		if (unlocked)
		{
			ImageFrame.sprite = FrameBoss;
		}

		Rect.sizeDelta = new Vector2(96, 96);
		if (!ImageBossGlow.gameObject.activeSelf)
		{
			ImageBossGlow.gameObject.SetActive(true);
		}

		// bossId indexes both arrays, so each array needs an entry for every id passed in.
		ImageBoss.sprite = BossIcons[bossId];
		ImageBossGlow.sprite = BossGlows[bossId];
	}

	public bool HasReward
	{
		get
		{
			return ImageReward.gameObject.activeSelf;
		}
	}

	public void SetStars(int stars)
	{
		// Any negative count hides all three tiers; colours are recomputed only for non-negative
		// counts.
		ImageStarTier1.gameObject.SetActive(stars >= 0);
		ImageStarTier2.gameObject.SetActive(stars >= 0);
		ImageStarTier3.gameObject.SetActive(stars >= 0);

		if (stars >= 0)
		{
			ImageStarTier1.color = StarsHelper.GetStarTier1(stars) ? StarOn : StarOff;
			ImageStarTier2.color = StarsHelper.GetStarTier2(stars) ? StarOn : StarOff;
			ImageStarTier3.color = StarsHelper.GetStarTier3(stars) ? StarOn : StarOff;
		}
	}

	public void Clicked()
	{
		// Locked dots ignore clicks, and OnClicked listeners are not notified.
		if (!Unlocked)
			return;

		if (OnClicked != null)
		{
			OnClicked();
		}

		if (HasReward)
		{
			// The reward is cleared here before the screen is pushed, so a later click on this dot
			// loads the level instead.
			var scrMenuReward = GlobalBehaviour<ScreenMgrMenu>.Instance.ScrReward;
			scrMenuReward.SetReward(rewardId);
			SetReward(-1);

            GlobalBehaviour<ScreenMgrMenu>.Instance.Push(scrMenuReward);
		}
		else
		{
			ScreenRef.LoadLevel(Level);
        }
	}

	public void Bump()
	{
		// Only dots that hold a reward animate.
		if (!HasReward)
		{
			return;
		}

		BumpRef.Bump();
	}
}
