using UnityEngine;

/// <summary>
/// A gold mine of the map: holds the gold it has produced.
/// </summary>
public class GoldMine
{
	public float Gold;

	public int AccumulatedGold
	{
		get
		{
			return (int)Gold;
		}
	}

	public int Collect()
	{
		int gold = AccumulatedGold;
		Gold -= gold;
		return gold;
	}
}

/// <summary>
/// The gold mines of the map: unlocks them with the levels (MapData) and fills them over time.
/// </summary>
public class CollectGoldMgr : GlobalBehaviour<CollectGoldMgr>, IGlobal
{
	public const int MineNum = 3;

	[SerializeField]
	private MapData MapDataRef;
	[SerializeField]
	private UiButtonCollectGold[] MineButtons = new UiButtonCollectGold[MineNum];
	[SerializeField]
	private float goldPerMinute = 20f;
	[SerializeField]
	private int goldMax = 100;

	private readonly GoldMine[] mines = new GoldMine[MineNum];

	public bool Inited { get; set; }

	private void Awake()
	{
		InitInstance();
	}

	protected override void InitSelf()
	{
		base.InitSelf();
		for (int i = 0; i < MineNum; i++)
		{
			mines[i] = new GoldMine { Gold = PlayerPrefs.GetFloat(Key(i), 0) };
			MineButtons[i].Mine = mines[i];
			MineButtons[i].OnClicked += Save;
		}
	}

	public GoldMine GetMine(int mineId)
	{
		return mines[mineId];
	}

	public UiButtonCollectGold GetMineButton(int mineId)
	{
		return MineButtons[mineId];
	}

	private void Update()
	{
		Profile profile = GlobalBehaviour<ProfileLoader>.HasInstance ? GlobalBehaviour<ProfileLoader>.Instance.Active : null;
		if (profile == null)
		{
			return;
		}

		for (int i = 0; i < MineNum; i++)
		{
			bool unlocked = profile.GoldMineUnlocked[i].Value;
			if (!unlocked && MapDataRef.IsMineUnlocked(profile.LevelUnlocked.Value, i))
			{
				unlocked = true;
				profile.GoldMineUnlocked[i].Value = true;
				profile.Save();
			}

			// A locked mine is empty: after the profiles are reset, the mines start again from nothing.
			mines[i].Gold = unlocked ? Mathf.Min(goldMax, mines[i].Gold + goldPerMinute / 60f * Time.unscaledDeltaTime) : 0f;

			if (MineButtons[i].gameObject.activeSelf != unlocked)
			{
				MineButtons[i].gameObject.SetActive(unlocked);
			}
		}
	}

	private void OnDestroy()
	{
		Save();
	}

	// Saved on each collect too, so that collected gold is not there again on the next run.
	private void Save()
	{
		for (int i = 0; i < MineNum; i++)
		{
			if (mines[i] != null)
			{
				PlayerPrefs.SetFloat(Key(i), mines[i].Gold);
			}
		}
	}

	private static string Key(int mineId)
	{
		return "GoldMine" + mineId;
	}
}
