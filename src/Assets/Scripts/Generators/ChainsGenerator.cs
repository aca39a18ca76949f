/*
 * Builds decorative chains from rope segments, with a layout that depends only on the level
 * number. Every random draw comes from a hash generator with a fixed seed, keyed by the level, the
 * loop index and a running seedId. Corner ropes stretch from just beyond a side edge to a point
 * above the top edge, and hanging chains drop from above the top edge. Only the hanging chains'
 * bodies are kept, so CameraShake can later push them through Shake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChainsGenerator : MonoBehaviour
{
    [SerializeField]
    private GameObject Prefab;

    [SerializeField]
    private float minCornersDist;

    [SerializeField]
    private int minNum = 1;

    [SerializeField]
    private int maxNum = 10;

    [SerializeField]
    private float minDist = 1f;

    [SerializeField]
    private float maxDist = 5f;

    [SerializeField]
    private int minCorners = 1;

    [SerializeField]
    private int maxCorners = 10;

    [SerializeField]
    private float maxCornersDist = 3f;

    List<Rigidbody2D> chains = new List<Rigidbody2D>();

    void Awake()
    {
        GlobalBehaviour<CameraShake>.Instance.ChainsRef = this;
    }

    void Start()
    {
        LevelMgr_LevelChanged(GlobalBehaviour<LevelMgr>.Instance.Level);
    }

    void LevelMgr_LevelChanged(int lvl)
    {
        var screenHelper = GlobalBehaviour<ScreenHelper>.Instance;
        var rng = new MurmurHash(3532);
        // Incremented on every draw so no two draws share the same key, even within one loop pass.
        int seedId = 0;

        int num = rng.Range(minNum, maxNum, lvl, seedId++);
        int cornersNum = rng.Range(minCorners, maxCorners, lvl, seedId++);
        var ropes = new Rope2D();
        for (int i = 0; i < cornersNum; ++i)
        {
            // A value of 0.5 or more puts the corner on the left edge, otherwise on the right.
            bool left = rng.Value(lvl, i, seedId++) >= 0.5f;
            Vector3 start = new Vector3()
            {
                x = left ? (screenHelper.EdgeLeft - 0.15f) : (screenHelper.EdgeRight + 0.15f),
                y = rng.Range(screenHelper.EdgeBackground - 1f, screenHelper.EdgeTop - 1f, lvl, i, seedId++),
                z = 0f,
            };

            // Points the corner inward from whichever edge the rope starts at.
            float dir = left ? 1f : -1f;

            var corner = new Vector3()
            {
                x = start.x + dir * rng.Range(minCornersDist, maxCornersDist, lvl, i, seedId++),
                y = rng.Range(screenHelper.EdgeTop + 0.1f, screenHelper.EdgeTop + 0.5f, lvl, i, seedId++),
                z = 0f
            };

            ropes.CreateRope(gameObject, Prefab, start, corner, true, true, true, 1.9f);
        }

        for (int i = 0; i < num; ++i)
        {
            Vector3 start = new Vector3()
            {
                x = rng.Range(screenHelper.EdgeLeft, screenHelper.EdgeRight, lvl, i, seedId++),
                y = rng.Range(screenHelper.EdgeTop + 0.1f, screenHelper.EdgeTop + 0.5f, lvl, i, seedId++),
                z = 0f
            };

            // Angles between -135 and -45 degrees all point downward; -90 puts the end straight
            // below the start at distance radius.
            float angRad = Mathf.Deg2Rad * rng.Range(-135f, -45f, lvl, i, seedId++);
            float radius = rng.Range(minDist, maxDist, lvl, i, seedId++);
            Vector3 end = new Vector3()
            {
                x = start.x + radius * Mathf.Cos(angRad),
                y = start.y + radius * Mathf.Sin(angRad),
                z = 0f
            };

            chains.AddRange(ropes.CreateRope(gameObject, Prefab, start, end, true, false, true, 1.9f));
        }
    }

    public void Shake()
    {
        // Pushes every third body (indices 0, 3, 6 and so on) outward from this object with a
        // fixed force of 200.
        for (int i = 0; i < chains.Count; i+= 3)
        {
            var dir = chains[i].transform.position - base.transform.position;
            dir.Normalize();

            chains[i].AddForce(dir * 200f);
        }
    }
}
