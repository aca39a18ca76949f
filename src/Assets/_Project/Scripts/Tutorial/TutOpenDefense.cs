using UnityEngine;

/// <summary>
/// The tutorial pointing at the Defense overlay.
/// </summary>
public class TutOpenDefense : TutOpenScreen
{
	protected override string Text
	{
		get { return "Visit the defense\nto upgrade your shield"; }
	}

	protected override ScreenBase GetScreen(ScreenMgrMenu scrMgr)
	{
		return scrMgr.ScrDefense;
	}

	protected override RectTransform GetArrowPos(TutorialContext context)
	{
		return context.ArrowDefenseRef;
	}

	protected override ObservableBool GetShown(Profile profile)
	{
		return profile.TutOpenDefense;
	}
}
