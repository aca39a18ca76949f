using UnityEngine;

/// The mages' spells: choosing one, casting it where the player points, charges and cooldowns.
public class PlayerSpells : GlobalBehaviour<PlayerSpells>, IGlobal
{
	// power of each spell slot; the last one scales the bullets' damage
	public float[] SpellPowers = { 1f, 1f, 1f, 1f };

	[SerializeField]
	SpellCastBase[] CastRefs = new SpellCastBase[SpellBook.Count];
	[SerializeField]
	Hero[] HeroRefs = new Hero[SpellBook.Count];
	[SerializeField]
	float Cooldown = 10f;

	float[] cooldownEnds = new float[SpellBook.Count];
	bool[] shownLocked;

	public event GameEvent<int, float> OnSpellCooldown;

	public bool Inited { get; set; }

	/// The spell chosen for casting, -1 when none.
	public int CursorSpellId { get; private set; } = -1;

	public bool IsCasting { get { return CursorSpellId != -1; } }

	Profile profile { get { return GlobalBehaviour<ProfileLoader>.Instance.Active; } }

	void Awake()
	{
		InitInstance();
	}

	protected override void InitSelf()
	{
		base.InitSelf();
		GlobalBehaviour<SequenceSpawner>.Instance.OnGameStarted += RefreshLocks;
	}

	void RefreshLocks()
	{
		shownLocked = new bool[HeroRefs.Length];
		for (int i = 0; i < HeroRefs.Length; i++)
			HeroRefs[i].SetLocked(shownLocked[i] = IsLockedSlot(i));
	}

	// a slot locks when its last charge is used and unlocks when one is bought
	void Update()
	{
		for (int i = 0; shownLocked != null && i < HeroRefs.Length; i++)
			if (shownLocked[i] != IsLockedSlot(i))
				HeroRefs[i].SetLocked(shownLocked[i] = !shownLocked[i]);
	}

	public bool IsDisabledSlot(int slot)
	{
		return Time.time < cooldownEnds[slot];
	}

	public bool IsLockedSlot(int slot)
	{
		return !profile.SpellsUnlocked[slot].Value || profile.SpellCharges[slot].Value <= 0;
	}

	public int FirstReadySlot()
	{
		for (int i = 0; i < CastRefs.Length; i++)
			if (!IsDisabledSlot(i) && !IsLockedSlot(i))
				return i;
		return -1;
	}

	/// Chooses a slot's spell for the next cast (again: unchooses it).
	public void SelectSpell(int slot)
	{
		CursorSpellId = (slot == CursorSpellId || IsDisabledSlot(slot) || IsLockedSlot(slot)) ? -1 : slot;
	}

	public bool Cast(int slot, Vector3 pos)
	{
		CursorSpellId = -1;
		if (IsDisabledSlot(slot) || IsLockedSlot(slot))
			return false;

		profile.SpellCharges[slot].Value--;
		GlobalBehaviour<ProfileLoader>.Instance.Save();

		CastRefs[slot].Cast(pos, SpellPowers[slot]);
		HeroRefs[slot].Attack();

		cooldownEnds[slot] = Time.time + Cooldown;
		if (OnSpellCooldown != null) OnSpellCooldown(slot, Cooldown);
		return true;
	}
}
