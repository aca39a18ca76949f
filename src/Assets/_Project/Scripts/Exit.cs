/*
 * Quits the application on Start; DoExit offers the same statically.
 */
using UnityEngine;

public class Exit : MonoBehaviour
{
	private void Start()
	{
		DoExit();
	}

	public static void DoExit()
	{
		Application.Quit ();
	}
}
