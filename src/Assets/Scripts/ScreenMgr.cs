using System.Collections.Generic;

/// <summary>
/// A manager of a stack of screens: the top one is the screen in use.
/// </summary>
/// <typeparam name="T">The concrete manager type.</typeparam>
public class ScreenMgr<T> : GlobalBehaviour<T>, IGlobal where T : ScreenMgr<T>
{
    #region Fields

    /// <summary>
    /// The screens opened, the top one last opened.
    /// </summary>
    protected Stack<ScreenBase> screensOpened = new Stack<ScreenBase>();

    #endregion Fields

    #region Properties

    public bool Inited { get; set; }

    #endregion Properties

    #region Methods

    /// <summary>
    /// Registers the manager as the global instance.
    /// </summary>
    protected virtual void Awake()
    {
        this.InitInstance();
    }

    /// <summary>
    /// Activates and opens a screen on the top of the stack.
    /// </summary>
    public void Push(ScreenBase scr)
    {
        this.screensOpened.Push(scr);
        scr.gameObject.SetActive(true);
        scr.OnOpen();
        this.OnPushed(scr);
    }

    /// <summary>
    /// Closes and deactivates the top screen.
    /// </summary>
    public void Pop()
    {
        if (this.screensOpened.Count == 0)
        {
            return;
        }

        ScreenBase scr = this.screensOpened.Pop();
        scr.OnClose();
        scr.gameObject.SetActive(false);
        this.OnPopped(scr);

        if (this.screensOpened.Count == 0)
        {
            this.OnEmpty();
        }
    }

    /// <summary>
    /// Tells whether the screen is the top one.
    /// </summary>
    public bool IsOnTop(ScreenBase scr)
    {
        return this.screensOpened.Count > 0 && this.screensOpened.Peek() == scr;
    }

    /// <summary>
    /// Tells whether the screen is anywhere in the stack.
    /// </summary>
    public bool IsOpened(ScreenBase scr)
    {
        return this.screensOpened.Contains(scr);
    }

    /// <summary>
    /// Called after a screen opened.
    /// </summary>
    protected virtual void OnPushed(ScreenBase scr)
    {
    }

    /// <summary>
    /// Called after a screen closed.
    /// </summary>
    protected virtual void OnPopped(ScreenBase scr)
    {
    }

    /// <summary>
    /// Called when the last opened screen closed.
    /// </summary>
    protected virtual void OnEmpty()
    {
    }

    #endregion Methods
}
