using UnityEngine;

/// <summary>
/// The swipe demo thumbnail of the tutorial screen; only shown or hidden.
/// </summary>
public class TutorialSwipeRect : MonoBehaviour
{
}
