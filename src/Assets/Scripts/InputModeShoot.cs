using System.Collections.Generic;
using Lean;
using UnityEngine;

/// Shooting by swiping: what the swipe's path crosses on PlayerAttack.LayerShoot is swiped, once per gesture.
public class InputModeShoot : InputModeBase
{
	protected readonly RaycastHit2D[] hits = new RaycastHit2D[16];
	private readonly HashSet<GameObject> swiped = new HashSet<GameObject>();
	private readonly Vector2[] lastPos = new Vector2[PlayerInput.FingersMax];

	public override bool On
	{
		set
		{
			if (value && !enabled)
			{
				input.NextGesture();
				swiped.Clear();
			}
			enabled = value;
		}
	}

	// the swipe's path starts where the finger touched
	public override void OnFingerDown(LeanFinger finger)
	{
		lastPos[finger.Index] = finger.GetStartWorldPosition(0f, Cam);
	}

	public override void OnFingerDragged(LeanFinger finger)
	{
		var pos = WorldPos(finger);
		var delta = pos - lastPos[finger.Index];
		if (delta.magnitude > 0f)
		{
			Swipe(Physics2D.RaycastNonAlloc(lastPos[finger.Index], delta, hits, delta.magnitude, GlobalBehaviour<PlayerAttack>.Instance.LayerShoot));
		}
		lastPos[finger.Index] = pos;
	}

	protected void Swipe(int count)
	{
		for (int i = 0; i < count; i++)
		{
			var go = hits[i].collider.gameObject;
			if (swiped.Add(go))
				input.ExecuteSwipe(go);
		}
	}
}
