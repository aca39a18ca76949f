using Lean;
using UnityEngine;

/// Shooting by pointing: what lies under the finger on PlayerAttack.LayerShoot is swiped, once per gesture.
public class InputModeShootPointer : InputModeShoot
{
	public override void OnFingerDown(LeanFinger finger)
	{
		ShootAt(WorldPos(finger));
	}

	public override void OnFingerDragged(LeanFinger finger)
	{
		ShootAt(WorldPos(finger));
	}

	void ShootAt(Vector2 pos)
	{
		Swipe(Physics2D.RaycastNonAlloc(pos, Vector2.zero, hits, 0f, GlobalBehaviour<PlayerAttack>.Instance.LayerShoot));
	}
}
