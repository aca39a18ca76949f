using Lean;
using UnityEngine;

/// Dragging what lies under the finger on DragMask.
public class InputModeDrag : InputModeBase
{
	[SerializeField]
	LayerMask DragMask = 0;

	Transform dragged;
	int fingerIndex = -1;

	public bool IsDragging { get { return dragged != null; } }

	public bool CheckHit(Vector2 worldPos)
	{
		return Physics2D.OverlapPoint(worldPos, DragMask) != null;
	}

	public override void OnFingerDown(LeanFinger finger)
	{
		var hit = Physics2D.OverlapPoint(WorldPos(finger), DragMask);
		if (hit != null)
		{
			dragged = hit.transform;
			fingerIndex = finger.Index;
		}
	}

	public override void OnFingerDragged(LeanFinger finger)
	{
		if (dragged != null && finger.Index == fingerIndex)
		{
			Vector2 pos = WorldPos(finger);
			dragged.position = new Vector3(pos.x, pos.y, dragged.position.z);
		}
	}

	public override void OnFingerUp(LeanFinger finger)
	{
		if (finger.Index == fingerIndex)
		{
			dragged = null;
			fingerIndex = -1;
		}
	}
}
