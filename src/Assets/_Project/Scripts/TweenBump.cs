using System.Collections;
using UnityEngine;

/// <summary>
/// Plays a short scale bump of its object.
/// </summary>
public class TweenBump : MonoBehaviour
{
	[SerializeField]
	private float scale = 1.25f;
	[SerializeField]
	private float duration = 0.3f;

	private Vector3 scaleBase;
	private Coroutine bump;

	public void Bump()
	{
		if (bump != null || !isActiveAndEnabled)
		{
			return;
		}

		bump = StartCoroutine(BumpAnim());
	}

	private IEnumerator BumpAnim()
	{
		scaleBase = transform.localScale;
		for (float t = 0; t < duration; t += Time.unscaledDeltaTime)
		{
			float k = 1 + (scale - 1) * Mathf.Sin(Mathf.PI * t / duration);
			transform.localScale = scaleBase * k;
			yield return null;
		}

		transform.localScale = scaleBase;
		bump = null;
	}

	private void OnDisable()
	{
		if (bump != null)
		{
			transform.localScale = scaleBase;
			bump = null;
		}
	}
}
