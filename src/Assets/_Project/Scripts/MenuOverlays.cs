/*
 * Shows or hides the menu's overlay controls to suit whichever screen is on top of the menu screen
 * manager. Back and gold follow the top screen's own flags. Settings, comic, notification, stars
 * and a debug object appear only over level select. Shop and defense also appear over level
 * select, or over the tutorial screen while its current step is the matching open step, and show a
 * lock until they are unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuOverlays : MonoBehaviour
{
	[SerializeField]
	private GameObject overlaysParent;

	[SerializeField]
	private Button buttonBack;

	[SerializeField]
	private GameObject gold;

	[SerializeField]
	private Button buttonShop;
	[SerializeField]
	private GameObject lockShop;

	[SerializeField]
	private Button buttonDefense;
	[SerializeField]
	private GameObject lockDefense;

	[SerializeField]
	private Button buttonSettings;

	[SerializeField]
	private Button buttonComic;

	[SerializeField]
	private UiButtonCollectNotification buttonNotify;

	[SerializeField]
	private StarsOverlay stars;

	[SerializeField]
	private GameObject debugGarvavio;

	private ScreenMgrMenu m_scrMgr;
	/// <summary>
	/// Fetched on first use, so the manager does not have to exist when this component loads.
	/// </summary>
	private ScreenMgrMenu scrMgr
	{
		get
		{
			if (m_scrMgr == null)
			{
				m_scrMgr = GlobalBehaviour<ScreenMgrMenu>.Instance;
			}

			return m_scrMgr;
		}
	}

	public Button Shop
	{
		get
		{
			return buttonShop;
		}
	}

	public Button Defense
	{
		get
		{
			return buttonDefense;
		}
	}

	public void UpdateOverlays()
	{
		if (scrMgr.OpenedCount == 0)
		{
			DisableOverlays();
			return;
		}

		ScreenMenuBase scrTop = scrMgr.GetTop();
		if (scrTop == null)
		{
			DisableOverlays();
			return;
		}

		overlaysParent.SetActive(true);

		// Visibility is changed only when it differs from the wanted state.
		if (scrTop.ShowBack != buttonBack.gameObject.activeSelf)
		{
			buttonBack.gameObject.SetActive(scrTop.ShowBack);
		}
		if (scrTop.ShowCoins != gold.activeSelf)
		{
			gold.SetActive(scrTop.ShowCoins);
		}

		bool levelSelectOnTop = scrTop == scrMgr.ScrLevelSelect;

		// The debug object is optional, and an unassigned reference is skipped.
		if (debugGarvavio)
		{
			bool show = levelSelectOnTop;
			debugGarvavio.SetActive(show);
		}

		buttonSettings.gameObject.SetActive(levelSelectOnTop);
		buttonComic.gameObject.SetActive(levelSelectOnTop);
		buttonNotify.gameObject.SetActive(levelSelectOnTop);
		stars.gameObject.SetActive(levelSelectOnTop);

		if (GlobalBehaviour<ProfileLoader>.HasInstance)
		{
			Profile profile = GlobalBehaviour<ProfileLoader>.Instance.Active;

			//shop
			{
				bool show = levelSelectOnTop || (scrTop == scrMgr.ScrTutorial && scrMgr.ScrTutorial.TutorialCurrent is TutOpenShop);
				// The enabled state and lock are set only when visibility changes; while the
				// button stays shown they keep their earlier values.
				if (show != buttonShop.gameObject.activeSelf)
				{
					buttonShop.gameObject.SetActive(show);
					buttonShop.enabled = profile.AnySpellUnlocked;
					lockShop.SetActive(!profile.AnySpellUnlocked);
				}
			}

			//defense
			{
				bool show = levelSelectOnTop || (scrTop == scrMgr.ScrTutorial && scrMgr.ScrTutorial.TutorialCurrent is TutOpenDefense);
				if (show != buttonDefense.gameObject.activeSelf)
				{
					// Defense opens once the unlocked level index reaches 4.
					bool defenseUnlocked = profile.LevelUnlocked.Value >= 4;
					buttonDefense.gameObject.SetActive(show);
					buttonDefense.enabled = defenseUnlocked;
					lockDefense.SetActive(!defenseUnlocked);
				}
			}
		}
	}

	private void DisableOverlays()
	{
		buttonBack.gameObject.SetActive(false);
		gold.SetActive(false);
		buttonShop.gameObject.SetActive(false);
		buttonDefense.gameObject.SetActive(false);
		buttonSettings.gameObject.SetActive(false);
		buttonComic.gameObject.SetActive(false);
		buttonNotify.gameObject.SetActive(false);
		stars.gameObject.SetActive(false);
		if (debugGarvavio)
		{
			debugGarvavio.SetActive(false);
		}
    }
}
