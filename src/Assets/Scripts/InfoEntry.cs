using System.Collections;

/// <summary>
/// An entry of info (a story or a tutorial) shown once its moment comes:
/// WaitForShow opens it; Show prepares it and ticks it until TutorialClosed cleans it up.
/// </summary>
/// <typeparam name="TContext">What the entry is shown with.</typeparam>
public abstract class InfoEntry<TContext> where TContext : InfoContext
{
    #region Fields

    private TContext contextShown;

    #endregion Fields

    #region Methods

    /// <summary>
    /// Waits for the moment to show, then opens the entry.
    /// </summary>
    public abstract IEnumerator WaitForShow();

    /// <summary>
    /// Prepares the entry, then ticks it each frame until it closes.
    /// </summary>
    public IEnumerator Show(TContext context)
    {
        this.contextShown = context;
        this.Prepare(context);

        while (this.contextShown == context)
        {
            this.Tick(context);
            yield return null;
        }
    }

    /// <summary>
    /// Ends the entry shown: cleans it up once.
    /// </summary>
    public void TutorialClosed()
    {
        TContext context = this.contextShown;
        if (context == null)
        {
            return;
        }

        this.contextShown = null;
        this.Cleanup(context);
    }

    /// <summary>
    /// Opens the screen that shows the entry.
    /// </summary>
    protected virtual void Open()
    {
    }

    /// <summary>
    /// Sets the entry up when shown.
    /// </summary>
    protected abstract void Prepare(TContext context);

    /// <summary>
    /// Updates the entry each frame while shown.
    /// </summary>
    protected abstract void Tick(TContext context);

    /// <summary>
    /// Undoes what the entry set up, when it closes.
    /// </summary>
    protected abstract void Cleanup(TContext context);

    #endregion Methods
}
