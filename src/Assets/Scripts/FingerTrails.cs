using UnityEngine;

/// A trail following each finger that swipes.
public class FingerTrails : MonoBehaviour
{
	public const int MaxFingers = 2;

	[SerializeField]
	Transform[] TrailRefs = new Transform[MaxFingers];

	bool[] enabledTrails = new bool[MaxFingers];

	public bool IsEnabled(int finger)
	{
		return enabledTrails[finger];
	}

	public void Enable(int finger)
	{
		enabledTrails[finger] = true;
		TrailRefs[finger].gameObject.SetActive(true);
	}

	public void Disable(int finger)
	{
		enabledTrails[finger] = false;
		TrailRefs[finger].gameObject.SetActive(false);
	}

	public void OnDragged(int finger, Vector2 worldPos)
	{
		TrailRefs[finger].position = new Vector3(worldPos.x, worldPos.y, TrailRefs[finger].position.z);
	}
}
