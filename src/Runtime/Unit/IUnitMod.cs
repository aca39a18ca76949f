/// Marks a status a unit's stats can give it (UnitStats.StatusType / StatusTypeAll).
public interface IUnitMod
{
}
