/*
 * Flings a killed unit along a random arc with its shadow tracking the ground point, then hands it
 * to the controller's normal death. StartMoving stops animation, status effects and physics,
 * blocks auto-pooling, picks the arc and enables the component. LateUpdate then advances
 * normalized time each frame and, once it reaches 1, restores the sorting layer, pooling flag and
 * animator before calling Die.
 */
using UnityEngine;

public class UnitExploded : MonoBehaviour
{
	[SerializeField] private UnitRefs Refs;
	[SerializeField] private float TimeMax = 3f;
	[SerializeField] private AnimationCurve HeightCurve;
	[SortingLayersPopup]
	[SerializeField] private int layerFlying = -1;

	private float heightMax = 0;
	private Vector3 posStart = Vector3.zero;
	private Vector3 posEnd = Vector3.zero;
	private float time;
	private int sortingLayerOld = -1;
	private float angle = 0;

	public void StartMoving(float damage)
	{
		// The enabled flag marks a flight already in progress, so repeated calls are ignored.
		if (enabled)
			return;

		Refs.AnimRef.enabled = false;
		Refs.DeadRef.DontAutoPool = true;
		Refs.StatusRef.RemoveAll();
		Refs.BodyRef.velocity = Vector2.zero;

		posStart = transform.position;

		angle = Random.Range(-120f, 120f);
		Refs.tr.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
		// Damage caps the landing offset radius at 5, so damage 10 and damage 5 reach equally far.
		var rnd = Random.insideUnitCircle * Mathf.Min(damage, 5f);

		// The arc is at least 1 high, otherwise 0.75 of the distance: an offset of 4 gives a peak
		// of 3.
		heightMax = Mathf.Max(1f, rnd.magnitude * 0.75f);
		posEnd = posStart + rnd.ToVec3();
		// The landing point is kept at or below the background edge.
		if (posEnd.y > GlobalBehaviour<ScreenHelper>.Instance.EdgeBackground)
			posEnd.y = GlobalBehaviour<ScreenHelper>.Instance.EdgeBackground;

		sortingLayerOld = Refs.SpriteRef.sortingLayerID;
		Refs.SpriteRef.sortingLayerID = layerFlying;
		time = 0;
		enabled = true;
	}
	private void LateUpdate()
	{
		time += Time.deltaTime / TimeMax;
		Refs.ShadowRef.RenderTr.rotation = Quaternion.identity;
		// Rotation is reapplied every frame while the shadow is held upright.
		Refs.tr.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
		if (time <= 1)
		{
			var pos2 = Vector3.Lerp(posStart, posEnd, time);
			var h1 = new Vector3(0, HeightCurve.Evaluate(time) * heightMax, 0);
			Refs.tr.position = pos2 + h1;
			Refs.ShadowRef.RenderTr.position = pos2;
		}
		// Both checks pass when time is exactly 1, so the final position is set before the unit
		// dies.
		if (time >= 1)
		{
			Refs.SpriteRef.sortingLayerID = sortingLayerOld;
			Refs.DeadRef.DontAutoPool = false;
			Refs.AnimRef.enabled = true;
			Refs.CtrlRef.Die();
		}
	}
}
