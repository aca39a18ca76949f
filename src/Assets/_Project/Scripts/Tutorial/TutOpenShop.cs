using UnityEngine;

/// <summary>
/// The tutorial pointing at the Shop overlay.
/// </summary>
public class TutOpenShop : TutOpenScreen
{
	protected override string Text
	{
		get { return "Visit the shop\nto upgrade your mages"; }
	}

	protected override ScreenBase GetScreen(ScreenMgrMenu scrMgr)
	{
		return scrMgr.ScrShop;
	}

	protected override RectTransform GetArrowPos(TutorialContext context)
	{
		return context.ArrowShopRef;
	}

	protected override ObservableBool GetShown(Profile profile)
	{
		return profile.TutOpenShop;
	}
}
