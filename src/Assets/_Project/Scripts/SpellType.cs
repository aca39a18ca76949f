/// <summary>
/// The spells; values are spell ids and icon indices.
/// </summary>
public enum SpellType
{
	Fireball = 0,
	Lightning = 1,
	Blizzard = 2,
}
