using UnityEngine;

/// <summary>
/// Scales its object from one scale to another while enabled,
/// then calls the method CallWhenFinished on the receiver's components.
/// </summary>
public class TweenScale : MonoBehaviour
{
	public Vector3 From = Vector3.zero;
	public Vector3 To = Vector3.one;
	public float Duration = 0.25f;
	public GameObject EventReceiver;
	public string CallWhenFinished;

	private float time;

	private void OnEnable()
	{
		time = 0;
		transform.localScale = From;
	}

	private void Update()
	{
		time += Time.deltaTime;
		transform.localScale = Vector3.Lerp(From, To, time / Duration);
		if (time >= Duration)
		{
			enabled = false;
			if (EventReceiver != null && !string.IsNullOrEmpty(CallWhenFinished))
			{
				EventReceiver.SendMessage(CallWhenFinished, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
