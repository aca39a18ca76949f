using UnityEngine;

/// <summary>
/// Flicks its object back and forth along one axis (the tutorial arrow).
/// </summary>
public class TweenPositionCurve : MonoBehaviour
{
	public enum Direction
	{
		Horizontal,
		Vertical,
	}

	public RectTransform Rect;
	public Direction Dir = Direction.Horizontal;
	[SerializeField]
	private float distance = 20f;
	[SerializeField]
	private float period = 0.5f;

	private Vector2 offset = Vector2.zero;
	private float time;

	private void OnEnable()
	{
		time = 0;
	}

	private void Update()
	{
		time += Time.unscaledDeltaTime;
		float shift = Mathf.PingPong(time / period, 1f) * distance;
		Vector2 offsetNew = Dir == Direction.Vertical ? new Vector2(0, shift) : new Vector2(shift, 0);

		// Moves relative to where the object is put.
		Rect.anchoredPosition = Rect.anchoredPosition - offset + offsetNew;
		offset = offsetNew;
	}

	private void OnDisable()
	{
		Rect.anchoredPosition = Rect.anchoredPosition - offset;
		offset = Vector2.zero;
	}
}
