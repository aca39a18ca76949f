using System;
using System.Globalization;
using System.IO;
using Lean;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts like a new run of the program: an empty engine, its own save folder, no fingers down.
/// </summary>
public abstract class EngineTest : IDisposable
{
    private readonly string dataPath = Path.Combine(Path.GetTempPath(), "valrafen-tests-" + Guid.NewGuid().ToString("N"));

    protected EngineTest()
    {
        Environment.SetEnvironmentVariable("VALRAFEN_DATA", dataPath);
        EngineLoop.Reset();
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        LevelMgr.LevelLastPlayed = -1;
        PrivevioLoader.OpenMap = false;
        LeanTouch.Fingers.Clear();
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        if (Directory.Exists(dataPath))
        {
            Directory.Delete(dataPath, true);
        }
    }
}
