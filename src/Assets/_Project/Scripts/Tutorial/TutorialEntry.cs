/// <summary>
/// A menu tutorial: opening it shows it on the tutorial screen.
/// </summary>
public abstract class TutorialEntry : InfoEntry<TutorialContext>
{
	protected override void Open()
	{
		ScreenMenuTutorial.SetTutorial(this);

		var scrMgr = GlobalBehaviour<ScreenMgrMenu>.Instance;
		scrMgr.Push(scrMgr.ScrTutorial);
	}
}
