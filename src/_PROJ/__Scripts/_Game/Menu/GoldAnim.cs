using System.Collections;

using UnityEngine;

/// <summary>
/// Counts earned gold into the active profile over time.
/// </summary>
public class GoldAnim : MonoBehaviour
{
    #region Fields

    /// <summary>
    /// Fired with the gold left to count; 0 when done.
    /// </summary>
    public event GameEvent<int> OnEarnedChanged;

    /// <summary>
    /// The gold to count in. Set before <see cref="AnimCoins"/>.
    /// </summary>
    public int Earned;

    /// <summary>
    /// The wait before counting starts, in seconds.
    /// </summary>
    public float Delay;

    [SerializeField]
    private float duration = 1f;

    private int remaining;

    private Coroutine anim;

    #endregion Fields

    #region Methods

    /// <summary>
    /// Starts counting <see cref="Earned"/> into the profile.
    /// </summary>
    public void AnimCoins()
    {
        this.StopAnim();
        this.remaining = this.Earned;
        this.anim = this.StartCoroutine(this.Anim());
    }

    /// <summary>
    /// Counts all the gold left at once.
    /// </summary>
    public void StopAnim()
    {
        if (this.anim != null)
        {
            this.StopCoroutine(this.anim);
            this.anim = null;
        }

        this.Add(this.remaining);
    }

    private IEnumerator Anim()
    {
        this.Raise();
        yield return new WaitForSecondsUnscaled(this.Delay);

        float perSecond = this.Earned / Mathf.Max(this.duration, 0.01f);
        float counted = 0f;
        while (this.remaining > 0)
        {
            yield return null;
            counted += perSecond * Time.unscaledDeltaTime;
            int step = Mathf.Min((int)counted, this.remaining);
            counted -= step;
            this.Add(step);
            this.Raise();
        }

        this.anim = null;
    }

    private void Add(int gold)
    {
        if (gold <= 0)
        {
            return;
        }

        this.remaining -= gold;
        GlobalBehaviour<ProfileLoader>.Instance.Active.Gold.Value += gold;
    }

    private void Raise()
    {
        if (this.OnEarnedChanged != null)
        {
            this.OnEarnedChanged(this.remaining);
        }
    }

    #endregion Methods
}
