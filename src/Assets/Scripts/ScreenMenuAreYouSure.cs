/// <summary>
/// Asks whether to quit the game: next quits, back closes the question.
/// </summary>
public class ScreenMenuAreYouSure : ScreenMenuBase
{
    /// <summary>
    /// Listens to the window buttons.
    /// </summary>
    public override void OnOpen()
    {
        base.OnOpen();
        this.WindowRef.OnNextClicked += this.Yes;
        this.WindowRef.OnBackClicked += this.No;
    }

    /// <summary>
    /// Stops listening to the window buttons.
    /// </summary>
    public override void OnClose()
    {
        this.WindowRef.OnNextClicked -= this.Yes;
        this.WindowRef.OnBackClicked -= this.No;
        base.OnClose();
    }

    /// <summary>
    /// Quits the game.
    /// </summary>
    public void Yes()
    {
        Exit.DoExit();
    }

    /// <summary>
    /// Closes the question.
    /// </summary>
    public void No()
    {
        GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
    }
}
