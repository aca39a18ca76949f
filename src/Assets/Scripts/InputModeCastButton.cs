using Lean;

/// Casting the spell chosen with its button (PlayerSpells.CursorSpellId) where the finger lifts.
public class InputModeCastButton : InputModeBase
{
	public override void OnFingerUp(LeanFinger finger)
	{
		var spells = GlobalBehaviour<PlayerSpells>.Instance;
		if (spells.CursorSpellId != -1)
			spells.Cast(spells.CursorSpellId, WorldPos(finger));
	}
}
