/*
 * Tutorial step that points at the first map dot holding a reward. It waits until level select is
 * on top, lifts the dot into the tutorial root with an arrow over it, and finishes when the reward
 * screen opened by the click is closed. Cleanup puts the dot back, marks the step as done, saves
 * the profile and pops the top screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TutGetReward : TutorialEntry
{
	private Profile profile;
	private LevelButton mapDot;
	private RectTransform mapDotParentOld;
	private TweenPositionCurve arrow;
	private TutorialContext contextTmp;
	private int rewardId = -1;
	private Vector3 posOld = Vector3.zero;

	public override IEnumerator WaitForShow()
	{
		profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
		bool anyRewards = false;
		rewardId = -1;

		// Takes the lowest level with a reward; if there is none, the coroutine ends without
		// calling Open.
		for (int i = 0; i < LevelMgr.LevelMax; i++)
		{
			if (profile.HasReward(i))
			{
				rewardId = i;
				anyRewards = true;
				break;
			}
		}

		if (!anyRewards)
		{
			yield break;
		}

		mapDot = GlobalBehaviour<ScreenMgrMenu>.Instance.ScrLevelSelect.GetButton(rewardId);
		// Blocked while waiting so it cannot be clicked before the tutorial covers it; Prepare
		// re-enables it.
		mapDot.Interactable = false;

		// Polls in unscaled time, so it keeps running while game time is scaled or paused.
		while (!GlobalBehaviour<ScreenMgrMenu>.Instance.IsOnTop(GlobalBehaviour<ScreenMgrMenu>.Instance.ScrLevelSelect))
		{
			yield return new WaitForSecondsUnscaled(0.33f);
		}
		yield return new WaitForSecondsUnscaled(0.25f);

		Open();
	}

	protected override void Prepare(TutorialContext context)
	{
		context.SetText("Click on the chest");
		context.SetTextBottom("to collect your first reward");

		mapDotParentOld = mapDot.Rect.parent as RectTransform;
		posOld = mapDot.Rect.position;
		// Reparenting without keeping the world position moves the dot; DelayedPosition restores
		// the saved world position a tenth of a second later and places the arrow there.
		mapDot.Rect.SetParent(context.RootRef, false);
		arrow = context.ArrowRef;
		arrow.Dir = TweenPositionCurve.Direction.Vertical;

		arrow.Rect.SetAsLastSibling();

		mapDot.StartCoroutine(DelayedPosition(context));
		mapDot.Interactable = true;

		contextTmp = context;

		GlobalBehaviour<ScreenMgrMenu>.Instance.OnScreenOpened += ScreenMgrMenu_OnScreenOpened;
		GlobalBehaviour<ScreenMgrMenu>.Instance.OnScreenClosed += ScreenMgrMenu_OnScreenClosed;
	}


	private IEnumerator DelayedPosition(TutorialContext context)
	{
		yield return new WaitForSecondsUnscaled(0.1f);
		mapDot.Rect.position = posOld;
		arrow.Rect.position = posOld;
		arrow.Rect.eulerAngles = new Vector3(0, 0, -90);
		arrow.Rect.localScale = new Vector3(1, 1, 1);

		arrow.gameObject.SetActive(true);
	}

	private void ScreenMgrMenu_OnScreenOpened(ScreenBase scr)
	{
		// Opening the reward screen only hides the hint; closing it is what ends the step.
		if (scr == GlobalBehaviour<ScreenMgrMenu>.Instance.ScrReward)
		{
			contextTmp.SetText(string.Empty);
			contextTmp = null;
			arrow.gameObject.SetActive(false);
		}
	}

	private void ScreenMgrMenu_OnScreenClosed(ScreenBase scr)
	{
		if (scr == GlobalBehaviour<ScreenMgrMenu>.Instance.ScrReward)
		{
			TutorialClosed();
		}
	}

	protected override void Cleanup(TutorialContext context)
	{
		GlobalBehaviour<ScreenMgrMenu>.Instance.OnScreenOpened -= ScreenMgrMenu_OnScreenOpened;
		GlobalBehaviour<ScreenMgrMenu>.Instance.OnScreenClosed -= ScreenMgrMenu_OnScreenClosed;

		// Keeping the world position here leaves the dot in place on its old parent, and posOld is
		// then applied again.
		mapDot.Rect.SetParent(mapDotParentOld, true);
		mapDot.Rect.position = posOld;

		profile.TutGetReward.Value = true;
		profile.Save();

		GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
	}

	protected override void Tick(TutorialContext context)
	{
	}
}
