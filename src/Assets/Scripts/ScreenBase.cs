using UnityEngine;

/// <summary>
/// A screen that a screen manager opens and closes on its stack.
/// </summary>
public class ScreenBase : MonoBehaviour
{
    /// <summary>
    /// Called by the screen manager after the screen's object is activated.
    /// </summary>
    public virtual void OnOpen()
    {
    }

    /// <summary>
    /// Called by the screen manager before the screen's object is deactivated.
    /// </summary>
    public virtual void OnClose()
    {
    }
}
