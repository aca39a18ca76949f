using Lean;
using UnityEngine;

/// Common part of the input modes: a mode is On while its behaviour is enabled.
public abstract class InputModeBase : MonoBehaviour, IInputMode
{
	protected PlayerInput input;
	protected Camera cam;

	public virtual bool On
	{
		get { return enabled; }
		set { enabled = value; }
	}

	public void Init(PlayerInput input, Camera cam)
	{
		this.input = input;
		this.cam = cam;
	}

	// CastButton is never given a camera by PlayerInput
	protected Camera Cam { get { return cam != null ? cam : Camera.main; } }

	protected Vector2 WorldPos(LeanFinger finger)
	{
		return finger.GetWorldPosition(0f, Cam);
	}

	public virtual void OnFingerDown(LeanFinger finger) { }
	public virtual void OnFingerUp(LeanFinger finger) { }
	public virtual void OnFingerDragged(LeanFinger finger) { }
	public virtual void OnPinch(float pinchRelative) { }
}
