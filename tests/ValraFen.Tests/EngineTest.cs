using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty engine with its own save folder.
/// </summary>
public abstract class EngineTest : IDisposable
{
    private readonly string dataPath = Path.Combine(Path.GetTempPath(), "valrafen-tests-" + Guid.NewGuid().ToString("N"));

    protected EngineTest()
    {
        Environment.SetEnvironmentVariable("VALRAFEN_DATA", dataPath);
        EngineLoop.Reset();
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
