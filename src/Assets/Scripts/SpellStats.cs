using UnityEngine;

/// <summary>
/// A spell's entry in the <see cref="SpellBook"/>.
/// </summary>
[System.Serializable]
public class SpellStats
{
    /// <summary>
    /// The name shown to a player.
    /// </summary>
    public string NameVisible;

    public Sprite Icon;
}
