/*
 * Owns the current level. Setting Level loads its data asset and the theme named by the first
 * wave, then generates every wave. It totals units and health, computes the progress-bar
 * separators and lays out barriers, then resets Wave to 0. Each Wave change publishes the
 * generated wave. Stepping past the last wave starts a coroutine that waits for enemies and
 * friendlies to clear before advancing (endless) or reporting completion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class LevelMgr : GlobalBehaviour<LevelMgr>, IGlobal
{
    [SerializeField]
	UnitSequences SequenceData;

    [SerializeField]
	SpriteRenderer BackgroundRef;

    [SerializeField]
    Transform LevelPropsRoot;

	public static int LevelLastPlayed = -1;

    public static readonly int LevelMax = 60;
	static readonly string DirLevels = "Levels/";
	static readonly string DirThemes = "Themes/";

	int levelId = -1;
	// scriptable or csv
	LevelData levelRef;
	bool levelFromCsv = false;
	public event GameEvent<int> OnLevelChanged;

    public int UnitsCount { get; private set; }
    public int FriendCount { get; private set; }
    public void FakeFriendSpawned() { FriendCount++; }

	float healthSum = -1f;
	public float HealthSum { get { return healthSum; } }
	public int Level 
	{ 
		get
		{ 
			return levelId; 
		}
		set 
		{ 
			// Order matters: level handlers run first and build the waves, then Wave = 0 fires
			// OnWaveChanged, which reads them.
			levelId = value; 
			LevelLastPlayed = levelId;
			if(OnLevelChanged != null) OnLevelChanged(levelId); 
			Wave = 0;
		} 
	}
	public LevelData LevelRef { get { return levelRef; } }

	int waveId = -1;
	public int Wave 
	{ 
		get
		{ 
			return waveId; 
		} 
		set 
		{ 
			waveId = value; 
			if(OnWaveChanged != null) OnWaveChanged(waveId); 
		} 
	}
	public WaveDataGenerated WaveRef { get; private set; }
	public int WavesCount { get; private set; }
	/// <summary>
	/// True while the final wave, index WavesCount - 1, is running.
	/// </summary>
	public bool IsLastWave { get { return waveId == WavesCount - 1; } }
	public event GameEvent<int> OnWaveChanged;

	public void WaveEnded()
	{
		Wave++;
	}

	public LevelTheme Theme { get; private set; }
	public float[] WaveSeparators { get; private set; }

	YieldInstruction wait = new WaitForEndOfFrame();
	bool waitingForLevelEnded = false;

    WaveDataGenerated[] waves;

    #region Initialisation

    void Awake()
	{
        InitInstance();
	}

	protected override void InitSelf()
    {
        base.InitSelf();
        OnLevelChanged += LevelChanged;
        OnWaveChanged += WaveChanged;
        Inited = true;
    }

	void Start()
	{
        SequenceData.Create();
	}

	void LevelChanged(int level)
	{
		// Levels are numbered 0 to LevelMax - 1; reaching 60 exits instead of loading.
		if(level >= LevelMax)
		{
			Debug.Log("Last level");
			Exit.DoExit();
			return;
		}

        Debug.LogFormat("Loading Level {0}", level);

		waitingForLevelEnded = false;
		if(levelRef != null)
		{
			UnloadLevelData(LevelRef);
		}

		levelRef = LoadLevelData(level);
		WavesCount = levelRef.Waves.Count;

        //generate theme from the first wave
        var wave = levelRef.Waves[0];
		if(Theme != null)
		Resources.UnloadAsset(Theme);
		Theme = Resources.Load<LevelTheme>(DirThemes+wave.Theme);
        BackgroundRef.sprite = Theme.Background;

        SpawnProps();

        WaveGenerator generator = new WaveGenerator(SequenceData);
        waves = new WaveDataGenerated[WavesCount];

        for (int i = 0; i < WavesCount; ++i)
	    {
            waves[i] = generator.GenerateWave(Theme, levelRef.Waves[i], level, i);
	    }

        if (GlobalBehaviour<DebugLevelInfo>.HasInstance)
        {
            GlobalBehaviour<DebugLevelInfo>.Instance.Set(level, waves);
        }

        healthSum = 0f;
        UnitsCount = 0;
        for (int i = 0; i < WavesCount; i++)
        {
            healthSum += waves[i].HealthSum;
            UnitsCount += waves[i].Units.Count;
            FriendCount += waves[i].FriendlyNum;
        }

        // Running fraction of all units spawned by the end of each wave except the last. For
        // example, waves of 10, 20 and 10 units give 0.25 and 0.75, which LevelProgress turns into
        // markers.
        WaveSeparators = new float[WavesCount - 1];
        for (int i = 0; i < WavesCount - 1; i++)
		{
			WaveSeparators[i] = waves[i].Units.Count / (float)UnitsCount;
			if(i > 0)
                WaveSeparators[i] += WaveSeparators[i - 1];
		}

        // The health total is scaled by 1.05 when the last wave has a boss, then by the first
        // wave's ArrowsLvl; 1000 with a boss and ArrowsLvl 2 gives 2100.
        if (!string.IsNullOrEmpty(waves[waves.Length - 1].Stats.BossType))
        {
            healthSum *= 1.05f;
        }

        healthSum *= wave.ArrowsLvl;

        GlobalBehaviour<ObstacleMgr>.Instance.RecycleAll();

		// The barrier limit is the column lying BarrierSpawnLeft screen widths left of the right
		// edge. RailsMgr.GetRandomPos(rng) uses this column number as its exclusive bound.
		var pos = GlobalBehaviour<ScreenHelper>.Instance.EdgeRight - GlobalBehaviour<ScreenHelper>.Instance.WidthUnits * wave.BarrierSpawnLeft;
        Debug.DrawRay(new Vector3(pos, 5f), Vector3.down * 10f, Color.white, 10f);

        GlobalBehaviour<RailsMgr>.Instance.BarrierMaxColumn = GlobalBehaviour<RailsMgr>.Instance.GetClosestColumnNum(pos);
		GlobalBehaviour<ObstacleMgr>.Instance.Init(waves[0].RngBarrierPosition);
        GlobalBehaviour<ObstacleMgr>.Instance.SpawnRandom(wave.BarrierNum, wave.DynamitesNum);
	}

    void SpawnProps()
    {
        if (Theme.PrefabProps == null)
            return;

        // Always spawns two copies of the theme's props prefab under LevelPropsRoot.
        for (int i = 0; i < 2; ++i)
        {
            var go = GameObject.Instantiate(Theme.PrefabProps.gameObject);
            go.transform.SetParent(LevelPropsRoot);
        }
    }


    IEnumerator WaitForLevelEnded()
	{
		waitingForLevelEnded = true;
		// Polls at each frame end until every enemy is dead. After a one-second pause it sends
		// friendlies off each frame until none remain.
		while(!GlobalBehaviour<UnitMgr>.Instance.EnemiesDead())
		{
			yield return wait;
		}

        // extra second
		yield return new WaitForSeconds(1f);
		
		// wait for friends left
		while(GlobalBehaviour<UnitMgr>.Instance.GetFriendly() != null)
		{
            GlobalBehaviour<UnitMgr>.Instance.RunFriendliesRun();
			yield return null;
		}

		// Endless mode chains straight into the next level through the Level setter, which reloads
		// everything.
		if(GlobalBehaviour<PlayerState>.Instance.Endless)
		{
			Level += 1;
		}
		else
		{
			GlobalBehaviour<PlayerState>.Instance.LevelCompleted();
		}
		waitingForLevelEnded = false;
	}

    void UnloadLevelData(LevelData level)
    {
		// Instances built from CSV are destroyed, while assets loaded from Resources are only
		// unloaded.
		if(levelFromCsv)
			DestroyImmediate(LevelRef);
		else
			Resources.UnloadAsset(levelRef);
    }

    LevelData LoadLevelData(int level)
    {
        LevelData newLevel = null;
		levelFromCsv = false;

        string levelPath = GetLevelPath(level);
		if(LevelRef != null )
		Resources.UnloadAsset(LevelRef);
            newLevel = Resources.Load<LevelData>(levelPath);

        return newLevel;
    }

	void WaveChanged(int wave)
	{
        // A wave equal to WavesCount means all waves are done, so WaveRef is cleared and the
        // end-of-level wait begins.
        if (wave != WavesCount)
        {
            WaveRef = waves[wave];
        }
        else
        {
            WaveRef = null;
        }

        if (wave >= WavesCount)
		    StartCoroutine(WaitForLevelEnded());
	}

    #endregion

    #region Utility

	/// <summary>
	/// Zero-pads to two digits, so level 5 maps to Levels/Level05.
	/// </summary>
	public static string GetLevelPath(int level)
	{
		return string.Format("{0}Level{1:00}", DirLevels, level);
	}
    #endregion

    #region IGlobal

    public bool Inited
	{
		get;
		set;
	}

	#endregion
}
