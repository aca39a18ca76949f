/// <summary>
/// The heal effect shown on a healed unit for its duration.
/// </summary>
public class StatusHeal : StatusEffect, IUnitMod
{
}
