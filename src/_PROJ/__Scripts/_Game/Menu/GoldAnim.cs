using System.Collections;
using UnityEngine;

// Counts Earned gold into the active profile over time.
public class GoldAnim : MonoBehaviour
{
   // The gold left to count; 0 when done.
   public event GameEvent<int> OnEarnedChanged;
   public int Earned;
   public float Delay;
   [SerializeField] float duration = 1f;

   int remaining;
   Coroutine anim;

   public void AnimCoins()
   {
      StopAnim();
      remaining = Earned;
      anim = StartCoroutine(Anim());
   }

   // Counts all the gold left at once.
   public void StopAnim()
   {
      if (anim != null)
      {
         StopCoroutine(anim);
         anim = null;
      }
      Add(remaining);
   }

   IEnumerator Anim()
   {
      Raise();
      yield return new WaitForSecondsUnscaled(Delay);

      float perSecond = Earned / Mathf.Max(duration, 0.01f);
      float counted = 0f;
      while (remaining > 0)
      {
         yield return null;
         counted += perSecond * Time.unscaledDeltaTime;
         int step = Mathf.Min((int)counted, remaining);
         counted -= step;
         Add(step);
         Raise();
      }
      anim = null;
   }

   void Add(int gold)
   {
      if (gold <= 0)
      {
         return;
      }
      remaining -= gold;
      GlobalBehaviour<ProfileLoader>.Instance.Active.Gold.Value += gold;
   }

   void Raise()
   {
      if (OnEarnedChanged != null)
      {
         OnEarnedChanged(remaining);
      }
   }
}
