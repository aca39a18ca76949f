using System.Collections;
using UnityEngine;

/// <summary>
/// A tutorial pointing the arrow at an overlay button; it ends once the screen that button opens closes.
/// </summary>
public abstract class TutOpenScreen : TutorialEntry
{
	private Profile profile;
	private TutorialContext contextTmp;

	protected abstract string Text { get; }

	protected abstract ScreenBase GetScreen(ScreenMgrMenu scrMgr);

	protected abstract RectTransform GetArrowPos(TutorialContext context);

	protected abstract ObservableBool GetShown(Profile profile);

	public override IEnumerator WaitForShow()
	{
		profile = GlobalBehaviour<ProfileLoader>.Instance.Active;

		while (!GlobalBehaviour<ScreenMgrMenu>.Instance.IsOnTop(GlobalBehaviour<ScreenMgrMenu>.Instance.ScrLevelSelect))
		{
			yield return new WaitForSecondsUnscaled(0.33f);
		}
		yield return new WaitForSecondsUnscaled(0.25f);

		Open();
	}

	protected override void Prepare(TutorialContext context)
	{
		context.SetText(Text);
		contextTmp = context;

		RectTransform pos = GetArrowPos(context);
		TweenPositionCurve arrow = context.ArrowRef;
		arrow.Dir = TweenPositionCurve.Direction.Horizontal;
		arrow.Rect.position = pos.position;
		arrow.Rect.rotation = pos.rotation;
		arrow.Rect.SetAsLastSibling();
		arrow.gameObject.SetActive(true);

		GlobalBehaviour<ScreenMgrMenu>.Instance.OnScreenOpened += ScreenMgrMenu_OnScreenOpened;
		GlobalBehaviour<ScreenMgrMenu>.Instance.OnScreenClosed += ScreenMgrMenu_OnScreenClosed;
	}

	private void ScreenMgrMenu_OnScreenOpened(ScreenBase scr)
	{
		if (scr == GetScreen(GlobalBehaviour<ScreenMgrMenu>.Instance))
		{
			contextTmp.SetText(string.Empty);
			contextTmp.ArrowRef.gameObject.SetActive(false);
		}
	}

	private void ScreenMgrMenu_OnScreenClosed(ScreenBase scr)
	{
		if (scr == GetScreen(GlobalBehaviour<ScreenMgrMenu>.Instance))
		{
			TutorialClosed();
		}
	}

	protected override void Cleanup(TutorialContext context)
	{
		GlobalBehaviour<ScreenMgrMenu>.Instance.OnScreenOpened -= ScreenMgrMenu_OnScreenOpened;
		GlobalBehaviour<ScreenMgrMenu>.Instance.OnScreenClosed -= ScreenMgrMenu_OnScreenClosed;
		context.ArrowRef.gameObject.SetActive(false);
		contextTmp = null;

		GetShown(profile).Value = true;
		profile.Save();

		// The back key may have closed the tutorial screen already.
		ScreenMgrMenu scrMgr = GlobalBehaviour<ScreenMgrMenu>.Instance;
		if (scrMgr.IsOnTop(scrMgr.ScrTutorial))
		{
			scrMgr.Pop();
		}
	}

	protected override void Tick(TutorialContext context)
	{
	}
}
