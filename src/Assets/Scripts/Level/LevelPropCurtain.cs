/*
 * Randomizes a curtain prop's three sprites once, at Start: the draw order of the sides, the scale
 * of each piece, the horizontal offset of each side, and whether each side shows.
 */
using UnityEngine;

public class LevelPropCurtain : LevelProp {
	[SerializeField]
    private SpriteRenderer spriteBottom;
	[SerializeField]
	private SpriteRenderer spriteLeft;
	[SerializeField]
	private SpriteRenderer spriteRight;

	private void Start ()
	{
		// The integer Random.Range excludes its maximum, so the order is -2 to 2.
		spriteLeft.sortingOrder = Random.Range(-2, 3);
		spriteRight.sortingOrder = Random.Range(-2, 3);
		spriteBottom.transform.localScale = new Vector3() {
			x = Random.Range(0.75f, 1.25f),
			y = Random.Range(0.75f, 1.25f),
			z = 1f
		};
		spriteLeft.transform.localScale = new Vector3() {
			x = Random.Range(0.75f, 1.25f),
			y = Random.Range(0.75f, 1.25f),
			z = 1f
		};
		spriteRight.transform.localScale = new Vector3() {
			x = Random.Range(0.75f, 1.25f),
			y = Random.Range(0.75f, 1.25f),
			z = 1f
		};
		spriteLeft.transform.localPosition = spriteLeft.transform.localPosition.WithX(Random.Range(-1.8f, 1.8f));
		spriteRight.transform.localPosition = spriteRight.transform.localPosition.WithX(Random.Range(-1.8f, 1.8f));

		// The left side shows with a 75% chance. The right side is re-rolled only when the left
		// shows, so a hidden left leaves the right at its serialized enabled state.
		spriteLeft.enabled = Random.Range(0f, 1f) < 0.75f;
		if (spriteLeft.enabled) {
			spriteRight.enabled = Random.Range(0f, 1f) < 0.75f;
		}
	}
}
