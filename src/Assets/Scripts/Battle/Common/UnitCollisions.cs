using UnityEngine;

public class UnitCollisions : MonoBehaviour
{
	[SerializeField] private UnitRefs Refs;
	[SerializeField] private float Distance = 0.1f;
	private readonly RaycastHit2D[] hits = new RaycastHit2D[4];
	private GameObject hit;

	/// Is something of the mask just right of the unit's collider (the unit's own colliders aside)?
	public bool IsCollidingRight(int mask)
	{
		var bounds = Refs.ColliderRef.bounds;
		var origin = new Vector2(bounds.max.x, bounds.center.y);
		var count = Physics2D.RaycastNonAlloc(origin, Vector2.right, hits, Distance, mask);
		for (var i = 0; i < count; i++)
		{
			var col = hits[i].collider;
			if (col != Refs.ColliderRef && col != Refs.ColliderTapRef)
			{
				hit = col.gameObject;
				return true;
			}
		}
		hit = null;
		return false;
	}

	/// What the last IsCollidingRight met.
	public GameObject GetHit()
	{
		return hit;
	}
}
