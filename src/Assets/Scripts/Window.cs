using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The frame of a menu screen: its back, next and restart buttons raise its events.
/// </summary>
public class Window : MonoBehaviour
{
    #region Fields

    public event GameEvent OnBackClicked;

    public event GameEvent OnNextClicked;

    public event GameEvent OnRestartClicked;

    [SerializeField]
    private Button buttonBack = null;

    [SerializeField]
    private Button buttonNext = null;

    [SerializeField]
    private Button buttonRestart = null;

    #endregion Fields

    #region Methods

    /// <summary>
    /// Raises <see cref="OnBackClicked"/>.
    /// </summary>
    public void BackClicked()
    {
        if (this.OnBackClicked != null)
        {
            this.OnBackClicked();
        }
    }

    /// <summary>
    /// Raises <see cref="OnNextClicked"/>.
    /// </summary>
    public void NextClicked()
    {
        if (this.OnNextClicked != null)
        {
            this.OnNextClicked();
        }
    }

    /// <summary>
    /// Raises <see cref="OnRestartClicked"/>.
    /// </summary>
    public void RestartClicked()
    {
        if (this.OnRestartClicked != null)
        {
            this.OnRestartClicked();
        }
    }

    /// <summary>
    /// Connects the buttons the window has.
    /// </summary>
    private void Awake()
    {
        if (this.buttonBack != null)
        {
            this.buttonBack.onClick.AddListener(this.BackClicked);
        }

        if (this.buttonNext != null)
        {
            this.buttonNext.onClick.AddListener(this.NextClicked);
        }

        if (this.buttonRestart != null)
        {
            this.buttonRestart.onClick.AddListener(this.RestartClicked);
        }
    }

    #endregion Methods
}
