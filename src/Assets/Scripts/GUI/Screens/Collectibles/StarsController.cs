using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using DarkTonic.MasterAudio;
using Atlas;

/// <summary>
/// Handles star animations for the level screen (status and deltas)
/// </summary>
public class StarsController : MonoBehaviour
{
	/// <summary>
	/// FormerlySerializedAs keeps references that were saved under the old field names.
	/// </summary>
	[FormerlySerializedAs("animStarCompleted")]
	[SerializeField] private Animator animStarTier1;
	[FormerlySerializedAs("animStarDwarves")]
	[SerializeField] private Animator animStarTier2;
	[FormerlySerializedAs("animStarBullets")]
	[SerializeField] private Animator animStarTier3;

	[SoundGroup]
	[SerializeField] private string SoundStar;

	/// <summary>
	/// One instance is reused for every yield, so no new object is made per frame.
	/// </summary>
	YieldInstruction waitFrame = new WaitForEndOfFrame();
	
	// Stars: before and after the animation
	bool currentTier1, currentTier2, currentTier3, oldTier1, oldTier2, oldTier3;


	/// <summary>
	/// Displays stars at the current star values, animating the deltas
	/// </summary>
	/// <param name="starsOld">Stars to transition from</param>
	/// <param name="starsNew">Stars to transition onto</param>
	/// <param name="onEnded">Called when animation has ended</param>
	public void Show(int starsOld, int starsNew, GameEvent onEnded)
	{
		this.currentTier1 = StarsHelper.GetStarTier1(starsNew);
		this.currentTier2 = StarsHelper.GetStarTier2(starsNew);
		this.currentTier3 = StarsHelper.GetStarTier3(starsNew);

		this.oldTier1 = StarsHelper.GetStarTier1(starsOld);
		this.oldTier2 = StarsHelper.GetStarTier2(starsOld);
		this.oldTier3 = StarsHelper.GetStarTier3(starsOld);

		StartCoroutine(Animate(onEnded));
	}

	/// <summary>
	/// Displays stars at the current star values without animating
	/// </summary>
	/// <param name="starsOld">Stars to transition from</param>
	/// <param name="starsNew">Stars to transition onto</param>
	public void ShowInstant(int starsOld, int starsNew)
	{
		currentTier1 = StarsHelper.GetStarTier1(starsNew);
		currentTier2 = StarsHelper.GetStarTier2(starsNew);
		currentTier3 = StarsHelper.GetStarTier3(starsNew);
		
		oldTier1 = StarsHelper.GetStarTier1(starsOld);
		oldTier2 = StarsHelper.GetStarTier2(starsOld);
		oldTier3 = StarsHelper.GetStarTier3(starsOld);

		AnimateInstant(this.animStarTier1, oldTier1, this.currentTier1);
		AnimateInstant(this.animStarTier2, oldTier2, this.currentTier2);
		AnimateInstant(this.animStarTier3, oldTier3, this.currentTier3);
	}

	/// <summary>
	/// Stars that were already held play first, in tier order. Then come the others, again in tier
	/// order. SerialYield gets the queue in that order.
	/// </summary>
	IEnumerator Animate(GameEvent onEnded)
	{
		Queue<IEnumerator> queue = new Queue<IEnumerator>(3);
		if (oldTier1) {
			queue.Enqueue(AnimateStar(this.animStarTier1, oldTier1, currentTier1));
		}
		if (oldTier2) {
			queue.Enqueue(AnimateStar(this.animStarTier2, oldTier2, currentTier2));
		}
		if (oldTier3) {
			queue.Enqueue(AnimateStar(this.animStarTier3, oldTier3, currentTier3));
		}
		if (!oldTier1) {
			queue.Enqueue(AnimateStar(this.animStarTier1, oldTier1, currentTier1));
		}
		if (!oldTier2) {
			queue.Enqueue(AnimateStar(this.animStarTier2, oldTier2, currentTier2));
		}
		if (!oldTier3) {
			queue.Enqueue(AnimateStar(this.animStarTier3, oldTier3, currentTier3));
		}
		yield return new SerialYield(queue);

		// onEnded fires only after the SerialYield finishes.
		if(onEnded != null)
			onEnded();
	}

	/// <summary>
	/// Tiers that are neither old nor new are left untouched. Held stars run at 20x so they reach
	/// their end pose almost at once. A star that was held but is no longer is hidden.
	/// </summary>
	private void AnimateInstant(Animator anim, bool activeOld, bool activeNew)
	{
		if(activeNew || activeOld)
		{
			if(activeOld)
				anim.speed = 20f;
			else
				anim.speed = 1f;

			anim.gameObject.SetActive(activeNew);
		}
	}

	/// <summary>
	/// Held stars replay at 20x. Newly earned ones play at normal speed with a spawned effect and
	/// an optional sound. Tiers that are neither old nor new only get their transform reset.
	/// </summary>
	private IEnumerator AnimateStar(Animator anim, bool activeOld, bool activeNew)
	{
		if (activeNew || activeOld) {
			if (activeOld)
				anim.speed = 20f;
			else {
				anim.speed = 1f;
				GlobalBehaviour<FxGuiMetaMgr>.Instance.GetAndAddPool<FxGuiStars>().Spawn(anim.transform.position);
				if(!string.IsNullOrEmpty(SoundStar))
					MasterAudio.PlaySound(SoundStar);
			}

			anim.gameObject.SetActive(true);

			// A star counts as done at 90% of its state's normalized time. Looped time above 1
			// also counts.
			while(!Ended(anim))
				yield return waitFrame;

			anim.enabled = false; // Freeze the animation at the end, for the Idle animation

			yield return waitFrame;
		}

		// The transform is reset only after the animator is disabled, so it cannot write over
		// these values.
		anim.transform.rotation = Quaternion.identity;
		anim.transform.localScale = new Vector3(1f, 1f, 1f);
	}
	
	private bool Ended(Animator anim)
	{
		return anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.9f;
	}
}
