using System.Collections.Generic;
using UnityEngine;

/// Places a level's barriers (their hp the profile's ObstacleHp skill) and dynamites on the rails, in the columns up to RailsMgr.BarrierMaxColumn.
public class ObstacleMgr : GlobalBehaviour<ObstacleMgr>, IGlobal
{
    [SerializeField]
    private Obstacle Prefab;
    [SerializeField]
    private float DynamiteHp = 1f;

    private readonly List<Obstacle> obstacles = new List<Obstacle>();
    private int used;
    private System.Random rng;

    public bool Inited { get; set; }

    void Awake()
    {
        InitInstance();
    }

    public void RecycleAll()
    {
        for (int i = 0; i < obstacles.Count; i++)
        {
            obstacles[i].PoolBar();
            obstacles[i].gameObject.SetActive(false);
        }
        used = 0;
    }

    public void Init(System.Random rng)
    {
        this.rng = rng;
    }

    public void SpawnRandom(int barrierNum, int dynamitesNum)
    {
        var theme = GlobalBehaviour<LevelMgr>.Instance.Theme;
        var rails = GlobalBehaviour<RailsMgr>.Instance;
        var loader = GlobalBehaviour<ProfileLoader>.Instance;
        float barrierHp = loader.SkillDataRef.GetValue(SkillsData.ESkill.ObstacleHp, loader.Active.ObstaclesLevel.Value);
        var taken = new List<Vector3>();
        for (int i = 0; i < barrierNum + dynamitesNum; i++)
        {
            // a free place, if one is found in a few tries
            var pos = rails.GetRandomPos(rng);
            for (int tries = 0; tries < 10 && taken.Contains(pos); tries++)
            {
                pos = rails.GetRandomPos(rng);
            }
            if (taken.Contains(pos))
            {
                continue;
            }
            taken.Add(pos);

            bool dynamite = i >= barrierNum;
            var normal = dynamite ? theme.DynamiteNormal : theme.ObstaclesNormal;
            var destroyed = dynamite ? theme.DynamiteDestroyed : theme.ObstaclesDestroyed;
            int sprite = rng.Next(0, normal.Length);
            var obstacle = Get();
            obstacle.transform.position = pos;
            obstacle.Setup(normal[sprite], destroyed[sprite], dynamite, dynamite ? DynamiteHp : barrierHp);
        }
    }

    private Obstacle Get()
    {
        if (used == obstacles.Count)
        {
            obstacles.Add(Instantiate(Prefab, transform));
        }
        var obstacle = obstacles[used++];
        obstacle.gameObject.SetActive(true);
        return obstacle;
    }
}
