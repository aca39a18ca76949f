using UnityEngine;

/// <summary>
/// Spins its object around the Z axis while enabled (a busy spinner).
/// </summary>
public class Rotation : MonoBehaviour
{
    [SerializeField]
    private float DegreesPerSecond = -180f;

    private void Update()
    {
        transform.localRotation *= Quaternion.Euler(0f, 0f, DegreesPerSecond * Time.unscaledDeltaTime);
    }
}
