using Lean;
using UnityEngine;

/// Casting with two fingers: the chosen spell (or the first one ready) lands between them when the first lifts.
public class InputModeCastGesture : InputModeBase
{
	private readonly Vector2[] fingerPos = new Vector2[PlayerInput.FingersMax];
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

	public override void OnFingerDown(LeanFinger finger)
	{
		fingerPos[finger.Index] = WorldPos(finger);
	}

	public override void OnFingerDragged(LeanFinger finger)
	{
		fingerPos[finger.Index] = WorldPos(finger);
	}

	public override void OnFingerUp(LeanFinger finger)
	{
		if (cast)
			return;
		cast = true;
		var spells = GlobalBehaviour<PlayerSpells>.Instance;
		int slot = spells.CursorSpellId != -1 ? spells.CursorSpellId : spells.FirstReadySlot();
		if (slot != -1)
			spells.Cast(slot, (fingerPos[0] + fingerPos[1]) / 2f);
	}
}
