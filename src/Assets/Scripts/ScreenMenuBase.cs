using System.Collections;

using UnityEngine;

/// <summary>
/// A menu screen with a window frame, an open transition and the overlays it wants.
/// </summary>
public class ScreenMenuBase : ScreenBase
{
    #region Fields

    /// <summary>
    /// The window frame with its buttons.
    /// </summary>
    [SerializeField]
    protected Window WindowRef = null;

    /// <summary>
    /// The canvas that renders the screen.
    /// </summary>
    [SerializeField]
    protected Canvas CanvasRef = null;

    [SerializeField]
    private bool showBack = true;

    [SerializeField]
    private bool showCoins = true;

    [SerializeField]
    private float transitionTime = 0.25f;

    private Coroutine transition;

    #endregion Fields

    #region Properties

    /// <summary>
    /// Gets a value indicating whether the back overlay shows over this screen.
    /// </summary>
    public bool ShowBack
    {
        get { return this.showBack; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the gold overlay shows over this screen.
    /// </summary>
    public bool ShowCoins
    {
        get { return this.showCoins; }
        set { this.showCoins = value; }
    }

    #endregion Properties

    #region Methods

    /// <summary>
    /// Starts the open transition.
    /// </summary>
    public override void OnOpen()
    {
        base.OnOpen();

        if (this.isActiveAndEnabled)
        {
            this.transition = this.StartCoroutine(this.TransitionIn());
        }
        else
        {
            this.InEnded();
        }
    }

    /// <summary>
    /// Stops the open transition and ends the close one.
    /// </summary>
    public override void OnClose()
    {
        if (this.transition != null)
        {
            this.StopCoroutine(this.transition);
            this.transition = null;
        }

        this.OutEnded();
        base.OnClose();
    }

    /// <summary>
    /// Called when the open transition ended.
    /// </summary>
    protected virtual void InEnded()
    {
    }

    /// <summary>
    /// Called when the close transition ended.
    /// </summary>
    protected virtual void OutEnded()
    {
    }

    private IEnumerator TransitionIn()
    {
        yield return new WaitForSecondsUnscaled(this.transitionTime);

        this.transition = null;
        this.InEnded();
    }

    #endregion Methods
}
