using UnityEngine;
using DarkTonic.MasterAudio;

// A spell's cast: overriders call base.Cast first, then spawn their effects.
public class SpellCastBase : MonoBehaviour {
	[SoundGroup]
	public string SndCast;

	public virtual void Cast(Vector3 pos, float power)
	{
		if (!string.IsNullOrEmpty(SndCast) && SndCast != "[None]")
			MasterAudio.PlaySound(SndCast);
	}
}
