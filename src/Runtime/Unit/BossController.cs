using UnityEngine;

/// A boss's behaviour asset, named by UnitStats.StatusBoss.
[CreateAssetMenu(fileName = "BossController", menuName = "ValraFen/BossController")]
public class BossController : ScriptableObject
{
}
