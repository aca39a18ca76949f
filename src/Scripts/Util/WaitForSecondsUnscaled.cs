using UnityEngine;

/// <summary>
/// Waits in real time, whatever Time.timeScale is.
/// </summary>
public class WaitForSecondsUnscaled : CustomYieldInstruction
{
    private float left;

    public WaitForSecondsUnscaled(float seconds)
    {
        left = seconds;
    }

    public override bool keepWaiting
    {
        get
        {
            left -= Time.unscaledDeltaTime;
            return left > 0f;
        }
    }
}
