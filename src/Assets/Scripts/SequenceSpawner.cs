using System.Collections;
using UnityEngine;

/// Plays out the level's waves: spawns each wave's units one after another, then moves on to the next wave.
public class SequenceSpawner : GlobalBehaviour<SequenceSpawner>, IGlobal
{
    private int spawned;

    public event GameEvent OnGameStarted;
    public event GameEvent<float> OnProgress;
    public event GameEvent OnWaitingForEnd;

    public bool Inited { get; set; }

    void Awake()
    {
        InitInstance();
    }

    protected override void InitSelf()
    {
        base.InitSelf();
        GlobalBehaviour<LevelMgr>.Instance.OnLevelChanged += LevelMgr_OnLevelChanged;
        GlobalBehaviour<LevelMgr>.Instance.OnWaveChanged += LevelMgr_OnWaveChanged;
    }

    void LevelMgr_OnLevelChanged(int level)
    {
        StopAllCoroutines();
        spawned = 0;
    }

    void LevelMgr_OnWaveChanged(int wave)
    {
        var levelMgr = GlobalBehaviour<LevelMgr>.Instance;
        if (wave == 0 && OnGameStarted != null)
        {
            OnGameStarted();
        }

        if (levelMgr.WaveRef != null)
        {
            StartCoroutine(SpawnWave(levelMgr.WaveRef));
        }
        else if (OnWaitingForEnd != null)
        {
            OnWaitingForEnd();
        }
    }

    IEnumerator SpawnWave(WaveDataGenerated wave)
    {
        var levelMgr = GlobalBehaviour<LevelMgr>.Instance;
        var wait = new WaitForSeconds(wave.Stats.NextSpawnWait);
        for (int i = 0; i < wave.Units.Count; i++)
        {
            GlobalBehaviour<UnitMgr>.Instance.Spawn(wave.Units[i]);
            spawned++;
            if (OnProgress != null)
            {
                OnProgress(spawned / (float)levelMgr.UnitsCount);
            }

            if (!wave.Units[i].Prespawned)
            {
                yield return wait;
            }
        }

        if (!levelMgr.IsLastWave)
        {
            yield return new WaitForSeconds(wave.Stats.NextWaveWait);
        }
        levelMgr.WaveEnded();
    }
}
