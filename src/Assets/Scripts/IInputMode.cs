using Lean;
using UnityEngine;

/// A way PlayerInput reads the fingers (shoot, drag, cast); it gets the fingers while it is On.
public interface IInputMode
{
	bool On { get; set; }
	void Init(PlayerInput input, Camera cam);
	void OnFingerDown(LeanFinger finger);
	void OnFingerUp(LeanFinger finger);
	void OnFingerDragged(LeanFinger finger);
	void OnPinch(float pinchRelative);
}
