/*
 * Holds the shadow's render transform and renderer; other scripts move and rotate RenderTr, and
 * SetSprite swaps the image.
 */
using UnityEngine;

public class UnitShadow : MonoBehaviour
{
	public Transform RenderTr;
	[SerializeField] private SpriteRenderer RenderRef;
	public UnitRefs Refs;

	public void SetSprite(Sprite spr)
	{
		RenderRef.sprite = spr;
	}
}
