/// <summary>
/// The unit's states; the names are those of the states of its animator.
/// </summary>
public enum EUnitStates
{
    Idle,
    Spawning,
    Walking,
    Attacking,
    Hit,
    Dead,
    COUNT
}
