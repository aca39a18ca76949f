using Lean;
using UnityEngine;

/// Casting with two fingers: the chosen spell (or the first one ready) lands between them when the first lifts.
public class InputModeCastGesture : InputModeBase
{
	private bool cast;

	public override bool On
	{
		set
		{
			if (value && !enabled)
				cast = false;
			enabled = value;
		}
	}

	public override void OnFingerUp(LeanFinger finger)
	{
		if (cast)
			return;
		cast = true;
		var spells = GlobalBehaviour<PlayerSpells>.Instance;
		int slot = spells.CursorSpellId != -1 ? spells.CursorSpellId : spells.FirstReadySlot();
		if (slot == -1)
			return;
		Vector2 sum = Vector2.zero;
		foreach (LeanFinger f in LeanTouch.Fingers)
			sum += WorldPos(f);
		spells.Cast(slot, sum / LeanTouch.Fingers.Count);
	}
}
