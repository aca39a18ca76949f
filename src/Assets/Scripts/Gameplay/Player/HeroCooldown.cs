/*
 * Drives a circular cooldown display through a progress value from 0 to 1. AnimShrink tweens
 * progress to 0 over a quarter of Cooldown with an out-cubic ease. AnimExpand tweens it back to 1
 * over three quarters, linearly. Each first completes any running tween and raises its own ended
 * event when done. Every progress change recomputes the sprites' rotation and colour and the
 * object's scale from the curves and gradients.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Serialization;

/// <summary>
/// Handles cooldown progress circle display, activating when a spell is cast
/// </summary>
public class HeroCooldown : MonoBehaviour
{
	[SerializeField] private SpriteRenderer[] Sprites;
	/// <summary>
	/// Indexed in step with Sprites, so it needs at least as many entries.
	/// </summary>
	[SerializeField] private Gradient[] Gradients;
	[SerializeField] private AnimationCurve CurveSize;
	[SerializeField] private AnimationCurve CurveRot;
	[SerializeField, Range(0f, 1f)] private float progress = 1f;

	private Tweener tweenShrink;
	private Tweener tweenExpand;

	[SerializeField] private float Scale = 1f;

	public float Cooldown = -1f;

	public event GameEvent OnAnimShrinkEnded, OnAnimExpandEnded;

	private void AnimShrinkEnded()
	{
		tweenShrink = null;
		if(OnAnimShrinkEnded != null)
			OnAnimShrinkEnded();
	}

	private void AnimExpandEnded()
	{
		tweenExpand = null;
		if(OnAnimExpandEnded != null)
			OnAnimExpandEnded();
	}

	public void AnimExpand()
	{
		if(tweenShrink != null)
			tweenShrink.Kill(true);

		if(tweenExpand != null)
			tweenExpand.Kill(true);

		// The shrink and expand together take Cooldown seconds; for example Cooldown 4 gives a 1 s
		// shrink and a 3 s expand.
		tweenExpand = DOTween.To(()=>Progress, a=> Progress = a, 1f, Cooldown * 0.75f)
			.SetEase(Ease.Linear)
			.OnComplete(AnimExpandEnded);
	}
	
	public void AnimShrink()
	{
		if(tweenShrink != null)
			tweenShrink.Kill(true);
		
		if(tweenExpand != null)
			tweenExpand.Kill(true);

		tweenShrink = DOTween.To(()=>Progress, a=> Progress = a, 0f, Cooldown * 0.25f)
			.SetEase(Ease.OutCubic)
			.OnComplete(AnimShrinkEnded);
	}

	private float Progress {
		get {
			return progress;
		}
		set {
			progress = value;
			ProgressChanged();
		}
	}

	private void ProgressChanged()
	{
		// Curve output is scaled to degrees; sprite i turns by rot × (1 + i/200), so sprite 2
		// turns 1% further than sprite 0.
		float rot= CurveRot.Evaluate(Progress) * 360f;
		float scl= 1f + CurveSize.Evaluate(Progress);
		float scl2= scl/2f;

		for(int i=0; i < Sprites.Length; ++i) {
			if(Sprites[i] == null)
				continue;

			// Sprite 3 is left out here because Update spins it continuously at 60 degrees per
			// second.
			if(i!=3 )
				Sprites[i].transform.localRotation	= Quaternion.Euler(0f, 0f, rot * (1f + i/200f));

			Sprites[i].color = Gradients[i].Evaluate(Progress);
		}

		// Height is half of width; for example a curve value of 0.5 gives 1.5 by 0.75, times
		// Scale.
		transform.localScale = new Vector3(scl * Scale, scl2 * Scale, 1f);
	}
	
	void Update()
	{
		Sprites[3].transform.Rotate(0f, 0f, 60f * Time.deltaTime);
	}
}
