/// <summary>
/// The unit shoots instead of attacking in melee: lasts until removed.
/// </summary>
public class StatusShooting : StatusEffect, IUnitMod
{
    public override void Tick(float clock)
    {
    }
}
